/*
 * Shows a full-screen popup that sells four in-app packages and links to two sibling package
 * popups. OnAwake builds every widget once, each behind a null check, and places it relative to
 * m_fOffsetX and m_fOffsetY. A buy click first sends a server check command for that slot's
 * package ID. If the check passes, the code registers a per-package billing callback and starts
 * the store purchase. That callback sends a reward command; its completion records the package as
 * bought, disables bought buttons and opens a hero-direction popup, whose close shows the reward
 * goods. Update maps Android Escape, or Backspace on platforms other than iPhone, to the same
 * close path as the close button when this popup is frontmost.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Widget fields stay null until OnAwake creates them, and the click and completion handlers below
/// touch them without null checks, so OnAwake must have run first.
/// </summary>
public class UIPackageAttrHero : GLUIPopup
{
    /// <summary>
    /// OnAwake passes this pair to SetContentSize. The dim background is scaled with its own
    /// literal 1920 and 1080, so changing the size means editing both places.
    /// </summary>
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
	private GLUIButton m_btnBuyDetail;
    private GLUIButton m_btnClose;
    private GLUISprite m_sprBG;
    private GLUISprite m_sprBG_2;
	/// <summary>
	/// The four slots are numbered 01 to 04 and map in order to the package IDs ending 1004, 1005,
	/// 1006 and 1007, in both OnAwake and the handlers.
	/// </summary>
	private GLUIButton m_btnBuyButton01;
	private GLUISprite m_sprProductBuyGoods01;
	private GLUISprite m_sprPriceBG01;
	private GLUILabel m_labelPrice01;
	private GLUIButton m_btnBuyButton02;
	private GLUISprite m_sprProductBuyGoods02;
	private GLUISprite m_sprPriceBG02;
	private GLUILabel m_labelPrice02;
	private GLUIButton m_btnBuyButton03;
	private GLUISprite m_sprProductBuyGoods03;
	private GLUISprite m_sprPriceBG03;
	private GLUILabel m_labelPrice03;
    private GLUIButton m_btnBuyButton04;
    private GLUISprite m_sprProductBuyGoods04;
    private GLUISprite m_sprPriceBG04;
    private GLUILabel m_labelPrice04;
    private GLUIButton m_btnLeftButton;
    private GLUIButton m_btnRightButton;
    private GLUILabel m_labelPageInfo;

    /// <summary>
    /// Holds the reward goods from the last successful reward response, so
    /// OnBuyHeroDirection_Closed can still list them after the direction popup has closed.
    /// </summary>
    private STRUCT_GOODS[] m_arrayRewardGoods;

    /// <summary>
    /// These base offsets are added to every child position in OnAwake. OnAwake sets them to 110
    /// and 70 before placing anything, so values assigned earlier are overwritten.
    /// </summary>
    public float m_fOffsetX;
    public float m_fOffsetY;

    public UIPackageAttrHero()
    {
    }

    /// <summary>
    /// Null guards mean a repeated call only reapplies size, anchor, position and offsets, without
    /// adding duplicate children.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        // Anchoring at 0.5/0.5 and placing at half the virtual screen size centres the popup on
        // screen.
        position = GLScreen.virtualSize * 0.5f;
        
		m_fOffsetX = 110;
		m_fOffsetY = 70;

		if(m_sprBG == null){
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"BG_pause");
			// Scale is target size divided by the frame's native size. For example, a 256x128
			// frame gets 7.5 x 8.4375 and fills 1920x1080. SetSpriteFrame must come first so
			// contentSize reflects the frame.
			m_sprBG.SetScale(1920.0f/m_sprBG.contentSize.x,1080.0f/m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}

		if(m_sprBG_2 == null){
			m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "sprite_event_image_3");
			// The inner panel is scaled to 1700x940 and placed at the base offset (110, 70), the
			// same origin every later widget is measured from.
			m_sprBG_2.SetScale(1700.0f/m_sprBG_2.contentSize.x,940.0f/m_sprBG_2.contentSize.y);
			m_sprBG_2.SetPosition(m_fOffsetX,m_fOffsetY);
			AddChild(m_sprBG_2);
		}
        
		if (m_btnBuyDetail == null)
        {//버튼
            m_btnBuyDetail = GLUIButton.Create();
            // The transparent frame and explicit 230x60 content size make an invisible hit area at
            // (1610, 260) over the panel art. Tapping it opens the refund-policy popup.
            m_btnBuyDetail.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"Transparency");
            m_btnBuyDetail.SetContentSize(230, 60);
            m_btnBuyDetail.SetAnchor(0.5f, 0.5f);
            m_btnBuyDetail.SetPosition(m_fOffsetX+1500, m_fOffsetY+190);
            m_btnBuyDetail.Clicked += OnBuyDetailButton_Clicked;
            AddChild(m_btnBuyDetail);
        }

		if (m_btnClose == null)
		{//버튼
            m_btnClose = GLUIButton.Create();

			m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetPosition(m_fOffsetX + 1660, m_fOffsetY + 890);
			// The scale is computed after both frames are set, so contentSize comes from the frame
			// data and the button ends up 120x120 at (1770, 960).
			m_btnClose.SetScale(120.0f/m_btnClose.contentSize.x,120.0f/m_btnClose.contentSize.y);
            // This is wired to OnBackButton_Clicked, the same handler the hardware back key
            // reaches in Update, so both end in Close(2).
            m_btnClose.Clicked += OnBackButton_Clicked;
            AddChild(m_btnClose);
		}
			
	    
		// 버튼 좌표
		float fBuyButton01X = 80;
		// All four slots share Y 248 and step 400 in X (80, 480, 880, 1280). With the 110/70
		// offset, the first button sits at (190, 318).
		float fBuyButton01Y = 248;
		if (m_btnBuyButton01 == null)
		{//버튼
            m_btnBuyButton01 = GLUIButton.Create();
            m_btnBuyButton01.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnBuyButton01.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnBuyButton01.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnBuyButton01.SetPosition(m_fOffsetX + fBuyButton01X, m_fOffsetY + fBuyButton01Y);
            m_btnBuyButton01.SetScale(340.0f/m_btnBuyButton01.contentSize.x, 140.0f/m_btnBuyButton01.contentSize.y);
			m_btnBuyButton01.Clicked += onBuy01ButtonClicked;
            AddChild(m_btnBuyButton01);

			// The already-bought check runs only when the button is first created. Purchases made
			// while the popup is open are reflected later by OnCouponRewardCommand_Completed.
			// Turning off touchEnabled is what keeps a bought slot from starting another check.
			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1004") == true)
			{
				m_btnBuyButton01.touchEnabled = false;
			}
		}		

		if(m_sprPriceBG01 == null){
			m_sprPriceBG01 = GLUISprite.Create();
			m_sprPriceBG01.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
			// The plate, label and icon use fixed deltas from their button: plate +60,+44 at
			// 240x60, label +196,+72 centre-anchored, icon +30,+42 at 64x64. For slot 1 that gives
			// plate (250, 362), label (386, 390) and icon (220, 360).
			m_sprPriceBG01.SetPosition(m_fOffsetX + fBuyButton01X + 60.0f, m_fOffsetY + fBuyButton01Y + 44.0f);
			m_sprPriceBG01.SetScale(240.0f/m_sprPriceBG01.contentSize.x,60.0f/m_sprPriceBG01.contentSize.y);
			AddChild(m_sprPriceBG01);
		}
		if(m_labelPrice01 == null){
            m_labelPrice01 = GLUILabel.Create();
            m_labelPrice01.SetPosition(m_fOffsetX + fBuyButton01X + 196.0f, m_fOffsetY + fBuyButton01Y + 72.0f);
            m_labelPrice01.SetAnchor(0.5f, 0.5f);
            m_labelPrice01.fontSize = 40;
            m_labelPrice01.color = DGUTIL.ToColor("ffffff");
            m_labelPrice01.isOutline = true;
            m_labelPrice01.outlineOffset = 1.0f;
            m_labelPrice01.outlineColor = DGUTIL.ToColor("000000");
            // Every slot's label gets the literal 55000, and nothing later in this class rewrites
            // it.
            m_labelPrice01.text = string.Format("{0}", 55000);
            AddChild(m_labelPrice01);
        }
		if(m_sprProductBuyGoods01 == null){
			m_sprProductBuyGoods01 = GLUISprite.Create();
			// The icon frame name comes from DGDEFINE.GetGoodsTypeIconString for goods type 55,
			// the same for all four slots.
			m_sprProductBuyGoods01.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),DGDEFINE.GetGoodsTypeIconString(55));
			m_sprProductBuyGoods01.SetScale(64.0f/m_sprProductBuyGoods01.contentSize.x,64.0f/m_sprProductBuyGoods01.contentSize.y);
            m_sprProductBuyGoods01.SetPosition(m_fOffsetX + fBuyButton01X + 30.0f, m_fOffsetY + fBuyButton01Y + 42.0f);
			AddChild(m_sprProductBuyGoods01);
		}
		// 버튼 좌표
		float fBuyButton02X = 480;
		// Slot 2 sits 400 units right of slot 1, so its button lands at (590, 318). Slot 3 follows
		// at (990, 318) and slot 4 at (1390, 318).
		float fBuyButton02Y = 248;
		if (m_btnBuyButton02 == null)
		{//버튼
			m_btnBuyButton02 = GLUIButton.Create();
			m_btnBuyButton02.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnBuyButton02.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnBuyButton02.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnBuyButton02.SetPosition(m_fOffsetX + fBuyButton02X, m_fOffsetY + fBuyButton02Y);
			m_btnBuyButton02.SetScale(340.0f/m_btnBuyButton02.contentSize.x, 140.0f/m_btnBuyButton02.contentSize.y);
			m_btnBuyButton02.Clicked += onBuy02ButtonClicked;
			AddChild(m_btnBuyButton02);

			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1005") == true)
			{
				m_btnBuyButton02.touchEnabled = false;
			}
		}		

		if(m_sprPriceBG02 == null){
			m_sprPriceBG02 = GLUISprite.Create();
			m_sprPriceBG02.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
			m_sprPriceBG02.SetPosition(m_fOffsetX + fBuyButton02X + 60.0f, m_fOffsetY + fBuyButton02Y + 44.0f);
			m_sprPriceBG02.SetScale(240.0f/m_sprPriceBG02.contentSize.x,60.0f/m_sprPriceBG02.contentSize.y);
			AddChild(m_sprPriceBG02);
		}
		if(m_labelPrice02 == null){
			m_labelPrice02 = GLUILabel.Create();
            m_labelPrice02.SetPosition(m_fOffsetX + fBuyButton02X + 196.0f, m_fOffsetY + fBuyButton02Y + 72.0f);
			m_labelPrice02.SetAnchor(0.5f, 0.5f);
			m_labelPrice02.fontSize = 40;
			m_labelPrice02.color = DGUTIL.ToColor("ffffff");
			m_labelPrice02.isOutline = true;
			m_labelPrice02.outlineOffset = 1.0f;
			m_labelPrice02.outlineColor = DGUTIL.ToColor("000000");
			m_labelPrice02.text = string.Format("{0}", 55000);
			AddChild(m_labelPrice02);
		}
		if(m_sprProductBuyGoods02 == null){
			m_sprProductBuyGoods02 = GLUISprite.Create();
			m_sprProductBuyGoods02.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),DGDEFINE.GetGoodsTypeIconString(55));
			m_sprProductBuyGoods02.SetScale(64.0f/m_sprProductBuyGoods02.contentSize.x,64.0f/m_sprProductBuyGoods02.contentSize.y);
            m_sprProductBuyGoods02.SetPosition(m_fOffsetX + fBuyButton02X + 30.0f, m_fOffsetY + fBuyButton02Y + 42.0f);
			AddChild(m_sprProductBuyGoods02);
		}
		// 버튼 좌표
		float fBuyButton03X = 880;
		float fBuyButton03Y = 248;
		if (m_btnBuyButton03 == null)
		{//버튼
			m_btnBuyButton03 = GLUIButton.Create();
			m_btnBuyButton03.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnBuyButton03.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnBuyButton03.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnBuyButton03.SetPosition(m_fOffsetX + fBuyButton03X, m_fOffsetY + fBuyButton03Y);
			m_btnBuyButton03.SetScale(340.0f/m_btnBuyButton03.contentSize.x, 140.0f/m_btnBuyButton03.contentSize.y);
			m_btnBuyButton03.Clicked += onBuy03ButtonClicked;
			AddChild(m_btnBuyButton03);

			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1006") == true)
			{
				m_btnBuyButton03.touchEnabled = false;
			}
		}		

		if(m_sprPriceBG03 == null){
			m_sprPriceBG03 = GLUISprite.Create();
			m_sprPriceBG03.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
			m_sprPriceBG03.SetPosition(m_fOffsetX + fBuyButton03X + 60.0f, m_fOffsetY + fBuyButton03Y + 44.0f);
			m_sprPriceBG03.SetScale(240.0f/m_sprPriceBG03.contentSize.x,60.0f/m_sprPriceBG03.contentSize.y);
			AddChild(m_sprPriceBG03);
		}
		if(m_labelPrice03 == null){
			m_labelPrice03 = GLUILabel.Create();
            m_labelPrice03.SetPosition(m_fOffsetX + fBuyButton03X + 196.0f, m_fOffsetY + fBuyButton03Y + 72.0f);
			m_labelPrice03.SetAnchor(0.5f, 0.5f);
			m_labelPrice03.fontSize = 40;
			m_labelPrice03.color = DGUTIL.ToColor("ffffff");
			m_labelPrice03.isOutline = true;
			m_labelPrice03.outlineOffset = 1.0f;
			m_labelPrice03.outlineColor = DGUTIL.ToColor("000000");
			m_labelPrice03.text = string.Format("{0}", 55000);
			AddChild(m_labelPrice03);
		}
		if(m_sprProductBuyGoods03 == null){
			m_sprProductBuyGoods03 = GLUISprite.Create();
			m_sprProductBuyGoods03.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),DGDEFINE.GetGoodsTypeIconString(55));
			m_sprProductBuyGoods03.SetScale(64.0f/m_sprProductBuyGoods03.contentSize.x,64.0f/m_sprProductBuyGoods03.contentSize.y);
            m_sprProductBuyGoods03.SetPosition(m_fOffsetX + fBuyButton03X + 30.0f, m_fOffsetY + fBuyButton03Y + 42.0f);
			AddChild(m_sprProductBuyGoods03);
		}
        // 버튼 좌표
        float fBuyButton04X = 1280;
        float fBuyButton04Y = 248;
        if (m_btnBuyButton04 == null)
        {//버튼
            m_btnBuyButton04 = GLUIButton.Create();
            m_btnBuyButton04.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnBuyButton04.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnBuyButton04.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnBuyButton04.SetPosition(m_fOffsetX + fBuyButton04X, m_fOffsetY + fBuyButton04Y);
            m_btnBuyButton04.SetScale(340.0f / m_btnBuyButton04.contentSize.x, 140.0f / m_btnBuyButton04.contentSize.y);
			m_btnBuyButton04.Clicked += onBuy04ButtonClicked;
            AddChild(m_btnBuyButton04);

			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1007") == true)
			{
				m_btnBuyButton04.touchEnabled = false;
			}
        }

        if (m_sprPriceBG04 == null)
        {
            m_sprPriceBG04 = GLUISprite.Create();
            m_sprPriceBG04.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
            m_sprPriceBG04.SetPosition(m_fOffsetX + fBuyButton04X + 60.0f, m_fOffsetY + fBuyButton04Y + 44.0f);
            m_sprPriceBG04.SetScale(240.0f / m_sprPriceBG04.contentSize.x, 60.0f / m_sprPriceBG04.contentSize.y);
            AddChild(m_sprPriceBG04);
        }
        if (m_labelPrice04 == null)
        {
            m_labelPrice04 = GLUILabel.Create();
            m_labelPrice04.SetPosition(m_fOffsetX + fBuyButton04X + 196.0f, m_fOffsetY + fBuyButton04Y + 72.0f);
            m_labelPrice04.SetAnchor(0.5f, 0.5f);
            m_labelPrice04.fontSize = 40;
            m_labelPrice04.color = DGUTIL.ToColor("ffffff");
            m_labelPrice04.isOutline = true;
            m_labelPrice04.outlineOffset = 1.0f;
            m_labelPrice04.outlineColor = DGUTIL.ToColor("000000");
            m_labelPrice04.text = string.Format("{0}", 55000);
            AddChild(m_labelPrice04);
        }
        if (m_sprProductBuyGoods04 == null)
        {
            m_sprProductBuyGoods04 = GLUISprite.Create();
            m_sprProductBuyGoods04.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(55));
            m_sprProductBuyGoods04.SetScale(64.0f / m_sprProductBuyGoods04.contentSize.x, 64.0f / m_sprProductBuyGoods04.contentSize.y);
            m_sprProductBuyGoods04.SetPosition(m_fOffsetX + fBuyButton04X + 30.0f, m_fOffsetY + fBuyButton04Y + 42.0f);
            AddChild(m_sprProductBuyGoods04);
        }

        if (m_btnLeftButton == null)
        {//버튼
            m_btnLeftButton = GLUIButton.Create();
            m_btnLeftButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_normal");
            m_btnLeftButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_press");
			m_btnLeftButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_disable");
            // The arrows land at (700, 80) and (1100, 80), and the page label sits between them at
            // (955, 150).
            m_btnLeftButton.SetPosition(m_fOffsetX + 590, m_fOffsetY + 10);
			m_btnLeftButton.SetScale(110.0f/m_btnLeftButton.contentSize.x,140.0f/m_btnLeftButton.contentSize.y);
            m_btnLeftButton.Clicked += onLeftButtonClicked;
            AddChild(m_btnLeftButton);
        }

        if (m_btnRightButton == null)
        {//버튼
            m_btnRightButton = GLUIButton.Create();
            m_btnRightButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_normal");
            m_btnRightButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_press");
			m_btnRightButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_disable");
            m_btnRightButton.SetPosition(m_fOffsetX + 990, m_fOffsetY + 10);
			m_btnRightButton.SetScale(110.0f/m_btnRightButton.contentSize.x,140.0f/m_btnRightButton.contentSize.y);
            m_btnRightButton.Clicked += onRightButtonClicked;
            AddChild(m_btnRightButton);
        }

        if (m_labelPageInfo == null)
        {
            m_labelPageInfo = GLUILabel.Create();
            m_labelPageInfo.SetPosition(m_fOffsetX + 845, m_fOffsetY + 80);
            m_labelPageInfo.SetAnchor(0.5f, 0.5f);
            m_labelPageInfo.fontSize = 60;
            m_labelPageInfo.color = DGUTIL.ToColor("FFFFFF");
            m_labelPageInfo.isOutline = true;
            m_labelPageInfo.outlineOffset = 2.0f;
            m_labelPageInfo.outlineColor = DGUTIL.ToColor("000000");
            // The text is fixed at "2 / 3". The left arrow opens UIPackageStart and the right
            // arrow opens UIPackageMaterial, so this popup is the middle page and the label never
            // changes.
            m_labelPageInfo.text = string.Format("{0} / {1}", 2, 3);
            AddChild(m_labelPageInfo);

        }
    }
		
	public void InitStartEventPopup()
	{
	}


	/// <summary>
	/// Each buy handler builds a new check command carrying its slot's package ID.
	/// OnStartPackageCheckCommand_Completed reads the ID back from the command, not from which
	/// button was pressed, to decide what to buy.
	/// </summary>
	void onBuy01ButtonClicked(object sender, System.EventArgs e)
	{
		HEROEventStartPackageCheckCommand xCommand = new HEROEventStartPackageCheckCommand ();
		xCommand.strStartPackageID = "calnetra_package_1004";
		xCommand.Completed += OnStartPackageCheckCommand_Completed;
		xCommand.Send();
	}

	void onBuy02ButtonClicked(object sender, System.EventArgs e)
	{
		HEROEventStartPackageCheckCommand xCommand = new HEROEventStartPackageCheckCommand ();
		xCommand.strStartPackageID = "calnetra_package_1005";
		xCommand.Completed += OnStartPackageCheckCommand_Completed;
		xCommand.Send();
	}

	void onBuy03ButtonClicked(object sender, System.EventArgs e)
	{
		HEROEventStartPackageCheckCommand xCommand = new HEROEventStartPackageCheckCommand ();
		xCommand.strStartPackageID = "calnetra_package_1006";
		xCommand.Completed += OnStartPackageCheckCommand_Completed;
		xCommand.Send();
	}

    void onBuy04ButtonClicked(object sender, System.EventArgs e)
    {
        HEROEventStartPackageCheckCommand xCommand = new HEROEventStartPackageCheckCommand();
		xCommand.strStartPackageID = "calnetra_package_1007";
        xCommand.Completed += OnStartPackageCheckCommand_Completed;
        xCommand.Send();
    }

    /// <summary>
    /// The sibling popup is created, initialised with false and opened before this one closes with
    /// Close(10).
    /// </summary>
    void onLeftButtonClicked(object sender, System.EventArgs e)
    {
        UIPackageStart xMallCash = UIPackageStart.Create();
        xMallCash.InitStartEventPopup (false);
        xMallCash.Open();
        Close(10);
    }

    /// <summary>
    /// The next page takes InitStartEventPopup with no arguments, unlike the left page's call with
    /// false.
    /// </summary>
    void onRightButtonClicked(object sender, System.EventArgs e)
    {
        UIPackageMaterial xMallCash = UIPackageMaterial.Create();
        xMallCash.InitStartEventPopup ();
        xMallCash.Open();
        Close(10);
    }

	void OnStartPackageCheckCommand_Completed(object sender, System.EventArgs e)
	{
		// The sender is cast directly, so this handler expects to be raised only by
		// HEROEventStartPackageCheckCommand.
		HEROEventStartPackageCheckCommand command = (HEROEventStartPackageCheckCommand)sender;
		Response response = command.response;
		HEROEventStartPackageCheckResponse xResponse = response as HEROEventStartPackageCheckResponse;

		// Success is the exact string "true". Any other value ends the handler silently: no
		// purchase, no notice and no close.
		if(xResponse.strSuccess == "true")
		{
			// An nCheckValue of 0 allows the purchase. Any other value takes the else branch,
			// which shows a notice, stores 2 through SetStartEvent1002 and closes the popup.
			if(xResponse.nCheckValue == 0)
			{
				if(command.strStartPackageID == "calnetra_package_1004")
				{
					// The callback is registered before InAppBuyItem so the billing manager's
					// product-receive event reaches it. Trace: tap slot 3, the check returns
					// "true" with value 0, OnStartEvent03ProductBuy is registered, the store
					// purchase starts, and the callback then claims the reward for the 1006 ID.
					Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent01ProductBuy);
					Singleton<InAppBillingManager>.Instance.InAppBuyItem(command.strStartPackageID);
				}
				else if(command.strStartPackageID == "calnetra_package_1005")
				{
					Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent02ProductBuy);
					Singleton<InAppBillingManager>.Instance.InAppBuyItem(command.strStartPackageID);
				}
				else if(command.strStartPackageID == "calnetra_package_1006")
				{
					Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent03ProductBuy);
					Singleton<InAppBillingManager>.Instance.InAppBuyItem(command.strStartPackageID);
				}
                else if (command.strStartPackageID == "calnetra_package_1007")
                {
                    Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent04ProductBuy);
					Singleton<InAppBillingManager>.Instance.InAppBuyItem(command.strStartPackageID);
                }
			}
			else
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
				Singleton<ConfigManager>.Instance.SetStartEvent1002(2);
				Close(10);
			}
		}
	}

	/// <summary>
	/// Runs when the billing manager raises its product-receive event. It ignores sender and e and
	/// always claims the reward for its fixed ID. It then unsubscribes itself, so it fires at most
	/// once per registration.
	/// </summary>
	void OnStartEvent01ProductBuy(object sender, System.EventArgs e){

		HEROEventStartPackageRewardCommand xCommand = new HEROEventStartPackageRewardCommand ();
		xCommand.strStartPackageID = "calnetra_package_1004";
		xCommand.Completed += OnCouponRewardCommand_Completed;
		xCommand.Send();

		Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent01ProductBuy);
	}

	void OnStartEvent02ProductBuy(object sender, System.EventArgs e){
		HEROEventStartPackageRewardCommand xCommand = new HEROEventStartPackageRewardCommand ();
		xCommand.strStartPackageID = "calnetra_package_1005";
		xCommand.Completed += OnCouponRewardCommand_Completed;
		xCommand.Send();

		Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent02ProductBuy);
	}

	void OnStartEvent03ProductBuy(object sender, System.EventArgs e){
		HEROEventStartPackageRewardCommand xCommand = new HEROEventStartPackageRewardCommand ();
		xCommand.strStartPackageID = "calnetra_package_1006";
		xCommand.Completed += OnCouponRewardCommand_Completed;
		xCommand.Send();

		Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent03ProductBuy);
	}

	void OnStartEvent04ProductBuy(object sender, System.EventArgs e){
		HEROEventStartPackageRewardCommand xCommand = new HEROEventStartPackageRewardCommand ();
		xCommand.strStartPackageID = "calnetra_package_1007";
		xCommand.Completed += OnCouponRewardCommand_Completed;
		xCommand.Send();

		Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent04ProductBuy);
	}

    /// <summary>
    /// The sender is cast directly to HEROEventStartPackageRewardCommand. Success is the exact
    /// string "true".
    /// </summary>
    void OnCouponRewardCommand_Completed(object sender, System.EventArgs e)
    {
        HEROEventStartPackageRewardCommand command = (HEROEventStartPackageRewardCommand)sender;
        Response response = command.response;
        HEROEventStartPackageRewardResponse xResponse = response as HEROEventStartPackageRewardResponse;

        if(xResponse.strSuccess == "true")
        {
            m_arrayRewardGoods = xResponse.arrayRewardGoods;
            STRUCT_STARTPACKGE stStartPack = new STRUCT_STARTPACKGE();
            stStartPack.strProductID = command.strStartPackageID;
            // Records the package under its product ID, so IsBuyStartPackage now returns true for
            // it. The four checks below rely on this order.
            MainApp.instance.GamePlayer.AddStartPackagedData(stStartPack.strProductID, stStartPack);

			// All four slots are rechecked, not just the one bought, so the buttons match whatever
			// GamePlayer now reports as bought.
			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1004") == true)
			{
				m_btnBuyButton01.touchEnabled = false;
			}
			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1005") == true)
			{
				m_btnBuyButton02.touchEnabled = false;
			}
			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1006") == true)
			{
				m_btnBuyButton03.touchEnabled = false;
			}
			if(MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1007") == true)
			{
				m_btnBuyButton04.touchEnabled = false;
			}

			// Builds a single product for the direction popup with price type and value 0 and buy
			// type 1. Its buy value is taken from the reward goods.
			STRUCT_SHOPPRODCUTDATA[] arrayProduct = new STRUCT_SHOPPRODCUTDATA[1];
			arrayProduct[0] = new STRUCT_SHOPPRODCUTDATA();
			arrayProduct[0].nPriceGoodsType = 0;
			arrayProduct[0].nPriceGoodsValue = 0;
			arrayProduct[0].nBuyGoodsType = 1;
			arrayProduct[0].nBuyGoodsValue = 0;

			// The loop keeps the value of the last type-1 reward, or leaves 0 if there is none.
			// For example, rewards (1,5), (3,100), (1,7) give nBuyGoodsValue 7.
			for(int i=0; i<xResponse.arrayRewardGoods.Length; i++)
			{
				if(xResponse.arrayRewardGoods[i].nGoodsType == 1)
				{
					arrayProduct[0].nBuyGoodsValue = xResponse.arrayRewardGoods[i].nGoodsValue;
				}
			}

			UIPopupBuyHeroDirection xPopup = UIPopupBuyHeroDirection.Create();
			xPopup.InitPopupBuyHeroDirection(arrayProduct);
			// The reward notice and goods-bar refresh wait until this popup closes, via
			// OnBuyHeroDirection_Closed.
			xPopup.Closed += OnBuyHeroDirection_Closed;
			xPopup.Open();
        }
		else if(xResponse.nErrorCode == -13901)
		{
			//이미 받았습니다.
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
		}
		else if(xResponse.nErrorCode == -13902)
		{
			//기간 만료
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
		}
		else if(xResponse.nErrorCode == -13903)
		{
			//이력 없음.
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
		}
        else
        {
            // Codes -13901, -13902 and -13903 all show the same localised notice above. Any other
            // code is shown as its raw number, such as "-500".
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(xResponse.nErrorCode.ToString());
        }
    }

    /// <summary>
    /// Shows the stored reward goods through the OpenSimpleNoticePopup overload that takes a goods
    /// array. It then refreshes the goods bar of the popup in xCurrentPopup slot 1, treated here as
    /// UILobbyMain.
    /// </summary>
    void OnBuyHeroDirection_Closed(object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenSimpleNoticePopup(m_arrayRewardGoods);

        if (MainApp.instance.GamePlayer.xCurrentPopup[1] != null)
        {
            (MainApp.instance.GamePlayer.xCurrentPopup[1] as UILobbyMain).UpdateGoodsBar();
        }
    }


	void OnBuyDetailButton_Clicked(object sender, System.EventArgs e)
	{
		UIPopupBig xPopup = UIPopupBig.Create();
		// Opens a large popup with the refund-policy title and description texts looked up through
		// SpecManager, passing null as the third argument.
		xPopup.InitBigPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_title"),Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_des_1") , null);
		xPopup.Open();
	}

    /// <summary>
    /// Android reacts to Escape. Platforms other than Android and iPhone react to Backspace. iPhone
    /// never closes from a key. Nothing happens unless the parent is a GLUIColorLayer.
    /// </summary>
    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape) == true)
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer parentLayer = parent as GLUIColorLayer;
                    // Visible siblings are scanned, and the method returns if any has a smaller z
                    // than this popup. Trace: self z -5 and a sibling at -3 lets the close go
                    // ahead, while a sibling at -8 blocks it. This popup's own entry has equal z,
                    // so it never blocks itself.
                    for (int i = 0; i < parentLayer.childrenCount; i++)
                    {
                        if (parentLayer.ChildAt(i).visible == false)
                            continue;

                        if (this.transform.position.z > parentLayer.ChildAt(i).transform.position.z)
                            return;
                    }
                    // The sender and args are null, which OnBackButton_Clicked ignores. The click
                    // sound plays after the close call.
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }

            }
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer && Input.GetKeyUp(KeyCode.Backspace) == true)
        {
            if (parent is GLUIColorLayer)
            {
                GLUIColorLayer parentLayer = parent as GLUIColorLayer;
                for (int i = 0; i < parentLayer.childrenCount; i++)
                {
                    if (parentLayer.ChildAt(i).visible == false)
                        continue;

                    if (this.transform.position.z > parentLayer.ChildAt(i).transform.position.z)
                        return;
                }
                OnBackButton_Clicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }

        }
    }

	void OnBackButton_Clicked(object sender, System.EventArgs e)
	{
		// The close button and both back keys end here with Close(2). Page switches, the failed
		// check and the slide-out animation use Close(10) instead.
		Close(2);
	}
		
	void OnCloseAniFinished(object sender, System.EventArgs e)
	{
		Close(10);
	}

	void OnCloseButton_Clicked(object sender, System.EventArgs e)
	{
		// Slides the popup left by one virtual-screen width over 0.2 seconds. OnCloseAniFinished
		// then closes it with Close(10).
		GLMoveBy xAct = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
		xAct.Finished += OnCloseAniFinished;
		RunAction(xAct);
	}

    void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        // Visibility is restored only when the closing sender is a GLUIPopup. Any other sender is
        // ignored.
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }


    public static UIPackageAttrHero Create()
    {
        // Callers create the popup here and then call Open, the same pattern this class uses for
        // UIPackageStart and UIPackageMaterial.
        return GLUtil.CreateComponent<UIPackageAttrHero>();
    }
}
