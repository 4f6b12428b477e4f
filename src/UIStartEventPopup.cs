/*
 * Builds a full-screen start-event offer popup and runs its purchase flow. OnAwake lays out every
 * widget once, placing most at fixed distances from m_fOffsetX/m_fOffsetY, and restores the
 * view-option checkbox from a ConfigManager slot. A buy click sends a package check. When the
 * check value is zero, it registers a product-receive handler and starts the in-app purchase, and
 * that handler then requests the reward. A successful reward shows a notice, stores 2 in the same
 * config slot and closes the popup. The checkbox writes 1 or 0 to that slot, and Update maps
 * Escape on Android or Backspace on other non-iPhone platforms to the close path.
 */
using System;
using UnityEngine;
using LitJson;


/// <summary>
/// Update's back-key handling requires the parent to be a GLUIColorLayer and does nothing under any
/// other parent.
/// </summary>
public class UIStartEventPopup : GLUIPopup
{
	/// <summary>
	/// Content size in virtual pixels. OnAwake also stretches the BG_pause sprite to exactly this
	/// size.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	

	private GLUIButton m_btnBuyDetail;
	private GLUIButton m_btnViewOption;

	private GLUIButton m_btnClose;
	private GLUISprite m_sprBG;
    private GLUISprite m_sprBG_2;

	private GLUILabel m_labelViewOption;

	private GLUIButton m_btnBuyButton;
	private GLUISprite m_sprProductBuyGoods;
	private GLUISprite m_sprPriceBG;
	private GLUILabel m_labelPrice;
	public SPEC_SHOP specShop;

	/// <summary>
	/// Base offset added to nearly every child position, so changing these two values shifts the
	/// layout. They are set in OnAwake before any child is placed, and changing them later does not
	/// move children that already exist.
	/// </summary>
	public float m_fOffsetX; 
	public float m_fOffsetY; 

	public UIStartEventPopup()
	{
		
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(UIStartEventPopup.kContentWidth, UIStartEventPopup.kContentHeight);
		SetAnchor(0.5f, 0.5f);
		// A center anchor plus half the virtual screen size centers the popup on screen.
		position = GLScreen.virtualSize * 0.5f;

		m_fOffsetX = 110; 
		m_fOffsetY = 70; 

        // Each widget is built only while its field is null, so a repeated OnAwake does not add
        // duplicate children.
        if (m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			// Scaling by target size over frame size stretches the sprite to 1920x1080. For
			// example, a 960x540 frame gets scale 2 on both axes.
			m_sprBG.SetScale(UIStartEventPopup.kContentWidth / m_sprBG.contentSize.x, UIStartEventPopup.kContentHeight / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}

        if (m_sprBG_2 == null)
        {
            m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "sprite_event_image_1");
            // The event image is scaled to 1700x940 and placed at the layout offset, (110, 70) by
            // default.
            m_sprBG_2.SetScale(1700f / m_sprBG_2.contentSize.x, 940f / m_sprBG_2.contentSize.y);
            m_sprBG_2.SetPosition(m_fOffsetX, m_fOffsetY);
            AddChild(m_sprBG_2);
        }

        if (m_labelViewOption == null)
        {
            m_labelViewOption = GLUILabel.Create();
            m_labelViewOption.fontSize = 40;
            m_labelViewOption.SetAnchor(0.0f, 0.5f);
            // A left-middle anchor makes the text start 140 to the right of the offset, beside the
            // checkbox placed at offset+30.
            m_labelViewOption.SetPosition(m_fOffsetX + 140, m_fOffsetY + 76);
            m_labelViewOption.text = Singleton<SpecManager>.Instance.GetText_Value("ui_pop_checkbox");
            m_labelViewOption.color = DGUTIL.ToColor("FFFFFF");
            m_labelViewOption.isOutline = true;
            m_labelViewOption.outlineOffset = 2.0f;
            m_labelViewOption.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelViewOption);
        }


        if (m_btnBuyDetail == null)
        {
            m_btnBuyDetail = GLUIButton.Create();
            // A transparent 200x40 hit area over the offer image. Clicking it opens a big popup
            // with the return-policy title and text.
            m_btnBuyDetail.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
            m_btnBuyDetail.SetContentSize(200, 40);
            m_btnBuyDetail.SetAnchor(0.5f, 0.5f);
            m_btnBuyDetail.SetPosition(m_fOffsetX + 1350, m_fOffsetY + 270);
            m_btnBuyDetail.Clicked += OnBuyDetailButton_Clicked;
            AddChild(m_btnBuyDetail);
        }

