/*
 * Hero management screen. OnAwake lays out a filter bar, a hero inventory scroll layer, four
 * feature buttons (formation, item storage, batch decompose, compose) with their labels, a
 * capacity panel with an add-space button, the goods bar, the title and the back button.
 * InitHeroMain fills the scroll layer from the player's card list, writes the owned/capacity
 * label, and may start a tutorial. The button handlers open sub-popups, each created, initialized
 * and then opened. Buying more hero space runs through a chain of quick-store popups whose confirm
 * callbacks lead either to the store or to a HEROInventoryBuyCommand, whose completion refreshes
 * the count label.
 */
using UnityEngine;

#region UIHeroMain
public class UIHeroMain : GLUIPopup
{
	#region member
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	private UILayerGoodsBar m_layerGoodsBar;

	private GLUILabel 		m_labelTitle;

	// 버튼
	private GLUIButton m_btnBack;
	/// <summary>
	/// The filter bar's data is read back on every filter click and applied to m_scrollInventory.
	/// </summary>
	private UILayerHeroFilter m_layerFilter;
	private UIScrollLayerHeroInventory	m_scrollInventory;
	private GLUIButton m_btnFormationSetting;
	private GLUILabel m_labelFormationSetting;
	private GLUIButton m_btnStorage;
	private GLUILabel m_labelStorage;
	private GLUIButton m_btnBatchDecompose;
	private GLUILabel m_labelBatchDecompose;
	private GLUIButton m_btnCompose;
	private GLUILabel m_labelCompose;

	/// <summary>
	/// Capacity panel: a caption, a backing sprite, the add-space button and the owned/capacity
	/// count label.
	/// </summary>
	private GLUILabel m_labelInventory;
	private GLUIButton m_btnInventory;
	private GLUISprite m_sprInventory;
	private GLUILabel m_labelInventoryCount;
	#endregion

