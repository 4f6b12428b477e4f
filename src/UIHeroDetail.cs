/*
 * Builds and runs a full-screen hero detail popup. OnAwake lays out a background, the hero info
 * layer, enhance and decompose buttons, two tab buttons over two boards that share one spot, a
 * goods bar, a title, a back button and a hidden badge. InitHeroDetail must then be called with a
 * card to fill every layer and to enable or disable buttons from that card's state. The enhance
 * and decompose buttons open child popups whose Closed events come back here: enhance reloads the
 * card from the player and reruns InitHeroDetail, while decompose closes this popup and reopens
 * the hero screen. The back button, Escape on Android and Backspace on other non-iPhone platforms
 * all leave through OnBackButtonClicked.
 */
using UnityEngine;

public class UIHeroDetail : GLUIPopup
{
	/// <summary>
	/// Design size in virtual pixels. Every position and scale below assumes this 1920 by 1080
	/// space, with the popup anchored at its centre and placed at the centre of the virtual screen.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	private UILayerGoodsBar m_layerGoodsBar;

	private GLUILabel m_labelTitle;		//영웅 정보 텍스트
	private GLUIButton m_btnBack;		//취소 버튼	
	/// <summary>
	/// Public, unlike the other parts, and created in OnAwake only when still null, so an instance
	/// assigned beforehand is kept.
	/// </summary>
	public UILayerHeroInfo m_LayerHeroInfo;

	private GLUIButton m_btnEnhance;	//강화 버튼	
	private GLUIButton m_btnDecompose;	//분해 버튼	

	private GLUIButton m_btnEquipItem;	//아이템 버튼	
	private GLUIButton m_btnCompose;	//합성 버튼	

	private UILayerEquipItemBoard m_layerEquipItemBoard;
	private UILayerComposeDataBoard m_layerComposeDataBoard;

	/// <summary>
	/// Card shown by the popup. It starts as an empty card and is replaced by InitHeroDetail, and
	/// every button handler reads it, so the handlers expect InitHeroDetail to have run first.
	/// </summary>
	private STRUCT_CARDDATA m_tCardData;

	private GLUISprite m_sprNewIcon;

	public UIHeroDetail() { }

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(UIHeroDetail.kContentWidth, UIHeroDetail.kContentHeight);
		SetAnchor(0.5f, 0.5f);
		this.position = GLScreen.virtualSize * 0.5f;

		m_tCardData = new STRUCT_CARDDATA();

		GLUISprite back = GLUISprite.Create();
		back.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
		// Scales by dividing the target size by the sprite's own size, so the background covers
		// the full 1920 by 1080 whatever the source image dimensions; the same pattern sizes every
		// sprite and button below.
		back.SetScale(UIHeroDetail.kContentWidth / back.contentSize.x, UIHeroDetail.kContentHeight / back.contentSize.y);
		AddChild(back);

		/// BGBoard
		GLUISprite boardBG = GLUISprite.Create();
		boardBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_detail");
		// The board is sized to 1868 by 920 and placed at (26, 30), leaving 26 pixels on each side
		// and 130 pixels above it for the title and goods bar.
		boardBG.SetScale((UIHeroDetail.kContentWidth-52) / boardBG.contentSize.x, (UIHeroDetail.kContentHeight-160) / boardBG.contentSize.y);
		boardBG.SetPosition(26, 30);
		AddChild(boardBG);

		if (m_LayerHeroInfo == null)
		{
			m_LayerHeroInfo = UILayerHeroInfo.Create();
			m_LayerHeroInfo.SetPosition(48, 70);
			AddChild(m_LayerHeroInfo);
		}		