        if (m_btnViewOption == null)
        {
            m_btnViewOption = GLUIButton.Create();
            // Regular frames carry the unchecked art and selected frames the checked art, so the
            // button's selected flag is what the checkbox shows.
            m_btnViewOption.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnViewOption.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_press");
            m_btnViewOption.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnViewOption.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_normal");
            m_btnViewOption.SetSelectedSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_press");
            m_btnViewOption.SetPosition(m_fOffsetX + 30, m_fOffsetY + 40); 
            m_btnViewOption.SetScale(80 / m_btnViewOption.contentSize.x, 80 / m_btnViewOption.contentSize.y);
            m_btnViewOption.Clicked += OnViewOptionButton_Clicked;
            AddChild(m_btnViewOption);
        }
            

		if (m_btnClose == null)
		{
			m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetPosition(m_fOffsetX + 1660, m_fOffsetY + 890); 
            m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);
			// The close button shares its handler with the hardware back key, both closing with
			// Close(2).
			m_btnClose.Clicked += OnBackButton_Clicked;
			AddChild(m_btnClose);
		}

		if (m_btnBuyButton == null)
		{
			m_btnBuyButton = GLUIButton.Create();
            m_btnBuyButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnBuyButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnBuyButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnBuyButton.SetPosition(m_fOffsetX + 690, m_fOffsetY + 8); 
            m_btnBuyButton.SetScale(340 / m_btnBuyButton.contentSize.x, 140 / m_btnBuyButton.contentSize.y);
			m_btnBuyButton.Clicked += onBuyButtonClicked;
			AddChild(m_btnBuyButton);
		}

		if (m_sprPriceBG == null)
		{
			
			m_sprPriceBG = GLUISprite.Create();
            m_sprPriceBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
            m_sprPriceBG.SetPosition(m_fOffsetX + 750, m_fOffsetY + 52); 
            m_sprPriceBG.SetScale(240 / m_sprPriceBG.contentSize.x, 60 / m_sprPriceBG.contentSize.y);
			AddChild(m_sprPriceBG);
			
		}
		
		if (m_labelPrice == null)
		{
			m_labelPrice = GLUILabel.Create();
            m_labelPrice.SetPosition(m_fOffsetX + 886, m_fOffsetY + 80); 
			m_labelPrice.SetAnchor(0.5f, 0.5f);
			m_labelPrice.fontSize = 40;
			m_labelPrice.color = DGUTIL.ToColor("ffffff");
			m_labelPrice.isOutline = true;
			m_labelPrice.outlineOffset = 1f;
			m_labelPrice.outlineColor = DGUTIL.ToColor("000000");
			// The price text is the fixed number 10000, and nothing in this class changes it.
			m_labelPrice.text = string.Format("{0}", 10000);
			
			AddChild(m_labelPrice);
		}
		
		if (m_sprProductBuyGoods == null)
		{
			m_sprProductBuyGoods = GLUISprite.Create();
            // The icon name comes from DGDEFINE for goods type 55. The icon sits just left of the
            // price board.
            m_sprProductBuyGoods.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(55));
            m_sprProductBuyGoods.SetScale(64 / m_sprProductBuyGoods.contentSize.x, 64 / m_sprProductBuyGoods.contentSize.y);
            m_sprProductBuyGoods.SetPosition(m_fOffsetX + 720, m_fOffsetY + 50); 
			AddChild(m_sprProductBuyGoods);

		}


		// Only the stored string "1" checks the box. Any other value, including the 2 written
		// after a purchase, leaves it unchecked.
		if( Singleton<ConfigManager>.Instance.GetStartEvent1002() == "1")
		{
			m_btnViewOption.selected = true;
		}
	}

	public void InitStartEventPopup()
	{
	}

	private void onBuyButtonClicked(object sender, EventArgs e)
	{
		HEROEventStartPackageCheckCommand hwc = new HEROEventStartPackageCheckCommand();
		// This package ID is hard-coded and must match the ID passed to InAppBuyItem in the
		// completion handler.
		hwc.strStartPackageID = "calnetra_event_1";
		// Subscribing before Send attaches the handler before the command can finish.
		hwc.Completed += OnStartPackageCheckCommand_Completed;
		hwc.Send();

	}

	private void OnStartPackageCheckCommand_Completed(object sender, EventArgs e)
	{
		// The sender is cast directly, so this handler must only be attached to a
		// HEROEventStartPackageCheckCommand.
		HEROEventStartPackageCheckCommand hwc = (HEROEventStartPackageCheckCommand)sender;
		Response resp = hwc.response;
		HEROEventStartPackageCheckResponse response = resp as HEROEventStartPackageCheckResponse;
		
		// Only the exact string "true" proceeds. Any other value returns silently and leaves the
		// popup open.
		if(response.strSuccess == "true")
		{
			// A check value of 0 starts the purchase. Any other value shows the
			// ui_setting_cupon_des_5 notice, stores 2 and closes without buying.
			if(response.nCheckValue == 0)
			{
				// The handler is registered before InAppBuyItem, so it is in place whenever the
				// billing manager reports the product.
				Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEventProductBuy);

				Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_event_1");
			}
			else
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
				Singleton<ConfigManager>.Instance.SetStartEvent1002(2);
				Close(10);
			}
		}
	}
	
	private void OnStartEventProductBuy(object sender, EventArgs e)
	{
		// Requests the reward once the store reports the product. It then unregisters itself, so a
		// later product event does not send a second reward request.
		HEROEventStartPackageRewardCommand hwc = new HEROEventStartPackageRewardCommand();
		hwc.Completed += OnCouponRewardCommand_Completed;
		hwc.Send();
		
		Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEventProductBuy);
	}

	private void OnCouponRewardCommand_Completed(object sender, EventArgs e)
	{
		HEROEventStartPackageRewardCommand hwc = (HEROEventStartPackageRewardCommand)sender;
		Response resp = hwc.response;
		HEROEventStartPackageRewardResponse response = resp as HEROEventStartPackageRewardResponse;
		
		// On success the reward goods are shown, 2 is stored like in the already-checked branch,
		// and the popup closes with Close(10).
		if(response.strSuccess == "true")
		{
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(response.arrayRewardGoods);
			Singleton<ConfigManager>.Instance.SetStartEvent1002(2);
			Close(10);
		
		}
		else
		{
			// Codes -13901, -13902 and -13903 all show the same text key, while any other code is
			// shown as its raw number, so -500 appears as "-500". On failure the popup stays open
			// and the config slot is unchanged.
			if(response.nErrorCode == -13901)
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
			}
			else if(response.nErrorCode == -13902)
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
			}
			else if(response.nErrorCode == -13903)
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
			}
			else
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(response.nErrorCode.ToString());
			}
		}
	}

	/// <summary>
	/// Flips the checkbox and saves 1 when it becomes checked or 0 when it becomes unchecked, which
	/// OnAwake reads back. Clicks from a sender that is not a GLUIButton are ignored.
	/// </summary>
	private void OnViewOptionButton_Clicked(object sender, EventArgs e)
	{
		if(sender is GLUIButton)
		{
			GLUIButton btn = sender as GLUIButton;
			
			if(btn.selected == false)
			{
				btn.selected = true;
                Singleton<ConfigManager>.Instance.SetStartEvent1002(1);
			}
			else
			{
				btn.selected = false;
                Singleton<ConfigManager>.Instance.SetStartEvent1002(0);
			}
		}
	}

    private void OnBuyDetailButton_Clicked(object sender, EventArgs e)
    {
        UIPopupBig _popup = UIPopupBig.Create();
        _popup.InitBigPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_title"),Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_des_1"), null);
        _popup.Open();

    }

	/// <summary>
	/// Polled every frame. Android listens for Escape and other platforms except iPhone listen for
	/// Backspace, so on iPhone no key closes the popup here.
	/// </summary>
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = parent as GLUIColorLayer;
					// Scans the visible children of the parent layer and returns without closing
					// if any of them has a smaller z than this popup. The popup is itself in the
					// list but never blocks, because its z is never greater than its own.
					for (int i = 0; i < layer.childrenCount; i++)
					{
						if (layer.ChildAt(i).visible == false)
						{
							continue;
						}
						
						if (transform.position.z > layer.ChildAt(i).transform.position.z)
						{
							return;
						}
					}
					
					// Reuses the close button's handler with null arguments, which it ignores.
					OnBackButton_Clicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
					
				}

			}
		}
		else if (Application.platform != RuntimePlatform.IPhonePlayer) 
		{
			// Same visibility and z scan as the Android branch, triggered by Backspace.
			if (Input.GetKeyUp(KeyCode.Backspace))
			{
				if (parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = parent as GLUIColorLayer;
					for (int i = 0; i < layer.childrenCount; i++)
					{
						if (layer.ChildAt(i).visible == false)
						{
							continue;
						}
						
						if (transform.position.z > layer.ChildAt(i).transform.position.z)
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

	private void OnBackButton_Clicked(object sender, EventArgs e)
	{
		// The back path closes with Close(2), unlike the Close(10) used after purchase results and
		// after the slide animation.
		Close(2);
	}

	private void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}

	private void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		// Slides the popup left by the full virtual screen width over 0.2 seconds. Close(10) runs
		// when the move finishes.
		GLMoveBy mb = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0f));
		mb.Finished += OnCloseAniFinished;
		RunAction(mb);
	}

	private void OnSubPopup_Closed(object sender, EventArgs e)
	{
		// Makes this popup visible again when the closing sender is a popup.
		if (sender is GLUIPopup)
		{
			visible = true;
		}
	}
	
	
	public static UIStartEventPopup Create()
	{
		// Creates the popup through GLUtil.CreateComponent. The widgets are built in OnAwake, not
		// in the constructor.
		return GLUtil.CreateComponent<UIStartEventPopup>();
	}
}