	#region method
	protected override void OnAwake()
	{
		base.OnAwake();

		// Centered on the screen the same way as UIHeroItem.
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;
		name = "hero_main";

		GLUISprite BackGround = GLUISprite.Create();
		BackGround.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
		BackGround.SetScale((float)kContentWidth / BackGround.contentSize.x, (float)kContentHeight / BackGround.contentSize.y);
		AddChild(BackGround);

		if(m_layerFilter == null)
		{
			m_layerFilter = UILayerHeroFilter.Create();
			// Places the filter bar at y 776, just above the board, which spans y 30 to 770; every
			// filter button click is routed to OnFilterButton_Clicked.
			m_layerFilter.SetPosition(30, 776);
			m_layerFilter.SetFilterEvent(this.OnFilterButton_Clicked);
			AddChild(m_layerFilter);
		}


		GLUISprite sprBoard = GLUISprite.Create();
		sprBoard.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
		sprBoard.SetPosition(30, 30);
		// The board is shorter than UIHeroItem's 920-high board, which leaves room for the filter
		// bar and button row above it.
		sprBoard.SetScale(1860 / sprBoard.contentSize.x, 740 / sprBoard.contentSize.y);
		AddChild(sprBoard);

		if(m_scrollInventory == null)
		{
			m_scrollInventory = UIScrollLayerHeroInventory.Create();
			m_scrollInventory.SetPosition(50, 55);
			AddChild(m_scrollInventory);
		}

		// The four feature buttons sit 190 units apart along y 780 (830, 1020, 1210, 1400), and
		// each label sits 70 units right of and 20 units above its button's position.
		if(m_btnFormationSetting == null)
		{
			m_btnFormationSetting = GLUIButton.Create();
			m_btnFormationSetting.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_tim_normal");
			m_btnFormationSetting.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_tim_press");
			m_btnFormationSetting.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_tim_press");
			m_btnFormationSetting.SetPosition(830, 780);
			m_btnFormationSetting.Clicked += this.OnFormationClicked;
			AddChild(m_btnFormationSetting);
		}

		if(m_labelFormationSetting == null)
		{
			m_labelFormationSetting = GLUILabel.Create();
			m_labelFormationSetting.SetAnchor(0.5f, 0.5f);
			m_labelFormationSetting.SetPosition(900, 800);
			m_labelFormationSetting.fontSize = 40;
			m_labelFormationSetting.color = DGUTIL.ToColor("FFFFFF");
			m_labelFormationSetting.isOutline = true;
			m_labelFormationSetting.outlineOffset = 2;
			m_labelFormationSetting.outlineColor = DGUTIL.ToColor("000000");
			m_labelFormationSetting.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_formation");
			AddChild(m_labelFormationSetting);
		}

		if(m_btnStorage == null)
		{
			m_btnStorage = GLUIButton.Create();
			m_btnStorage.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_storage_normal");
			m_btnStorage.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_storage_press");
			m_btnStorage.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_storage_press");
			m_btnStorage.SetPosition(1020, 780);
			m_btnStorage.Clicked += this.OnItemStorageButton_Clicked;
			AddChild(m_btnStorage);
		}

		if(m_labelStorage == null)
		{
			m_labelStorage = GLUILabel.Create();
			m_labelStorage.SetAnchor(0.5f, 0.5f);
			m_labelStorage.SetPosition(1090, 800);
			m_labelStorage.fontSize = 40;
			m_labelStorage.color = DGUTIL.ToColor("FFFFFF");
			m_labelStorage.isOutline = true;
			m_labelStorage.outlineOffset = 2;
			m_labelStorage.outlineColor = DGUTIL.ToColor("000000");
			m_labelStorage.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_inventory");
			AddChild(m_labelStorage);
		}

		if(m_btnBatchDecompose == null)
		{
			m_btnBatchDecompose = GLUIButton.Create();
			m_btnBatchDecompose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_disassemble_normal");
			m_btnBatchDecompose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_disassemble_press");
			m_btnBatchDecompose.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_disassemble_press");
			m_btnBatchDecompose.SetPosition(1210, 780);
			m_btnBatchDecompose.Clicked += this.OnBatchDecomposeButton_Clicked;
			AddChild(m_btnBatchDecompose);
		}

		if(m_labelBatchDecompose == null)
		{
			m_labelBatchDecompose = GLUILabel.Create();
			m_labelBatchDecompose.SetAnchor(0.5f, 0.5f);
			m_labelBatchDecompose.SetPosition(1280, 800);
			m_labelBatchDecompose.fontSize = 40;
			m_labelBatchDecompose.color = DGUTIL.ToColor("FFFFFF");
			m_labelBatchDecompose.isOutline = true;
			m_labelBatchDecompose.outlineOffset = 2;
			m_labelBatchDecompose.outlineColor = DGUTIL.ToColor("000000");
			m_labelBatchDecompose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose");
			AddChild(m_labelBatchDecompose);
		}

		// 조합
		if(m_btnCompose == null)
		{
			m_btnCompose = GLUIButton.Create();
			m_btnCompose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_mix_normal");
			m_btnCompose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_mix_press");
			m_btnCompose.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_character_mix_press");
			m_btnCompose.SetPosition(1400, 780);
			m_btnCompose.Clicked += this.OnComposeButton_Clicked;
			AddChild(m_btnCompose);
		}

		if(m_labelCompose == null)
		{
			m_labelCompose = GLUILabel.Create();
			m_labelCompose.SetAnchor(0.5f, 0.5f);
			m_labelCompose.SetPosition(1470, 800);
			m_labelCompose.fontSize = 40;
			m_labelCompose.color = DGUTIL.ToColor("FFFFFF");
			m_labelCompose.isOutline = true;
			m_labelCompose.outlineOffset = 2;
			m_labelCompose.outlineColor = DGUTIL.ToColor("000000");
			m_labelCompose.text = Singleton<SpecManager>.Instance.GetText_Value("영웅조합");
			AddChild(m_labelCompose);
		}

		if (m_labelInventory == null)
		{
			m_labelInventory = GLUILabel.Create();
			m_labelInventory.SetAnchor(0.5f, 0.5f);
			m_labelInventory.SetPosition(1700, 860);
			m_labelInventory.fontSize = 30;
			m_labelInventory.color = DGUTIL.ToColor("A3C5F0");
			m_labelInventory.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_hero_number");
			AddChild(m_labelInventory);
		}

		if (m_sprInventory == null)
		{
			m_sprInventory = GLUISprite.Create();
			m_sprInventory.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
			m_sprInventory.SetPosition(1590, 785);
			// Stretches the capacity panel to 240 by 60 at (1590,785); the count label at
			// (1700,815) and the add button at (1780,780) sit over it.
			m_sprInventory.SetScale(240 / m_sprInventory.contentSize.x, 60 / m_sprInventory.contentSize.y);
			AddChild(m_sprInventory);
		}

		if(m_btnInventory == null)
		{
			m_btnInventory = GLUIButton.Create();
			m_btnInventory.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_add_normal");
			m_btnInventory.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_add_press");
			m_btnInventory.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_add_press");
			m_btnInventory.SetPosition(1780, 780);
			m_btnInventory.Clicked += this.OnAddInventory;
			AddChild(m_btnInventory);
		}

		if (m_labelInventoryCount == null)
		{
			m_labelInventoryCount = GLUILabel.Create();
			m_labelInventoryCount.SetAnchor(0.5f, 0.5f);
			m_labelInventoryCount.SetPosition(1700, 815);
			m_labelInventoryCount.fontSize = 35;
			m_labelInventoryCount.color = DGUTIL.ToColor("FFFFFF");
			m_labelInventoryCount.isOutline = true;
			m_labelInventoryCount.outlineOffset = 2;
			m_labelInventoryCount.outlineColor = DGUTIL.ToColor("000000");
			// InitHeroMain overwrites this text with the owned/capacity count.
			m_labelInventoryCount.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose");
			AddChild(m_labelInventoryCount);
		}

		if (m_layerGoodsBar == null)
		{
			m_layerGoodsBar = UILayerGoodsBar.Create();
			m_layerGoodsBar.SetPosition(0, 1080);
			m_layerGoodsBar.SetAnchor(0, 1);
			AddChild(m_layerGoodsBar);
			m_layerGoodsBar.SetUnvisible(51);
		}

		if (m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0, 0.5f);
			m_labelTitle.SetPosition(80, 1034);
			m_labelTitle.fontSize = 60;
			m_labelTitle.color = DGUTIL.ToColor("FFEE93");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_hero");
			AddChild(m_labelTitle);
		}