		// Both popup buttons share the same three sprite states; each ends up 160 by 80 at x 1690,
		// with enhance at y 180 stacked over decompose at y 60.
		if (m_btnEnhance == null)
		{
			m_btnEnhance = GLUIButton.Create();
			m_btnEnhance.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_popup_normal");
			m_btnEnhance.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_popup_press");
			m_btnEnhance.SetRegularSpriteFrame(GLUIButton.kState_Dim, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_popup_disable");
			m_btnEnhance.SetAnchor(0, 0);
			m_btnEnhance.SetPosition(1690, 180);
			m_btnEnhance.SetScale(160 / m_btnEnhance.contentSize.x, 80 / m_btnEnhance.contentSize.y);
			m_btnEnhance.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_enhance");
			m_btnEnhance.fontSize = 40;

			m_btnEnhance.Clicked += OnEnhanceButton_Clicked;

			AddChild(m_btnEnhance);		
		}

		if( m_btnDecompose == null )
		{
			m_btnDecompose = GLUIButton.Create();
			m_btnDecompose.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_popup_normal");
			m_btnDecompose.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_popup_press");
			m_btnDecompose.SetRegularSpriteFrame(GLUIButton.kState_Dim, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_popup_disable");
			m_btnDecompose.SetAnchor(0, 0);
			m_btnDecompose.SetPosition(1690, 60);
			m_btnDecompose.SetScale(160 / m_btnDecompose.contentSize.x, 80 / m_btnDecompose.contentSize.y);
			m_btnDecompose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_decompose");
			m_btnDecompose.fontSize = 40;

			m_btnDecompose.Clicked += OnDecomposeButton_Clicked;

			AddChild( m_btnDecompose );
		}

		// The tab buttons have a selected sprite, so the active tab shows the active frame; each
		// is 230 by 200 at x 1650, with items at y 740 above compose at y 540.
		if (m_btnEquipItem == null)
		{
			m_btnEquipItem = GLUIButton.Create();
			m_btnEquipItem.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_sub_disable");
			m_btnEquipItem.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_sub_active");
			m_btnEquipItem.SetSelectedSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_sub_active");
			m_btnEquipItem.SetAnchor(0, 0);
			m_btnEquipItem.SetPosition(1650, 740);
			m_btnEquipItem.SetScale(230 / m_btnEquipItem.contentSize.x, 200 / m_btnEquipItem.contentSize.y);
			m_btnEquipItem.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_item");
			m_btnEquipItem.fontSize = 60;
			
			m_btnEquipItem.Clicked += OnEquipItemButton_Clicked;

			m_btnEquipItem.selected = true;

			AddChild(m_btnEquipItem);
		}

		if (m_btnCompose == null)
		{
			m_btnCompose = GLUIButton.Create();
			m_btnCompose.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_sub_disable");
			m_btnCompose.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_sub_active");
			m_btnCompose.SetSelectedSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_sub_active");
			m_btnCompose.SetAnchor(0, 0);
			m_btnCompose.SetPosition(1650, 540);
			m_btnCompose.SetScale(230 / m_btnCompose.contentSize.x, 200 / m_btnCompose.contentSize.y);
			m_btnCompose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_compose");
			m_btnCompose.fontSize = 60;

			m_btnCompose.Clicked += OnComposeButton_Clicked;

			AddChild(m_btnCompose);
		}

		// Both boards sit at (670, 78) on top of each other, so only one should be visible at a
		// time; the tab handlers switch them together with the tab selection.
		if (m_layerEquipItemBoard == null)
		{
			m_layerEquipItemBoard = UILayerEquipItemBoard.Create();
			m_layerEquipItemBoard.SetPosition(670, 78);
			AddChild(m_layerEquipItemBoard);
		}

		if (m_layerComposeDataBoard == null)
		{
			m_layerComposeDataBoard = UILayerComposeDataBoard.Create();
			m_layerComposeDataBoard.SetPosition(670, 78);
			AddChild(m_layerComposeDataBoard);
		}

		// Opens on the item tab, the same state that OnEquipItemButton_Clicked sets.
		m_btnEquipItem.selected = true;
		m_layerEquipItemBoard.visible = true;
		m_btnCompose.selected = false;
		m_layerComposeDataBoard.visible = false;

		if (m_layerGoodsBar == null)
		{
			m_layerGoodsBar = UILayerGoodsBar.Create();
			// With anchor (0, 1), the bar's top-left corner sits at the top-left of the 1080-high
			// content.
			m_layerGoodsBar.SetPosition(0f, 1080f);
			m_layerGoodsBar.SetAnchor(0f, 1f);
			AddChild(m_layerGoodsBar);
			
			m_layerGoodsBar.SetUnvisible(51);
		}

		if (m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0, 0.5f);
			// Anchor (0, 0.5) centres the title vertically at y 1034, which is 44 below 1078.
			m_labelTitle.SetPosition(80, 1078 - 44);
			m_labelTitle.fontSize = 60;
			m_labelTitle.color = DGUTIL.ToColor("FFEE93");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information");
			AddChild(m_labelTitle);
		}

		if(m_btnBack == null )
		{
			m_btnBack = GLUIButton.Create();

			m_btnBack.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");

			m_btnBack.SetAnchor(0.5f,0.5f);
			m_btnBack.SetPosition(1823,1033);
			m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
			m_btnBack.Clicked += OnBackButtonClicked;

            m_btnBack.SetSound("btn_common_2");

			AddChild(m_btnBack);
		}

		// Badge over the compose tab, scaled to 24 by 24; with compose at x 1650 it lands at x
		// 1830. It starts hidden, and InitHeroDetail shows it when the compose board reports a
		// count above zero.
		if( m_sprNewIcon == null )
		{
			m_sprNewIcon = GLUISprite.Create();
			m_sprNewIcon.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news" );
			m_sprNewIcon.SetScale( 24 / m_sprNewIcon.contentSize.x, 24 / m_sprNewIcon.contentSize.y);
			m_sprNewIcon.SetPosition( m_btnCompose.position.x + 180 , m_btnCompose.position.y + m_btnCompose.contentSize.y - 70);
			m_sprNewIcon.visible = false;
			AddChild(m_sprNewIcon);
		}
	}

