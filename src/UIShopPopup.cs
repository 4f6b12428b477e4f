/*
 * Shows a full-screen purchase confirmation for one shop entry. It has a dimmed backdrop, a window
 * with a title strip and message, a product image, a cancel button on the left and a buy button on
 * the right. OnAwake only lays out the widgets. InitShopPopupdata must then supply a SPEC_SHOP,
 * which sets the image and message and is read again by the buy and close handlers. Buying either
 * hands shop IDs 9001 to 9006 to the in-app billing manager, or sends a server purchase command
 * whose success handler shows what was received and reopens the store before the popup closes.
 */
using UnityEngine;

public class UIShopPopup : GLUIPopup 
{
	/// <summary>
	/// Design size of the popup in virtual units; OnAwake uses it as the content size and stretches
	/// the pause backdrop to it.
	/// </summary>
	public const int kContentWidth		= 1920;
	public const int kContentHeight		= 1080;
	
	//변수선언
	private GLUIButton		m_btnLeft;
	private GLUIButton		m_btnRight;
	private GLUIButton		m_btnCenter;
	private GLUISprite		m_sprBG;
	private GLUISprite		m_sprBG_2;
	private GLUISprite		m_sprBG_3;
	
	private GLUILabel		m_labelTitle1;
	private GLUILabel		m_labelLeft;
	private GLUILabel		m_labelRight;


	public float			m_fOffsetX;
	public float			m_fOffsetY;
	public bool				m_bBuy;

	private int				m_nBuyGoodsType;
	private int				m_nBuyGoodsValue;
	private GLUISprite		m_sprMain;
	
	private SPEC_SHOP		m_specSHop;
	//=========================================================================================================