		if (m_btnBack == null)
		{
			// Back button setup matches UIHeroItem, but its click opens the lobby instead of
			// closing the popup.
			m_btnBack = GLUIButton.Create();
			m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
			m_btnBack.SetAnchor(0.5f, 0.5f);
			m_btnBack.SetPosition(1823, 1033);
			m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
			m_btnBack.Clicked += this.OnBackButtonClicked;
			m_btnBack.SetSound("btn_common_2");
			AddChild(m_btnBack);
		}
	}

	/// <summary>
	/// Fills the scroll layer from the player's card list and sets the count label; call it after
	/// Create. Tutorial 52 opens when tutorial step 2 reports 0 (not cleared).
	/// </summary>
	public void InitHeroMain()
	{
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(2) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(52);
		}

		for(int i=0; i<MainApp.instance.GamePlayer.listCardData.Count; ++i)
		{
			// Each thumbnail gets OnHeroThumbnailButton_Clicked as its click handler.
			m_scrollInventory.AddHero_Inventory(MainApp.instance.GamePlayer.listCardData.Values[i], this.OnHeroThumbnailButton_Clicked);
		}

		// Writes owned/capacity; for example, 27 heroes with 30 slots gives "27/30".
		m_labelInventoryCount.text = string.Format("{0}/{1}", MainApp.instance.GamePlayer.GetHeroCardCount(), MainApp.instance.GamePlayer.GetUserHeroInventoryCount());
		// The layer is initialized only after every card has been added.
		m_scrollInventory.InitLayer_HeroInventory();
		m_layerGoodsBar.InitGoodsBar();
	}

	/// <summary>
	/// Refreshes only the goods bar and leaves the hero list untouched.
	/// </summary>
	public void InitHeroMain_GoodsBar()
	{
		m_layerGoodsBar.InitGoodsBar();
	}

	/// <summary>
	/// Handles the back key the same way as UIHeroItem.Update, but the back action here opens the
	/// lobby.
	/// </summary>
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape) && this.parent is GLUIColorLayer)
			{
				GLUIColorLayer colorLayer = (parent as GLUIColorLayer);
				for (int i = 0; i < colorLayer.childrenCount; i++)
				{
					// A visible sibling with a smaller z blocks the back key; the popup's own
					// entry never does, because z > z is false.
					if(colorLayer.ChildAt(i).visible == false) continue;

					if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
					{
						return;
					}
				}

				OnBackButtonClicked(null, null);
				AudioManager.instance.PlaySfx("btn_common_2");
			}
		}
		else if (Application.platform != RuntimePlatform.IPhonePlayer && Input.GetKeyUp(KeyCode.Backspace) && this.parent is GLUIColorLayer)
		{
			GLUIColorLayer colorLayer = (parent as GLUIColorLayer);
			for (int i = 0; i < colorLayer.childrenCount; i++)
			{
				if(colorLayer.ChildAt(i).visible == false) continue;

				if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
				{
					return;
				}
			}

			OnBackButtonClicked(null, null);
			AudioManager.instance.PlaySfx("btn_common_2");
		}
	}

	/// <summary>
	/// Opens a detail popup only when the sender is a button whose direct parent is a
	/// UIlayerHeroThumbnail, and passes that parent's m_tCardData to the detail.
	/// </summary>
	private void OnHeroThumbnailButton_Clicked(System.Object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			GLUIButton pBtn = sender as GLUIButton;
			if(pBtn.parent is UIlayerHeroThumbnail)
			{
				UIHeroDetail pDetail = UIHeroDetail.Create();
				pDetail.InitHeroDetail((pBtn.parent as UIlayerHeroThumbnail).m_tCardData);
				pDetail.Open();

				// 튜토리얼 이벤트
				if(MainApp.instance.GamePlayer.GetStepTutorialClear(15) == 0)
				{
					MainApp.instance.GamePlayer.OpenTutorial(65);
				}
			}
		}
	}

	/// <summary>
	/// Toggles the clicked button's selected state and the matching flag in the filter data, keyed
	/// by the button's userTag and userData. userData must hold a boxed int, or the cast throws.
	/// </summary>
	private void OnFilterButton_Clicked(System.Object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			GLUIButton pBtn = sender as GLUIButton;
			if(pBtn.selected == false)
			{
				pBtn.selected = true;
				m_layerFilter.GetFilterData().SetFilter(pBtn.userTag, (int)pBtn.userData, true);
			}
			else
			{
				pBtn.selected = false;
				m_layerFilter.GetFilterData().SetFilter(pBtn.userTag, (int)pBtn.userData, false);
			}
			// Reapplies the filter after every toggle, so the list follows the current set of
			// flags.
			m_scrollInventory.ApplyFilter(m_layerFilter.GetFilterData());
		}
	}

	private void OnFormationClicked(System.Object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenFormation(1, 1, -1, null);
	}

	private void OnItemStorageButton_Clicked(System.Object sender, System.EventArgs e)
	{
		// Create, then InitHeroItem to fill the list, then Open; the other sub-popups here follow
		// the same order.
		UIHeroItem pHeroItem = UIHeroItem.Create();
		pHeroItem.InitHeroItem();
		pHeroItem.Open();

		// Tutorial 68 opens on top of the storage popup while step 18 reports 0.
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(18) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(68);
		}
	}

	private void OnBatchDecomposeButton_Clicked(System.Object sender, System.EventArgs e)
	{
		UIHeroBatchDecompose pBatchDecompose = UIHeroBatchDecompose.Create();
		pBatchDecompose.InitBatchDecompose();
		pBatchDecompose.Open();

		// Tutorial 69 opens on top of the decompose popup while step 19 reports 0.
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(19) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(69);
		}
	}

	private void OnComposeButton_Clicked(System.Object sender, System.EventArgs e)
	{
		UIHeroMix pMix = UIHeroMix.Create();
		pMix.InitCompose();
		pMix.Open();
	}

	private void OnBackButtonClicked(System.Object sender, System.EventArgs e)
	{
		// Back goes to the lobby instead of closing this popup.
		MainApp.instance.GamePlayer.OpenLobby();
	}

	private void OnCloseAniFinished(System.Object sender, System.EventArgs e)
	{
		Close(10);
	}

	/// <summary>
	/// Chooses which purchase popup to show for more hero slots. Slots come in blocks of 3: nStep
	/// selects the simple-shop price row for the next block, and the cap is 30 base slots plus 3
	/// for each block the VIP spec allows.
	/// </summary>
	private void OnAddInventory(System.Object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			// For example, 33 current slots gives 33/3 + 1 = 12 as the price row.
			int nStep = MainApp.instance.GamePlayer.GetUserHeroInventory()/3 + 1;
			int nBuyPrice = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop(nStep).nAddBoxPrice;

			// For example, nBuyAddBox 5 gives 5*3 + 30 = 45 slots at most.
			int maxAddHeroList = MainApp.instance.GamePlayer.GetSpecVip().nBuyAddBox * 3 + 30;

			// At or over the cap, no purchase is offered and the confirm button goes to OnGoStore;
			// only the message text depends on whether the VIP grade is 0.
			if(maxAddHeroList <= MainApp.instance.GamePlayer.GetUserHeroInventory())
			{
				if(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade == 0)
				{
					UIQuickStorePopup pQuickPopup = UIQuickStorePopup.Create();
					pQuickPopup.InitTwoButtonQuickStorePopup(
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_title"),
						Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
						Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
						0,
						0,
						string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_inventoty_vip0")),
						null,
						this.OnGoStore);
					pQuickPopup.Open();
				}
				else
				{
					UIQuickStorePopup pQuickPopup = UIQuickStorePopup.Create();
					pQuickPopup.InitTwoButtonQuickStorePopup(
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_title"),
						Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
						Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
						0,
						0,
						string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_inventoty")),
						null,
						this.OnGoStore);
					pQuickPopup.Open();
				}


			}
			else if (nBuyPrice > MainApp.instance.GamePlayer.GetUserRuby())
			{
				UIQuickStorePopup pQuickPopup = UIQuickStorePopup.Create();
				pQuickPopup.InitTwoButtonQuickStorePopup(
					Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_title"),
					Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
					Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
					54,
					nBuyPrice,
					string.Format("{0}{1}\n{2}{3}\n{4}({5}/{6})\n",
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_pay"),
						nBuyPrice,
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_value"),
						3,
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_number"),
						MainApp.instance.GamePlayer.GetUserHeroInventory(),
						maxAddHeroList),
					null,
					this.OnNeedRubyPopup);
				pQuickPopup.Open();
			}
			else
			{
				UIQuickStorePopup pQuickPopup = UIQuickStorePopup.Create();
				pQuickPopup.InitTwoButtonQuickStorePopup(
					Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_title"),
					Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
					Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
					54,
					nBuyPrice,
					string.Format("{0}{1}\n{2}{3}\n{4}({5}/{6})\n",
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_pay"),
						nBuyPrice,
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_value"),
						3,
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_inventoty_number"),
						MainApp.instance.GamePlayer.GetUserHeroInventory(),
						maxAddHeroList),
					null,
					this.OnBuyInventoryCommand);
				pQuickPopup.Open();
			}
		}
	}

	/// <summary>
	/// Closes the purchase popup (the confirm button's parent) and replaces it with a need-ruby
	/// notice whose confirm button opens the store.
	/// </summary>
	private void OnNeedRubyPopup(System.Object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(1);
			UIQuickStorePopup pQuickPopup = UIQuickStorePopup.Create();
			pQuickPopup.InitTwoButtonQuickStorePopup(
				Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby_title"),
				Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
				Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
				0,
				0,
				string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby")),
				null,
				this.OnGoStore);
			pQuickPopup.Open();
		}
	}

	/// <summary>
	/// Closes the calling popup when the sender is a button, then opens the store with argument 2
	/// in every case.
	/// </summary>
	private void OnGoStore(System.Object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(1);
		}

		MainApp.instance.GamePlayer.OpenStore(2);
	}

	/// <summary>
	/// Casts the sender without a type check, so the sender must be a button inside a GLUIPopup.
	/// Closes the confirm popup, sends the purchase, and calls InitHeroMain as soon as Send
	/// returns; OnHeroInventoryBuyCommandCompleted writes the count label again.
	/// </summary>
	private void OnBuyInventoryCommand(System.Object sender, System.EventArgs e)
	{
		((sender as GLUIButton).parent as GLUIPopup).Close(1);

		HEROInventoryBuyCommand command = new HEROInventoryBuyCommand();
		command.Completed += this.OnHeroInventoryBuyCommandCompleted;
		command.Send();

		InitHeroMain();
	}

	/// <summary>
	/// Reads the command's response as HEROInventoryBuyResponse. Only the exact string "true" in
	/// strSuccess updates the count label and shows the confirmation notice; any other value leaves
	/// the screen unchanged.
	/// </summary>
	public void OnHeroInventoryBuyCommandCompleted(System.Object sender, System.EventArgs e)
	{
		HEROInventoryBuyCommand command = (HEROInventoryBuyCommand)sender;

		Response ret = command.response;
		HEROInventoryBuyResponse dataRet = ret as HEROInventoryBuyResponse;

		if(dataRet.strSuccess == "true")
		{
			m_labelInventoryCount.text = string.Format("{0}/{1}", MainApp.instance.GamePlayer.GetHeroCardCount(), MainApp.instance.GamePlayer.GetUserHeroInventoryCount());
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
		}
	}

	private void OnCloseButton_Clicked(System.Object sender, System.EventArgs e)
	{
		// Slides the screen left by one full virtual screen width over 0.2 seconds and closes it
		// in OnCloseAniFinished.
		GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		action.Finished += this.OnCloseAniFinished;
		RunAction(action);
	}

	private void OnSubPopup_Closed(System.Object sender, System.EventArgs e)
	{
		// Shows this screen again when the sender of the close event is a popup.
		if (sender is GLUIPopup)
		{
			visible = true;
		}
	}

	#endregion

	#region static method
	// 생성
	public static UIHeroMain Create()
		{
			return GLUtil.CreateComponent<UIHeroMain>();
		}
	#endregion
}
#endregion