	/// <summary>
	/// Fills the popup for one card; call it after OnAwake, since it uses the layers built there.
	/// Besides passing the card to the info layer and both boards, it sets the decompose button
	/// from formation membership and the enhance button from grade, refreshes the goods bar and
	/// toggles the compose badge. It runs again each time the enhance popup closes with a state
	/// other than 2.
	/// </summary>
	public void InitHeroDetail(STRUCT_CARDDATA tCardData)
	{
		m_tCardData = tCardData;

		m_LayerHeroInfo.visible = true;
		m_LayerHeroInfo.initData(m_tCardData);

		m_layerEquipItemBoard.InitLayer_EquipItemBoard(m_tCardData);
		m_layerComposeDataBoard.InitLayer_ComposeDataBoard(m_tCardData);

		// While IsAllFormationCard reports true for this card's UID, the decompose button is made
		// untouchable.
		if (MainApp.instance.GamePlayer.IsAllFormationCard(m_tCardData.nCardUID, -1) == true)
		{
			m_btnDecompose.touchEnabled = false;
		}
		else
		{
			m_btnDecompose.touchEnabled = true;
		}

		// Enhance is only offered below grade 5; a card at grade 5 or above, for example 5, gets
		// an untouchable button.
		if (m_tCardData.nCardGrade >= 5)
		{
			m_btnEnhance.touchEnabled = false;
		}
		else
		{
			m_btnEnhance.touchEnabled = true;
		}

		m_layerGoodsBar.InitGoodsBar();

		if( m_layerComposeDataBoard.GetAbleCount() > 0 )
		{
			m_sprNewIcon.visible = true;
		}
		else
		{
			m_sprNewIcon.visible = false;
		}
	}

	/// <summary>
	/// Plays the named effect to the right of the hero info layer, at x equal to its position plus
	/// its width plus 100 and at y equal to its position plus its height. With the default empty
	/// name, nothing is played.
	/// </summary>
	public void PlayFX(string strEffect = "", int nEffectPositionX = 0, int nEffectPositionY = 0, bool bRotate = false)
	{
        if (strEffect != string.Empty)
        {
            Singleton<DGFXManager>.Instance.PlayFX(strEffect, new Vector2(m_LayerHeroInfo.position.x + (m_LayerHeroInfo.contentSize.x + 100), m_LayerHeroInfo.position.y + m_LayerHeroInfo.contentSize.y), bRotate);

        }
    }

	#region[BUTTON EVENT]

	/// <summary>
	/// Opens the enhance popup for the current card and listens for its close so this popup can
	/// refresh. When tutorial step 16 reports 0, tutorial 66 is opened after the popup.
	/// </summary>
	void OnEnhanceButton_Clicked(object sender, System.EventArgs e)
	{	
		UIHeroEnhance ui = UIHeroEnhance.Create();
		ui.InitHeroEnhance (m_tCardData);
		ui.Closed += OnUIHeroEnhance_Closed;
		ui.Open ();

		if( MainApp.instance.GamePlayer.GetStepTutorialClear(16) == 0 )
		{
			MainApp.instance.GamePlayer.OpenTutorial(66);
		}
	}

	/// <summary>
	/// Opens the decompose popup for the current card; what follows depends on how it closes, which
	/// OnUIHeroDecompose_Closed handles.
	/// </summary>
	void OnDecomposeButton_Clicked(object sender, System.EventArgs e)
	{
		UIHeroDecompose ui = UIHeroDecompose.Create ();
		ui.InitHeroDecompose(m_tCardData);
		ui.Closed += OnUIHeroDecompose_Closed;
		ui.Open ();
	}

