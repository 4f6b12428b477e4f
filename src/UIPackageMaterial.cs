/*
 * Builds a full-screen popup that offers five purchasable packages, each shown as a buy button
 * with a price board, a goods icon and a price label, along with page arrows, a return-policy hit
 * area and a close button. Clicking a buy button first sends a server check command for that
 * button's package ID, and only a successful reply with check value 0 starts the in-app purchase,
 * registering a receive handler for that package. That handler sends a reward command and
 * unregisters itself. The reward reply records the package on the game player, disables every
 * bought button and refreshes the lobby goods bar. OnAwake builds all widgets once, and Update
 * turns the platform back key into the same close path as the close button when this popup is
 * frontmost.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// The package-to-button mapping is fixed: buttons 01 to 05 buy calnetra_package_1012 down to
/// calnetra_package_1008, in that order. The same IDs are repeated in the build checks, click
/// handlers, the check dispatch, the receive handlers and the reward refresh, so changing a package
/// means editing every one of those places together.
/// </summary>
public class UIPackageMaterial : GLUIPopup
{
	/// <summary>
	/// These are the logical content size given to SetContentSize in OnAwake; the dim background is
	/// scaled with its own 1920 and 1080 literals rather than with these constants.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	/// <summary>
	/// This is a 230 by 60 button drawn with the frame named Transparency; clicking it opens the
	/// return-policy popup and never starts a purchase.
	/// </summary>
	private GLUIButton	m_btnBuyDetail;
	  private GLUIButton	m_btnClose;

    private GLUISprite m_sprBG;
	private GLUISprite m_sprBG_2;
	// 버튼, 라벨 구현
	private GLUIButton 		m_btnBuyButton01;
	private GLUISprite		m_sprProductBuyGoods01;
	private GLUISprite		m_sprPriceBG01;
	private GLUILabel		m_labelPrice01;
	    
	private GLUIButton 		m_btnBuyButton02;
	private GLUISprite		m_sprProductBuyGoods02;
	private GLUISprite		m_sprPriceBG02;
	private GLUILabel		m_labelPrice02;
	    
	private GLUIButton 		m_btnBuyButton03;
	private GLUISprite		m_sprProductBuyGoods03;
	private GLUISprite		m_sprPriceBG03;
	private GLUILabel		m_labelPrice03;
	    
	private GLUIButton 		m_btnBuyButton04;
	private GLUISprite		m_sprProductBuyGoods04;
	private GLUISprite		m_sprPriceBG04;
	private GLUILabel		m_labelPrice04;
	    
	private GLUIButton 		m_btnBuyButton05;
	private GLUISprite		m_sprProductBuyGoods05;
	private GLUISprite		m_sprPriceBG05;
	private GLUILabel		m_labelPrice05;
	    
    /// <summary>
    /// These are the page arrows. Left replaces this popup with UIPackageAttrHero, and right is
    /// built with touch disabled.
    /// </summary>
    private	GLUIButton	m_btnLeftButton;
    private GLUIButton	m_btnRightButton;
    
    /// <summary>
    /// This label shows a caption that OnAwake sets once; nothing else in this class changes it.
    /// </summary>
    private	GLUILabel	m_labelPageInfo;

    /// <summary>
    /// These offsets form the layout origin added to every child position except the full-screen
    /// dim background. OnAwake overwrites the zero defaults with 110 and 70, and positions are
    /// computed only once, so changing these fields later does not move children already placed.
    /// </summary>
    public	float		m_fOffsetX = 0.0f;
    public float		m_fOffsetY = 0.0f;

    /// <summary>
    /// OnAwake sizes and centers the popup, then creates each child only while its field is still
    /// null, so a second call adds no duplicates. The two backgrounds are added before the buttons,
    /// boards, icons and labels placed over them.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        // With anchor 0.5,0.5 the popup's center sits at half the virtual screen; a 1920 by 1080
        // virtual size would put it at 960,540.
        position = GLScreen.virtualSize / 2f;

       	// The offsets must be assigned here, before any child below is created, because every
       	// SetPosition call reads them at creation time.
       	m_fOffsetX = 110.0f;
       	m_fOffsetY = 70.0f;
       	
        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCDGCommon"), "BG_pause");
            // Each scale factor is the target size divided by the frame's own size, so the frame
            // always covers exactly 1920 by 1080; a 960 by 540 frame would get a scale of 2,2.
            m_sprBG.SetScale(1920.0f / m_sprBG.contentSize.x, 1080.0f / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }
		
		if (m_sprBG_2 == null)
		{
			m_sprBG_2 = GLUISprite.Create();
			m_sprBG_2.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCEvent"), "sprite_event_image_4");
			// The same target-over-source scaling makes the event panel 1700 by 940, placed at the
			// offset origin 110,70.
			m_sprBG_2.SetScale(1700.0f / m_sprBG_2.contentSize.x, 940.0f / m_sprBG_2.contentSize.y);
            m_sprBG_2.SetPosition(m_fOffsetX + 0f, m_fOffsetY + 0f);
			AddChild(m_sprBG_2);
		}
		
		//Transparency
		if (m_btnBuyDetail == null)
        {
            m_btnBuyDetail = GLUIButton.Create();
            // Only frame 0 is set, and the content size is fixed rather than scaled. The center
            // anchor puts the hit area's middle at 110+1230, 70+190, which is 1340,260.
            m_btnBuyDetail.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCDGCommon"), "Transparency");
            m_btnBuyDetail.SetContentSize(230, 60);
            m_btnBuyDetail.SetAnchor(0.5f, 0.5f);
            m_btnBuyDetail.SetPosition(m_fOffsetX + 1230.0f, m_fOffsetY + 190.0f);
            m_btnBuyDetail.Clicked += OnBuyDetailButton_Clicked;
            AddChild(m_btnBuyDetail);
        }

        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_close_press");
			// The close button lands at 1770,960 and is scaled to 120 by 120. Its click goes
			// through the same Close(2) path as the back key in Update.
			m_btnClose.SetPosition(m_fOffsetX + 1660.0f, m_fOffsetY + 890.0f);
            m_btnClose.SetScale(120.0f / m_btnClose.contentSize.x, 120f / m_btnClose.contentSize.y);
			m_btnClose.Clicked += OnBackButton_Clicked;
            AddChild(m_btnClose);
        }
        
        
        	// These are the origins for column 1. The five columns use x = 50, 390, 700, 1030 and
        	// 1350 with a shared y of 248, so with the 110,70 offset this button sits at 160,318.
        	float	fButtonX01 = 50.0f;
			float	fButtonY01 = 248.0f;
			// 버튼 1
			if (m_btnBuyButton01 == null)
			{
				m_btnBuyButton01 = GLUIButton.Create();
				// Frames 0, 1 and 2 receive the normal, pressed and disabled art; frame 2 pairs
				// with touchEnabled being switched off for a bought package.
				m_btnBuyButton01.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_normal");
				m_btnBuyButton01.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_press");
				m_btnBuyButton01.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_disabel_normal");
	            m_btnBuyButton01.SetPosition(m_fOffsetX + fButtonX01, m_fOffsetY + fButtonY01);
	            // Target-over-source scaling makes every buy button 290 by 140 regardless of its
	            // art; a 145 by 70 frame would get a scale of 2,2.
	            m_btnBuyButton01.SetScale( 290f / m_btnBuyButton01.contentSize.x, 140f / m_btnBuyButton01.contentSize.y);
				m_btnBuyButton01.Clicked += onBuy01ButtonClicked;
				AddChild(m_btnBuyButton01);
				
				// A package already recorded on GamePlayer is disabled at build time.
				// OnCouponRewardCommand_Completed repeats this check after each reward, so the
				// buttons stay in step with the player's records.
				if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1012") == true)
				{
					m_btnBuyButton01.touchEnabled = false;
				}
			}
			
			if (m_sprPriceBG01 == null)
			{
				m_sprPriceBG01 = GLUISprite.Create();
				m_sprPriceBG01.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCharacter"), "board_character_hero_hold");
				// The price board is offset +60,+44 from the button origin, giving 220,362 for
				// column 1, and is scaled to 190 by 60.
				m_sprPriceBG01.SetPosition(m_fOffsetX + fButtonX01 + 60.0f, m_fOffsetY + fButtonY01 + 44.0f);
				m_sprPriceBG01.SetScale(190.0f / m_sprPriceBG01.contentSize.x, 60.0f / m_sprPriceBG01.contentSize.y);
				AddChild(m_sprPriceBG01);
			}
			
			if (m_labelPrice01 == null)
			{
				m_labelPrice01 = GLUILabel.Create();
                // The label is centered at +166,+72 from the button origin, giving 326,390 for
                // column 1. Its text is a literal number formatted here, not a value read from the
                // store or from SpecManager.
                m_labelPrice01.SetPosition(m_fOffsetX + fButtonX01 + 166.0f, m_fOffsetY + fButtonY01 + 72.0f);
                m_labelPrice01.SetAnchor(0.5f, 0.5f);
                m_labelPrice01.fontSize = 40;
                m_labelPrice01.color = DGUTIL.ToColor("ffffff");
                m_labelPrice01.isOutline = true;
                m_labelPrice01.outlineOffset = 1f;
                m_labelPrice01.outlineColor = DGUTIL.ToColor("000000");
				m_labelPrice01.text = string.Format("{0}", (int)5500);
                AddChild(m_labelPrice01);
			}
			
			if (m_sprProductBuyGoods01 == null)
			{
				m_sprProductBuyGoods01 = GLUISprite.Create();
				// The icon frame name comes from the money goods type. It is drawn at 64 by 64 at
				// +30,+42 from the button origin, giving 190,360 for column 1.
				m_sprProductBuyGoods01.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(DGDEFINE.GOODS_TYPE_MONEY));
				m_sprProductBuyGoods01.SetScale(64f / m_sprProductBuyGoods01.contentSize.x, 64f / m_sprProductBuyGoods01.contentSize.y);
				m_sprProductBuyGoods01.SetPosition(m_fOffsetX + fButtonX01 + 30.0f, m_fOffsetY + fButtonY01 + 42.0f);
				AddChild(m_sprProductBuyGoods01);
			}
        
        
        	// Column 2 repeats the column 1 layout shifted to x 390, so its button lands at
        	// 500,318; it is tied to calnetra_package_1011.
        	float	fButtonX02 = 390.0f;
			float	fButtonY02 = 248.0f;
			// 버튼 2
			if (m_btnBuyButton02 == null)
			{
				m_btnBuyButton02 = GLUIButton.Create();
				m_btnBuyButton02.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_normal");
				m_btnBuyButton02.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_press");
				m_btnBuyButton02.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_disabel_normal");
	            m_btnBuyButton02.SetPosition(m_fOffsetX + fButtonX02, m_fOffsetY + fButtonY02);
	            m_btnBuyButton02.SetScale( 290f / m_btnBuyButton02.contentSize.x, 140f / m_btnBuyButton02.contentSize.y);
				m_btnBuyButton02.Clicked += onBuy02ButtonClicked;
				AddChild(m_btnBuyButton02);
				
				if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1011") == true)
				{
					m_btnBuyButton02.touchEnabled = false;
				}
			}
			
			if (m_sprPriceBG02 == null)
			{
				m_sprPriceBG02 = GLUISprite.Create();
				m_sprPriceBG02.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCharacter"), "board_character_hero_hold");
				m_sprPriceBG02.SetPosition(m_fOffsetX + fButtonX02 + 60.0f, m_fOffsetY + fButtonY02 + 44.0f);
				m_sprPriceBG02.SetScale(190.0f / m_sprPriceBG02.contentSize.x, 60.0f / m_sprPriceBG02.contentSize.y);
				AddChild(m_sprPriceBG02);
			}
			
			if (m_labelPrice02 == null)
			{
				m_labelPrice02 = GLUILabel.Create();
                m_labelPrice02.SetPosition(m_fOffsetX + fButtonX02 + 166.0f, m_fOffsetY + fButtonY02 + 72.0f);
                m_labelPrice02.SetAnchor(0.5f, 0.5f);
                m_labelPrice02.fontSize = 40;
                m_labelPrice02.color = DGUTIL.ToColor("ffffff");
                m_labelPrice02.isOutline = true;
                m_labelPrice02.outlineOffset = 1f;
                m_labelPrice02.outlineColor = DGUTIL.ToColor("000000");
				m_labelPrice02.text = string.Format("{0}", (int)5500);
                AddChild(m_labelPrice02);
			}
			
			if (m_sprProductBuyGoods02 == null)
			{
				m_sprProductBuyGoods02 = GLUISprite.Create();
				m_sprProductBuyGoods02.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(DGDEFINE.GOODS_TYPE_MONEY));
				m_sprProductBuyGoods02.SetScale(64f / m_sprProductBuyGoods02.contentSize.x, 64f / m_sprProductBuyGoods02.contentSize.y);
				m_sprProductBuyGoods02.SetPosition(m_fOffsetX + fButtonX02 + 30.0f, m_fOffsetY + fButtonY02 + 42.0f);
				AddChild(m_sprProductBuyGoods02);
			}
			
			
			// Column 3 uses x 700, placing its button at 810,318 after offsets; it is tied to
			// calnetra_package_1010 here and in every handler below.
			float	fButtonX03 = 700.0f;
			float	fButtonY03 = 248.0f;
			// 버튼 3
			if (m_btnBuyButton03 == null)
			{
				m_btnBuyButton03 = GLUIButton.Create();
				m_btnBuyButton03.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_normal");
				m_btnBuyButton03.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_press");
				m_btnBuyButton03.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_disabel_normal");
	            m_btnBuyButton03.SetPosition(m_fOffsetX + fButtonX03, m_fOffsetY + fButtonY03);
	            m_btnBuyButton03.SetScale( 290f / m_btnBuyButton03.contentSize.x, 140f / m_btnBuyButton03.contentSize.y);
				m_btnBuyButton03.Clicked += onBuy03ButtonClicked;
				AddChild(m_btnBuyButton03);
				
				if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1010") == true)
				{
					m_btnBuyButton03.touchEnabled = false;
				}
			}
			
			if (m_sprPriceBG03 == null)
			{
				m_sprPriceBG03 = GLUISprite.Create();
				m_sprPriceBG03.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCharacter"), "board_character_hero_hold");
				m_sprPriceBG03.SetPosition(m_fOffsetX + fButtonX03 + 60.0f, m_fOffsetY + fButtonY03 + 44.0f);
				m_sprPriceBG03.SetScale(190.0f / m_sprPriceBG03.contentSize.x, 60.0f / m_sprPriceBG03.contentSize.y);
				AddChild(m_sprPriceBG03);
			}
			
			if (m_labelPrice03 == null)
			{
				m_labelPrice03 = GLUILabel.Create();
                m_labelPrice03.SetPosition(m_fOffsetX + fButtonX03 + 166.0f, m_fOffsetY + fButtonY03 + 72.0f);
                m_labelPrice03.SetAnchor(0.5f, 0.5f);
                m_labelPrice03.fontSize = 40;
                m_labelPrice03.color = DGUTIL.ToColor("ffffff");
                m_labelPrice03.isOutline = true;
                m_labelPrice03.outlineOffset = 1f;
                m_labelPrice03.outlineColor = DGUTIL.ToColor("000000");
				m_labelPrice03.text = string.Format("{0}", (int)5500);
                AddChild(m_labelPrice03);
			}
			
			if (m_sprProductBuyGoods03 == null)
			{
				m_sprProductBuyGoods03 = GLUISprite.Create();
				m_sprProductBuyGoods03.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(DGDEFINE.GOODS_TYPE_MONEY));
				m_sprProductBuyGoods03.SetScale(64f / m_sprProductBuyGoods03.contentSize.x, 64f / m_sprProductBuyGoods03.contentSize.y);
				m_sprProductBuyGoods03.SetPosition(m_fOffsetX + fButtonX03 + 30.0f, m_fOffsetY + fButtonY03 + 42.0f);
				AddChild(m_sprProductBuyGoods03);
			}
			
			// Column 4 uses x 1030, placing its button at 1140,318 after offsets; it is tied to
			// calnetra_package_1009.
			float	fButtonX04 = 1030.0f;
			float	fButtonY04 = 248.0f;
			// 버튼 4
			if (m_btnBuyButton04 == null)
			{
				m_btnBuyButton04 = GLUIButton.Create();
				m_btnBuyButton04.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_normal");
				m_btnBuyButton04.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_press");
				m_btnBuyButton04.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_disabel_normal");
	            m_btnBuyButton04.SetPosition(m_fOffsetX + fButtonX04, m_fOffsetY + fButtonY04);
	            m_btnBuyButton04.SetScale( 290f / m_btnBuyButton04.contentSize.x, 140f / m_btnBuyButton04.contentSize.y);
				m_btnBuyButton04.Clicked += onBuy04ButtonClicked;
				AddChild(m_btnBuyButton04);
				
				if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1009") == true)
				{
					m_btnBuyButton04.touchEnabled = false;
				}
			}
			
			if (m_sprPriceBG04 == null)
			{
				m_sprPriceBG04 = GLUISprite.Create();
				m_sprPriceBG04.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCharacter"), "board_character_hero_hold");
				m_sprPriceBG04.SetPosition(m_fOffsetX + fButtonX04 + 60.0f, m_fOffsetY + fButtonY04 + 44.0f);
				m_sprPriceBG04.SetScale(190.0f / m_sprPriceBG04.contentSize.x, 60.0f / m_sprPriceBG04.contentSize.y);
				AddChild(m_sprPriceBG04);
			}
			
			if (m_labelPrice04 == null)
			{
				m_labelPrice04 = GLUILabel.Create();
                m_labelPrice04.SetPosition(m_fOffsetX + fButtonX04 + 166.0f, m_fOffsetY + fButtonY04 + 72.0f);
                m_labelPrice04.SetAnchor(0.5f, 0.5f);
                m_labelPrice04.fontSize = 40;
                m_labelPrice04.color = DGUTIL.ToColor("ffffff");
                m_labelPrice04.isOutline = true;
                m_labelPrice04.outlineOffset = 1f;
                m_labelPrice04.outlineColor = DGUTIL.ToColor("000000");
				m_labelPrice04.text = string.Format("{0}", (int)5500);
                AddChild(m_labelPrice04);
			}
			
			if (m_sprProductBuyGoods04 == null)
			{
				m_sprProductBuyGoods04 = GLUISprite.Create();
				m_sprProductBuyGoods04.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(DGDEFINE.GOODS_TYPE_MONEY));
				m_sprProductBuyGoods04.SetScale(64f / m_sprProductBuyGoods04.contentSize.x, 64f / m_sprProductBuyGoods04.contentSize.y);
				m_sprProductBuyGoods04.SetPosition(m_fOffsetX + fButtonX04 + 30.0f, m_fOffsetY + fButtonY04 + 42.0f);
				AddChild(m_sprProductBuyGoods04);
			}
			
			// Column 5 uses x 1350, placing its button at 1460,318, its price board at 1520,362
			// and its label at 1626,390; it is tied to calnetra_package_1008.
			float	fButtonX05 = 1350.0f;
			float	fButtonY05 = 248.0f;
			// 버튼 5
			if (m_btnBuyButton05 == null)
			{
				m_btnBuyButton05 = GLUIButton.Create();
				m_btnBuyButton05.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_normal");
				m_btnBuyButton05.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_press");
				m_btnBuyButton05.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_disabel_normal");
	            m_btnBuyButton05.SetPosition(m_fOffsetX + fButtonX05, m_fOffsetY + fButtonY05);
	            m_btnBuyButton05.SetScale( 290f / m_btnBuyButton05.contentSize.x, 140f / m_btnBuyButton05.contentSize.y);
				m_btnBuyButton05.Clicked += onBuy05ButtonClicked;
				AddChild(m_btnBuyButton05);
				
				if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1008") == true)
				{
					m_btnBuyButton05.touchEnabled = false;
				}
			}
			
			if (m_sprPriceBG05 == null)
			{
				m_sprPriceBG05 = GLUISprite.Create();
				m_sprPriceBG05.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCharacter"), "board_character_hero_hold");
				m_sprPriceBG05.SetPosition(m_fOffsetX + fButtonX05 + 60.0f, m_fOffsetY + fButtonY05 + 44.0f);
				m_sprPriceBG05.SetScale(190.0f / m_sprPriceBG05.contentSize.x, 60.0f / m_sprPriceBG05.contentSize.y);
				AddChild(m_sprPriceBG05);
			}
			
			if (m_labelPrice05 == null)
			{
				m_labelPrice05 = GLUILabel.Create();
                m_labelPrice05.SetPosition(m_fOffsetX + fButtonX05 + 166.0f, m_fOffsetY + fButtonY05 + 72.0f);
                m_labelPrice05.SetAnchor(0.5f, 0.5f);
                m_labelPrice05.fontSize = 40;
                m_labelPrice05.color = DGUTIL.ToColor("ffffff");
                m_labelPrice05.isOutline = true;
                m_labelPrice05.outlineOffset = 1f;
                m_labelPrice05.outlineColor = DGUTIL.ToColor("000000");
				m_labelPrice05.text = string.Format("{0}", (int)5500);
                AddChild(m_labelPrice05);
			}
			
			if (m_sprProductBuyGoods05 == null)
			{
				m_sprProductBuyGoods05 = GLUISprite.Create();
				m_sprProductBuyGoods05.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(DGDEFINE.GOODS_TYPE_MONEY));
				m_sprProductBuyGoods05.SetScale(64f / m_sprProductBuyGoods05.contentSize.x, 64f / m_sprProductBuyGoods05.contentSize.y);
				m_sprProductBuyGoods05.SetPosition(m_fOffsetX + fButtonX05 + 30.0f, m_fOffsetY + fButtonY05 + 42.0f);
				AddChild(m_sprProductBuyGoods05);
			}
			
		//	 버튼 6 여기부터 페이지 이동

			if (m_btnLeftButton == null)
			{
				m_btnLeftButton = GLUIButton.Create();
				m_btnLeftButton.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCSubpage"), "button_vip_left_normal");
				m_btnLeftButton.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCSubpage"), "button_vip_left_press");
				m_btnLeftButton.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCSubpage"), "button_vip_left_disable");
	            // The left arrow sits at 700,80 and the right arrow at 1100,80, both scaled to 110
	            // by 140, with the page label centered between them at 955,150.
	            m_btnLeftButton.SetPosition(m_fOffsetX + 590.0f , m_fOffsetY + 10.0f);
				m_btnLeftButton.SetScale( 110f / m_btnLeftButton.contentSize.x, 140f / m_btnLeftButton.contentSize.y);
				m_btnLeftButton.Clicked += onLeftButtonClicked;
				AddChild(m_btnLeftButton);
			}
			
			if (m_btnRightButton == null)
			{
			    m_btnRightButton = GLUIButton.Create();
	            m_btnRightButton.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCSubpage"), "button_vip_right_normal");
	            m_btnRightButton.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCSubpage"), "button_vip_right_press");
				m_btnRightButton.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCSubpage"), "button_vip_right_disable");
	            m_btnRightButton.SetPosition(m_fOffsetX + 990.0f , m_fOffsetY + 10.0f);
				m_btnRightButton.SetScale( 110f / m_btnRightButton.contentSize.x, 140f / m_btnRightButton.contentSize.y);
				m_btnRightButton.Clicked += onRightButtonClicked;
				AddChild(m_btnRightButton);
				
				// The right arrow is created with touch disabled, and no code in this class turns
				// it back on.
				m_btnRightButton.touchEnabled = false;
	        }
				
			if (m_labelPageInfo == null)
			{
				m_labelPageInfo = GLUILabel.Create();
                m_labelPageInfo.SetPosition(m_fOffsetX + 845f, m_fOffsetY + 80f);
                m_labelPageInfo.SetAnchor(0.5f, 0.5f);
                m_labelPageInfo.fontSize = 60;
                m_labelPageInfo.color = DGUTIL.ToColor("FFFFFF");
                m_labelPageInfo.isOutline = true;
                m_labelPageInfo.outlineOffset = 2f;
                m_labelPageInfo.outlineColor = DGUTIL.ToColor("000000");
				m_labelPageInfo.text = string.Format("3 / 3");
                AddChild(m_labelPageInfo);
			}
    }


	public void InitStartEventPopup()
	{
	}
	
	// 패키지 UI 작업
	private void onBuy01ButtonClicked(object sender, System.EventArgs e)
	{
		// Each buy handler only asks the server whether the package may be bought; the purchase
		// itself begins in OnStartPackageCheckCommand_Completed. That method reads the ID back
		// from the command, so this string must match one of the five IDs it tests.
		HEROEventStartPackageCheckCommand	command = new HEROEventStartPackageCheckCommand();
		command.strStartPackageID = "calnetra_package_1012";
		// The handler is subscribed before Send so that the reply reaches the shared completion
		// handler even if the command completes during the Send call.
		command.Completed += OnStartPackageCheckCommand_Completed;
		command.Send();
	}
	
	private void onBuy02ButtonClicked(object sender, System.EventArgs e)
	{
		// This is the same check-first flow as button 01, for calnetra_package_1011.
		HEROEventStartPackageCheckCommand	command = new HEROEventStartPackageCheckCommand();
		command.strStartPackageID = "calnetra_package_1011";
		command.Completed += OnStartPackageCheckCommand_Completed;
		command.Send();
	}
	
	private void onBuy03ButtonClicked(object sender, System.EventArgs e)
	{
		// This is the same check-first flow, for calnetra_package_1010.
		HEROEventStartPackageCheckCommand	command = new HEROEventStartPackageCheckCommand();
		command.strStartPackageID = "calnetra_package_1010";
		command.Completed += OnStartPackageCheckCommand_Completed;
		command.Send();
	}
	
	private void onBuy04ButtonClicked(object sender, System.EventArgs e)
	{
		// This is the same check-first flow, for calnetra_package_1009.
		HEROEventStartPackageCheckCommand	command = new HEROEventStartPackageCheckCommand();
		command.strStartPackageID = "calnetra_package_1009";
		command.Completed += OnStartPackageCheckCommand_Completed;
		command.Send();
	}
	
	private void onBuy05ButtonClicked(object sender, System.EventArgs e)
	{
		// This is the same check-first flow, for calnetra_package_1008.
		HEROEventStartPackageCheckCommand	command = new HEROEventStartPackageCheckCommand();
		command.strStartPackageID = "calnetra_package_1008";
		command.Completed += OnStartPackageCheckCommand_Completed;
		command.Send();
	}
	
	private void onLeftButtonClicked(object sender, System.EventArgs e)
	{
		// The sibling package popup is created, initialized and opened first, and only then is
		// this one closed with Close(10), the same code used when a package check is refused.
		UIPackageAttrHero popup = UIPackageAttrHero.Create();
		popup.InitStartEventPopup();
		popup.Open();
		this.Close(10);
	}
	
	private void onRightButtonClicked(object sender, System.EventArgs e)
	{
	}
	
	private void OnStartPackageCheckCommand_Completed(object sender, System.EventArgs e)
	{
		// All five check commands share this completion handler. A reply whose strSuccess is not
		// exactly "true" ends here with no message. A check value of 0 starts the store purchase,
		// and any other value shows a notice, stores 2 through SetStartEvent1002 and closes the
		// popup.
		HEROEventStartPackageCheckCommand	cmd = (HEROEventStartPackageCheckCommand)sender;
		Response		response = cmd.response;
		HEROEventStartPackageCheckResponse	rsp = response as HEROEventStartPackageCheckResponse;
		if (rsp.strSuccess == "true")
		{
			if (rsp.nCheckValue == 0)
			{
                // Each ID gets its own receive handler because those handlers ignore their event
                // arguments and hard-code the package they reward. An ID outside these five
                // matches no branch, so nothing is bought.
                if(cmd.strStartPackageID == "calnetra_package_1012")
                {
                    // The receive handler is added before InAppBuyItem so that a product event
                    // raised during the buy call is not missed; the handler removes itself once it
                    // has run.
                    Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent01ProductBuy);
                    Singleton<InAppBillingManager>.Instance.InAppBuyItem(cmd.strStartPackageID);
                }
                else if (cmd.strStartPackageID == "calnetra_package_1011")
                {
                    Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent02ProductBuy);
                    Singleton<InAppBillingManager>.Instance.InAppBuyItem(cmd.strStartPackageID);
                }
                else if (cmd.strStartPackageID == "calnetra_package_1010")
                {
                    Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent03ProductBuy);
                    Singleton<InAppBillingManager>.Instance.InAppBuyItem(cmd.strStartPackageID);
                }
                else if (cmd.strStartPackageID == "calnetra_package_1009")
                {
                    Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent04ProductBuy);
                    Singleton<InAppBillingManager>.Instance.InAppBuyItem(cmd.strStartPackageID);
                }
                else if (cmd.strStartPackageID == "calnetra_package_1008")
                {
                    Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEvent05ProductBuy);
                    Singleton<InAppBillingManager>.Instance.InAppBuyItem(cmd.strStartPackageID);
                }
			}
			else
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
				Singleton<ConfigManager>.Instance.SetStartEvent1002(2);
                // Close(10) is used here, the same code as the page switch, rather than the
                // Close(2) used by the close button and back key.
                this.Close(10);
			}
		}
	}
    #region Callback Functions
    private void OnStartEvent01ProductBuy(object sender, System.EventArgs e)
    {
        // This runs when the billing manager raises its product receive event. It asks the server
        // to grant the calnetra_package_1012 reward, then unsubscribes so that a later event for
        // another purchase does not also claim this package.
        HEROEventStartPackageRewardCommand command = new HEROEventStartPackageRewardCommand();
        command.strStartPackageID = "calnetra_package_1012";
        command.Completed += OnCouponRewardCommand_Completed;
        command.Send();

        // Removal comes after Send, so the reward request is already in flight when this handler
        // detaches.
        Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent01ProductBuy);
    }
    private void OnStartEvent02ProductBuy(object sender, System.EventArgs e)
    {
        // This is the same as the 01 handler, for calnetra_package_1011; the command carries the
        // ID on to OnCouponRewardCommand_Completed.
        HEROEventStartPackageRewardCommand command = new HEROEventStartPackageRewardCommand();
        command.strStartPackageID = "calnetra_package_1011";
        command.Completed += OnCouponRewardCommand_Completed;
        command.Send();

        Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent02ProductBuy);
    }
    private void OnStartEvent03ProductBuy(object sender, System.EventArgs e)
    {
        // This is the same reward-then-unsubscribe sequence, for calnetra_package_1010.
        HEROEventStartPackageRewardCommand command = new HEROEventStartPackageRewardCommand();
        command.strStartPackageID = "calnetra_package_1010";
        command.Completed += OnCouponRewardCommand_Completed;
        command.Send();

        Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent03ProductBuy);
    }
    private void OnStartEvent04ProductBuy(object sender, System.EventArgs e)
    {
        // This is the same reward-then-unsubscribe sequence, for calnetra_package_1009.
        HEROEventStartPackageRewardCommand command = new HEROEventStartPackageRewardCommand();
        command.strStartPackageID = "calnetra_package_1009";
        command.Completed += OnCouponRewardCommand_Completed;
        command.Send();

        Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent04ProductBuy);
    }
    private void OnStartEvent05ProductBuy(object sender, System.EventArgs e)
    {
        // This is the same reward-then-unsubscribe sequence, for calnetra_package_1008.
        HEROEventStartPackageRewardCommand command = new HEROEventStartPackageRewardCommand();
        command.strStartPackageID = "calnetra_package_1008";
        command.Completed += OnCouponRewardCommand_Completed;
        command.Send();

        Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEvent05ProductBuy);
    }
	
	private void OnCouponRewardCommand_Completed(object sender, System.EventArgs e)
	{
		// All reward commands share this completion handler. On success it shows the granted
		// goods, records the package on GamePlayer and recomputes the state of every buy button;
		// otherwise it shows the numeric error code.
		HEROEventStartPackageRewardCommand	cmd = (HEROEventStartPackageRewardCommand)sender;
		Response		response = cmd.response;
		HEROEventStartPackageRewardResponse		rsp = response as HEROEventStartPackageRewardResponse;
		if (rsp.strSuccess == "true" )
		{
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(rsp.arrayRewardGoods);
			
			// Only the product ID is filled in, and the record is stored under that same ID before
			// the five buttons are re-checked below.
			STRUCT_STARTPACKGE	pGoodsData = new STRUCT_STARTPACKGE();
			pGoodsData.strProductID = cmd.strStartPackageID;
			
			MainApp.instance.GamePlayer.AddStartPackagedData(pGoodsData.strProductID, pGoodsData);
			
			// All five buttons are re-checked, not just the one bought, so every button matches
			// GamePlayer's records after any reward. This relies on the button fields that OnAwake
			// has already set.
			if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1012") == true)
			{
				m_btnBuyButton01.touchEnabled = false;
			}
			
			if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1011") == true)
			{
				m_btnBuyButton02.touchEnabled = false;
			}
			
			if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1010") == true)
			{
				m_btnBuyButton03.touchEnabled = false;
			}
			
			if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1009") == true)
			{
				m_btnBuyButton04.touchEnabled = false;
			}
			
			if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1008") == true)
			{
				m_btnBuyButton05.touchEnabled = false;
			}
			
			// Slot 1 of xCurrentPopup is treated as the lobby, and its goods bar is refreshed so
			// the newly granted goods appear without reopening it.
			if (MainApp.instance.GamePlayer.xCurrentPopup[1] != null)
            {
                (MainApp.instance.GamePlayer.xCurrentPopup[1] as UILobbyMain).UpdateGoodsBar();
            }
		}
		else
		{
			// On failure only the numeric error code is shown as the notice text; the buttons and
			// records are left unchanged.
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(rsp.nErrorCode.ToString());
		}
	}
	
	private void OnBuyDetailButton_Clicked(System.Object sender, System.EventArgs e)
	{
		// This opens a separate big popup using the return-policy title and description texts from
		// SpecManager, passing null as the third argument.
		UIPopupBig ret = UIPopupBig.Create();
		ret.InitBigPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_title"),Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_des_1"), null);
		ret.Open();
	}
	
	/// <summary>
	/// Update is polled each frame. Android uses Escape as the back key, iPhone has no key
	/// handling, and every other platform uses Backspace. The key closes this popup only when its
	/// parent is a GLUIColorLayer and no visible sibling has a smaller z.
	/// </summary>
	public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (this.parent is GLUIColorLayer)
                {
                    GLUIColorLayer parentUi = (this.parent as GLUIColorLayer);
                    for (int i = 0; i < parentUi.childrenCount; i++)
                    {
                        // Hidden siblings are skipped. If any visible sibling has a smaller z,
                        // that sibling counts as in front and the key is left to it. This popup is
                        // among the children, but equal z never triggers the return, so it cannot
                        // block itself; for example, z 10 here against z 5 on another visible
                        // popup returns early.
                        if (parentUi.ChildAt(i).visible == false) continue;
                        if (this.transform.position.z > parentUi.ChildAt(i).transform.position.z)
                        {
                            return;
                        }
                    }
                    // This takes the same Close(2) path as the close button, then plays the button
                    // sound.
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            // This is the same frontmost test as the Android branch, using Backspace on every
            // platform other than Android and iPhone.
            if (Input.GetKeyUp(KeyCode.Backspace))
            {
                if (this.parent is GLUIColorLayer)
                {
                    GLUIColorLayer parentUi = (this.parent as GLUIColorLayer);
                    for (int i = 0; i < parentUi.childrenCount; i++)
                    {
                        if (parentUi.ChildAt(i).visible == false) continue;
                        if (this.transform.position.z > parentUi.ChildAt(i).transform.position.z)
                        {
                            return;
                        }
                    }
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }
    
	
	private void OnBackButton_Clicked(object sender, System.EventArgs e)
    {
        // Close code 2 is used for closing by the close button or the back key, while the page
        // switch and a refused check use Close(10).
        this.Close(2);
    }

    private void OnCloseAniFinished(System.Object sender, System.EventArgs e)
    {
        this.Close(10);
    }

    private void OnCloseButton_Clicked(System.Object sender, System.EventArgs e)
    {
        GLMoveBy	pGoingLeft = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0f));
        pGoingLeft.Finished += OnCloseAniFinished;
        this.RunAction(pGoingLeft);
    }

    private void OnSubPopup_Closed(System.Object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            this.visible = true;
        }
    }
    #endregion

    public static UIPackageMaterial Create()
    {
        // Callers follow Create with Open, as this file does for UIPackageAttrHero and UIPopupBig.
        UIPackageMaterial popup = GLUtil.CreateComponent<UIPackageMaterial>();
        return popup;
    }
}