	// Use this for initialization
	protected override void OnAwake()
	{
		base.OnAwake ();

		m_bBuy						= false;
		
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		// With the anchor at the centre, placing the popup at half the virtual screen size centres
		// its 1920 by 1080 content on screen.
		position = GLScreen.virtualSize * 0.5f;
	
		m_fOffsetX = 640.0f;
		m_fOffsetY = 140.0f;
		
		//위젯 초기화
		//바탕
		if (m_sprBG == null)
		{
			// Each widget is built only while its field is still null, so running OnAwake again
			// reuses the existing children instead of adding duplicates.
			m_sprBG			= GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			// Scale is target size divided by the frame's own size, so any frame ends up 1920 by
			// 1080; a 960 by 540 frame, for example, gets a scale of 2 on both axes.
			m_sprBG.SetScale(kContentWidth / m_sprBG.contentSize.x ,kContentHeight / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}

		if (m_sprBG_2 == null)
		{
			m_sprBG_2	= GLUISprite.Create();
			m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window");
			m_sprBG_2.SetScale( 960.0f / m_sprBG_2.contentSize.x, 540.0f / m_sprBG_2.contentSize.y);
			m_sprBG_2.SetPosition(480.0f, 270.0f);
			AddChild(m_sprBG_2);
		}

		if (m_sprBG_3 == null)
		{
			m_sprBG_3	= GLUISprite.Create();
			m_sprBG_3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window_1");
			m_sprBG_3.SetScale( 838.0f / m_sprBG_3.contentSize.x, 72.0f / m_sprBG_3.contentSize.y);
			// Placed relative to the window's position, 60 right and 400 up, so the window sprite
			// must already exist when this runs.
			m_sprBG_3.SetPosition(m_sprBG_2.position.x + 60.0f, m_sprBG_2.position.y + 400.0f);
			AddChild(m_sprBG_3);
		}

		if (m_labelTitle1 == null)
		{
			m_labelTitle1			= GLUILabel.Create();
			m_labelTitle1.fontSize	= 36;
			m_labelTitle1.SetAnchor(0.5f, 0.5f);
			m_labelTitle1.SetPosition(m_sprBG_2.position.x + 480.0f, m_sprBG_2.position.y + 290.0f);
			// Generic text that InitShopPopupdata replaces with the product's own buy message.
			m_labelTitle1.text		= Singleton<SpecManager>.Instance.GetText_Value("ui_shop_popup_des");
			m_labelTitle1.color		= DGUTIL.ToColor("ffffff");
			AddChild(m_labelTitle1);
		}

		if (m_btnLeft == null)
		{
			m_btnLeft		= GLUIButton.Create ();
			m_btnLeft.SetRegularSpriteFrame(0,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnLeft.SetRegularSpriteFrame(1,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			// Both buttons are scaled to 320 by 140 and sit on one row 34 units above the window's
			// position, with the right one 480 units further over.
			m_btnLeft.SetPosition( m_sprBG_2.position.x + 74.0f, m_sprBG_2.position.y + 34.0f);
			m_btnLeft.SetScale(320.0f / m_btnLeft.contentSize.x, 140.0f / m_btnLeft.contentSize.y);
			// Cancel only closes the popup with argument 2; nothing is bought.
			m_btnLeft.Clicked += OnBackButton_Clicked;
			AddChild (m_btnLeft);
		}
		
		if (m_btnRight == null)
		{
			m_btnRight		= GLUIButton.Create ();
			m_btnRight.SetRegularSpriteFrame(0,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnRight.SetRegularSpriteFrame(1,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnRight.SetPosition( m_sprBG_2.position.x + 554.0f, m_sprBG_2.position.y + 34.0f);
			m_btnRight.SetScale(320.0f / m_btnRight.contentSize.x, 140.0f / m_btnRight.contentSize.y);
			m_btnRight.Clicked += onBuyButtonClicked;
			AddChild (m_btnRight);
		}

		if (m_labelLeft == null)
		{
			m_labelLeft					= GLUILabel.Create();
			m_labelLeft.fontSize		= 60;
			m_labelLeft.SetAnchor(0.5f,0.5f);
			// The 160 by 70 offset is half of the 320 by 140 button size, and the label's anchor
			// is centred.
			m_labelLeft.SetPosition(m_btnLeft.position.x + 160.0f , m_btnLeft.position.y + 70.0f);
			m_labelLeft.text			= Singleton<SpecManager>.Instance.GetText_Value("ui_shop_popup_button_1");
			m_labelLeft.outlineOffset	= 2;
			m_labelLeft.color			= DGUTIL.ToColor("ffffff");
			m_labelLeft.isOutline		= true;
			m_labelLeft.outlineColor	= DGUTIL.ToColor("b15216");
			AddChild(m_labelLeft);

		}

		if (m_labelRight == null)
		{
			m_labelRight				= GLUILabel.Create();
			m_labelRight.fontSize		= 60;
			m_labelRight.SetAnchor(0.5f,0.5f);
			m_labelRight.SetPosition(m_btnRight.position.x + 160.0f, m_btnRight.position.y + 70.0f);
			m_labelRight.text			= Singleton<SpecManager>.Instance.GetText_Value("ui_shop_popup_button_2");
			m_labelRight.color			= DGUTIL.ToColor("ffffff");
			m_labelRight.isOutline		= true;
			m_labelRight.outlineColor	= DGUTIL.ToColor("37638d");
			m_labelRight.outlineOffset	= 2.0f;
			AddChild(m_labelRight);
		}

		if (m_sprMain == null)
		{
			// Has no frame until InitShopPopupdata assigns the product image.
			m_sprMain	= GLUISprite.Create();
			m_sprMain.SetPosition(836.0f, 600.0f);
			AddChild(m_sprMain);

		}
	}
	
	
	/// <summary>
	/// Ignores a null spec, leaving the previous spec and texts in place. The scale below is
	/// computed after the new frame is set, because contentSize comes from that frame; the image
	/// always ends up 240 by 240.
	/// </summary>
	public void InitShopPopupdata(SPEC_SHOP specShop)
	{
		if (specShop == null)
		{
			return;
		}

		m_specSHop			= specShop;
		m_sprMain.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), specShop.strShopImage);
		m_sprMain.SetScale(240.0f / m_sprMain.contentSize.x, 240.0f / m_sprMain.contentSize.y);
		m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value(specShop.strShopBuyMessage);
	}

	/// <summary>
	/// Reads m_specSHop, so InitShopPopupdata must have supplied a spec before this button is
	/// pressed.
	/// </summary>
	private void onBuyButtonClicked(object sender, System.EventArgs e)
	{

		// Shop IDs 9001 to 9006 are real-money products: each one passes its own product string to
		// the billing manager and closes at once, without waiting for the purchase to finish.
		if (m_specSHop.nShopID == 9001)
		{
			Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_9001");
			Close(10);
			
			return;
		}
		else if (m_specSHop.nShopID == 9002)
		{
			Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_9002");
			Close(10);
			
			return;
		}
		else if (m_specSHop.nShopID == 9003)
		{
			Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_9003");
			Close(10);
			
			return;
		}
		else if (m_specSHop.nShopID == 9004)
		{
			Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_9004");
			Close(10);
			
			return;
		}
		else if (m_specSHop.nShopID == 9005)
		{
			Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_9005");
			Close(10);
			return;
			
		}
		else if (m_specSHop.nShopID == 9006)
		{
			Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_9006");
			Close(10);
			
			return;
		}


		// Every other shop ID is bought from the server, one unit at a time; the popup stays open
		// until the reply arrives.
		HEROShopBuyProductCommand tCommand = new HEROShopBuyProductCommand();
		tCommand.SetInitProductBuyCommand(m_specSHop.nShopID, 1);
		tCommand.Completed += OnBuyProductCompleted;
		tCommand.Send();
	}
	
	void OnBuyProductCompleted(object sender, System.EventArgs e)
	{
		HEROShopBuyProductCommand tCommand = (HEROShopBuyProductCommand)sender;
		Response tResponse = tCommand.response;
		
		// The command's generic response is cast to the purchase response type.
		HEROShopBuyProductResponse tBuyResponse = tResponse as HEROShopBuyProductResponse;
		
		if (tBuyResponse.strSuccess == "true")
		{
			// One goods entry per product in the reply, with type and value taken from the reply.
			STRUCT_GOODS[]	tGoodsArray	= new STRUCT_GOODS[tBuyResponse.tShopProductData.Length];
			for (int i = 0; i < tBuyResponse.tShopProductData.Length ; i++)
			{
				tGoodsArray[i]						= new STRUCT_GOODS();
				tGoodsArray[i].nGoodsType	= tBuyResponse.tShopProductData[i].nBuyGoodsType;
				tGoodsArray[i].nGoodsValue	= tBuyResponse.tShopProductData[i].nBuyGoodsValue;
				// The count comes from the shop spec, so every entry gets the same count.
				tGoodsArray[i].nGoodsCount	= m_specSHop.nShopGoodsValue_2;
			}

			
			// Only the first entry's type picks the result screen; type 1 opens the hero reveal
			// popup with the full product data.
			if (tGoodsArray[0].nGoodsType == 1)
			{
				UIPopupBuyHeroDirection tDirection = UIPopupBuyHeroDirection.Create();
				tDirection.InitPopupBuyHeroDirection(tBuyResponse.tShopProductData);
				// The store is reopened only after the hero reveal closes; this popup closes right
				// away below.
				tDirection.Closed += OnCloseEvent;
				tDirection.Open();

			}
			else
			{


				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(tGoodsArray);
				// Store index is the shop type minus one, so shop type 2 reopens store 1.
				MainApp.instance.GamePlayer.OpenStore(m_specSHop.nShopType - 1);



			}
			// Reached only on success; a failed reply leaves the popup open and does nothing.
			Close(10);
		}
		else
		{
		}
	}

	public void Update()
	{

	}



	private void OnCloseEvent(object sender, System.EventArgs e)
	{
		// Runs when the hero reveal popup closes and uses the same type-minus-one store index as
		// the non-hero path.
		MainApp.instance.GamePlayer.OpenStore(m_specSHop.nShopType-1);
	}

	//==========================================================================================================
	//백 버튼
	
	private void OnBackButton_Clicked(object sender, System.EventArgs e)
	{
		Close(2);
	}
	
	//끝
	private void OnCloseAniFinished(object sender, System.EventArgs e)
	{
		Close(10);
	}
	
	
	//백 버튼
	private void OnCloseButton_Clicked(object sender, System.EventArgs e)
	{
		// Slides the popup left by the full virtual screen width over 0.2 seconds;
		// OnCloseAniFinished then closes it.
		GLMoveBy	move = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x,0) );
		move.Finished += OnCloseAniFinished;
		RunAction(move);
	}
	
	//============================================================================================================
	//서브팝업에서 메인 팝업가 닫히면 클릭 가능하게
	private void OnSubPopup_Closed(object sender, System.EventArgs e)
	{
		// Senders that are not popups are ignored.
		if (sender is GLUIPopup)
		{
			visible	= true;
		}
	}

	//============================================================================================================
	/// <summary>
	/// Creates a blank new instance of the <see cref="UIShopPopup"/> class.
	/// </summary>
	public static UIShopPopup Create()
	{
		return GLUtil.CreateComponent<UIShopPopup>();
	}
}