	/// <summary>
	/// Item tab: selects its button and board and deselects the compose pair, keeping one of the
	/// two overlapping boards visible.
	/// </summary>
	void OnEquipItemButton_Clicked(object sender, System.EventArgs e)
	{
		m_btnEquipItem.selected = true;
		m_layerEquipItemBoard.visible = true;
		m_btnCompose.selected = false;
		m_layerComposeDataBoard.visible = false;
	}

	/// <summary>
	/// Compose tab: the mirror of the item tab, plus tutorial 67 when step 17 reports 0.
	/// </summary>
	void OnComposeButton_Clicked(object sender, System.EventArgs e)
	{
		m_btnEquipItem.selected = false;
		m_layerEquipItemBoard.visible = false;
		m_btnCompose.selected = true;
		m_layerComposeDataBoard.visible = true;

		if( MainApp.instance.GamePlayer.GetStepTutorialClear(17) == 0 )
		{
			MainApp.instance.GamePlayer.OpenTutorial(67);
		}
	}

	/// <summary>
	/// 2 is the value the enhance popup's back button passes to Close, so that path leaves this
	/// popup untouched. Any other state, such as the 10 passed after a successful enhance, fetches
	/// the card again by UID from the player and reruns InitHeroDetail, so grade, buttons and
	/// boards show the new data.
	/// </summary>
	void OnUIHeroEnhance_Closed(object sender, System.EventArgs e)
	{
		if( sender is UIHeroEnhance )
		{
			if( ( sender as UIHeroEnhance ).closeState != 2 )
			{
				InitHeroDetail(MainApp.instance.GamePlayer.GetUserCardData(m_tCardData.nCardUID) );
			}
		}
	}

	/// <summary>
	/// Uses the same close-state test as the enhance handler; on any state but 2, this popup closes
	/// and the hero screen is reopened instead of refreshing.
	/// </summary>
	void OnUIHeroDecompose_Closed(object sender, System.EventArgs e)
	{
		if( sender is UIHeroDecompose )
		{
			if( ( sender as UIHeroDecompose ).closeState != 2 )
			{
				Close(10);
				MainApp.instance.GamePlayer.OpenHero();
			}
		}
	}

	#endregion

	#region[COMPONENT MOVEMENT]

	/// <summary>
	/// Maps the hardware back key to the back button: Escape on Android, Backspace on any other
	/// platform except iPhone, which gets neither. It acts only when the parent is a GLUIColorLayer
	/// and no visible child of that layer has a smaller z than this popup. For example, with this
	/// popup at z -5 and a visible sibling at z -10, the key is ignored. The popup itself is a
	/// child with equal z, so it never blocks itself.
	/// </summary>
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if( this.parent is GLUIColorLayer )
				{
					GLUIColorLayer color = this.parent as GLUIColorLayer;

					for( int i = 0; i < color.childrenCount; i++ )
					{
						if( color.ChildAt(i).visible == false )
							continue;
						if( this.transform.position.z > color.ChildAt(i).transform.position.z )
							return;
					}

					// Passes a null sender and args, which the handler does not read, then plays
					// the same sound the back button is given through SetSound.
					OnBackButtonClicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if( Application.platform != RuntimePlatform.IPhonePlayer )
		{
			if (Input.GetKeyUp(KeyCode.Backspace))
			{
				if( this.parent is GLUIColorLayer )
				{
					GLUIColorLayer color = this.parent as GLUIColorLayer;

					for( int i = 0; i < color.childrenCount; i++ )
					{
						if( color.ChildAt(i).visible == false )
							continue;
						if( this.transform.position.z > color.ChildAt(i).transform.position.z )
							return;
					}

					OnBackButtonClicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}

	/// <summary>
	/// Closes with 10 and hands control back to the hero screen through the player.
	/// </summary>
	void OnBackButtonClicked(object sender, System.EventArgs e)
	{	
		Close(10);

		MainApp.instance.GamePlayer.OpenHero();		
	}

	/// <summary>
	/// Shows this popup again when any GLUIPopup it is subscribed to closes.
	/// </summary>
	void OnSubPopup_Closed(object sender, System.EventArgs e)
	{
		if(sender is GLUIPopup)
		{
			this.visible = true;
		}
	}

	#endregion

	/// <summary>
	/// Factory used instead of the constructor; the popup's children come from OnAwake, not from
	/// here.
	/// </summary>
	public static UIHeroDetail Create()
	{
		return GLUtil.CreateComponent<UIHeroDetail>();
	}
}
