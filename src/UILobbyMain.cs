/*
 * Builds and runs the game's main lobby screen on a fixed 1920 by 1080 canvas centred on the
 * virtual screen. OnAwake creates the background, the idle sprite animation, every button and
 * caption, the goods bar and six hidden "new" badges. InitLobbyMain must run after OnAwake,
 * because it relies on the goods bar and hero card array that OnAwake creates. It then picks
 * tutorials and start-up popups from config and player state, rebuilds the three hero cards and
 * the main quest layer, and sends a main-quest request and a message-count request. Their
 * completion handlers set badge visibility and the message count. The click handlers open other
 * screens, and Update turns the platform back key into an exit-confirmation popup.
 */
using UnityEngine;

public class UILobbyMain : GLUIPopup
{
	#region Constants

	/// <summary>
	/// Design canvas size. OnAwake uses it as the popup's content size and as the target size when
	/// stretching the background frame.
	/// </summary>
	public const int kContentWidth	= 1920;
	public const int kContentHeight	= 1080;

	#endregion

	#region Fields
	/// <summary>
	/// Settings button at the top right, built after the goods bar in OnAwake so it is added as a
	/// later child.
	/// </summary>
	public	GLUIButton		m_btnSetting = null;

	public GLUIButton m_btnNotice = null;
	public GLUIButton m_btnFriend = null;
	public GLUIButton m_btnDaily = null;
	public GLUIButton m_btnEvent = null;
	public GLUIButton m_btnQuest = null;
	public GLUIButton m_btnCommunity = null;
	public GLUIButton m_btnGoldShop = null;

	public GLUIButton m_btnMainQuest = null;
	public GLUIButton m_btnStartEvent = null;
	public GLUIButton m_btnHero = null;
	public GLUIButton m_btnFormation = null;
	public GLUIButton m_btnStore = null;
	public GLUIButton m_btnAdvent = null;
	public GLUIButton m_btnChallenge = null;
	public GLUIButton m_btnLeague = null;
	public GLUIButton m_btnScenario = null;

	public GLUILabel m_labelNotice = null;
	public GLUILabel m_labelFriend = null;
	public GLUILabel m_labelDaily = null;
	public GLUILabel m_labelEvent = null;
	public GLUILabel m_labelQuest = null;
	public GLUILabel m_labelCommunity = null;
	public GLUILabel m_labelGoldShop = null;

	public GLUILabel m_labelMainQuest = null;
	public GLUILabel m_labelStartEvent = null;
	public GLUILabel m_labelHero = null;
	public GLUILabel m_labelFormation = null;
	public GLUILabel m_labelStore = null;
	public GLUILabel m_labelAdvent = null;
	public GLUILabel m_labelChallenge = null;
	public GLUILabel m_labelLeague = null;
	public GLUILabel m_labelScenario = null;

	public GLUILabel m_labelMessageCount = null;

	/// <summary>
	/// Hidden "new" badges, one per button: 1 notice, 2 friend, 3 event, 4 quest, 5 daily, 6 main
	/// quest. Only OnHEROMainQeustGetCommandCompleted turns them on or off.
	/// </summary>
	private GLUISprite m_sprNewIcon1 = null;
	private GLUISprite m_sprNewIcon2 = null;
	private GLUISprite m_sprNewIcon3 = null;
	private GLUISprite m_sprNewIcon4 = null;
	private GLUISprite m_sprNewIcon5 = null;
	private GLUISprite m_sprNewIcon6 = null;

	/// <summary>
	/// The animation data, the action that plays it and the sprite it draws on. Each is created
	/// once in OnAwake and guarded by its null check.
	/// </summary>
	GLSpriteAnimation		 m_animationIdle = null;
	GLSpriteAnimate			m_aniIdle = null;
	GLUISprite				m_sprIdleAnimateTarget = null;

	/// <summary>
	/// Three hero card layers, sized in OnAwake and refilled each time InitLobbyMain runs for a
	/// player who has a start hero set.
	/// </summary>
	private UILayerHero[] 	m_xUserHeroCard 			= null;
	private UILayerGoodsBar m_layerGoodsBar 			= null;
	private UILayerMainQuest m_layerMainQuest 			= null;
	/// <summary>
	/// Guard so InitLobbyMain opens the start-package popup at most once per lobby instance.
	/// OnAwake resets it to 0, and it becomes 1 once the popup is opened.
	/// </summary>
	public int				m_nStartEventPopup = 0;

	#endregion

	#region Methods

	public UILobbyMain()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		// Content size has to be set before the background and children are placed, because their
		// positions read contentSize.
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		// With a centre anchor, placing the popup at half the virtual size centres the 1920x1080
		// canvas on screen.
		position = GLScreen.virtualSize * 0.5f;
		name = "ui_lobby";

		m_nStartEventPopup = 0;

		// BackGround
		GLUISprite background = GLUISprite.Create();
		background.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_lobby");
		background.SetAnchor(0.5f, 0.5f);
		background.SetPosition(contentSize.x/2, contentSize.y/2);
		// Stretches the frame to fill the canvas whatever its native size. For example, a 960x540
		// frame gets scale 2 on both axes.
		background.SetScale((float)kContentWidth/background.contentSize.x, (float)kContentHeight/background.contentSize.y);
		AddChild(background);

		// Each element below is built only while its field is null, so an element that already
		// exists is not created or added a second time.
		if (m_sprIdleAnimateTarget == null)
		{
			m_sprIdleAnimateTarget = GLUISprite.Create();
			// Sits just off the main quest button at (1700, 600), so the looping frames play near
			// that button.
			m_sprIdleAnimateTarget.SetPosition(1695, 595);
			m_sprIdleAnimateTarget.SetScale(1.2f, 1.2f);
			AddChild(m_sprIdleAnimateTarget);
		}
		if(m_animationIdle == null)
		{
			m_animationIdle = new GLSpriteAnimation();
			// Four frames at 10 fps give one pass through the animation every 0.4 seconds.
			m_animationIdle.fps = 10.0f;
			m_animationIdle.loopCount = 0;
			m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), string.Format("sprite_ani_sub_button_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), string.Format("sprite_ani_sub_button_{0}", 2)));
			m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), string.Format("sprite_ani_sub_button_{0}", 3)));
			m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), string.Format("sprite_ani_sub_button_{0}", 4)));
		}

		if(m_aniIdle == null)
		{
			// The animate action binds the frame list to the target sprite. Running it on this
			// popup starts playback as soon as the lobby is built.
			m_aniIdle = GLSpriteAnimate.Create(m_sprIdleAnimateTarget, m_animationIdle);
			RunAction(m_aniIdle);
		}

		//=======================================  상단 버튼
		if (m_btnNotice == null)
		{
			m_btnNotice = GLUIButton.Create();
			m_btnNotice.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_notice_normal");
			m_btnNotice.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_notice_press");
			
			// Bottom-centre anchor, so the y value is the button's lower edge. The matching
			// caption uses the same anchor and point.
			m_btnNotice.SetAnchor(0.5f, 0f);
			m_btnNotice.SetPosition(75, 790);
			// Dividing the wanted 110 units by the frame's content size makes every small top
			// button the same on-screen size, whatever its source art size.
			m_btnNotice.SetScale(110f/m_btnNotice.contentSize.x, 110f/m_btnNotice.contentSize.y);
			m_btnNotice.Clicked += OnNoticeButton_Clicked;
			AddChild(m_btnNotice);
		}

		if (m_btnFriend == null)
		{
			m_btnFriend = GLUIButton.Create();
			m_btnFriend.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_friend_normal");
			m_btnFriend.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_friend_press");
			
			m_btnFriend.SetAnchor(0.5f, 0f);
			m_btnFriend.SetPosition(75, 660);
			m_btnFriend.SetScale(110f/m_btnFriend.contentSize.x, 110f/m_btnFriend.contentSize.y);
			m_btnFriend.Clicked += OnFriendButton_Clicked;
			AddChild(m_btnFriend);
		}

		if (m_btnDaily == null)
		{
			m_btnDaily = GLUIButton.Create();
			m_btnDaily.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_daily_normal");
			m_btnDaily.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_daily_press");
			
			m_btnDaily.SetAnchor(0.5f, 0f);
			m_btnDaily.SetPosition(205, 790);
			m_btnDaily.SetScale(110f/m_btnDaily.contentSize.x, 110f/m_btnDaily.contentSize.y);
			m_btnDaily.Clicked += OnDailyButton_Clicked;
			AddChild(m_btnDaily);
		}

		if (m_btnEvent == null)
		{
			m_btnEvent = GLUIButton.Create();
			m_btnEvent.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_event_normal");
			m_btnEvent.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_event_press");
			
			m_btnEvent.SetAnchor(0.5f, 0f);
			m_btnEvent.SetPosition(75, 530);
			m_btnEvent.SetScale(110f/m_btnEvent.contentSize.x, 110f/m_btnEvent.contentSize.y);
			m_btnEvent.Clicked += OnEventButton_Clicked;
			AddChild(m_btnEvent);
		}

		if (m_btnQuest == null)
		{
			m_btnQuest = GLUIButton.Create();
			m_btnQuest.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_quest_normal");
			m_btnQuest.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_quest_press");
			
			m_btnQuest.SetAnchor(0.5f, 0f);
			m_btnQuest.SetPosition(75, 400);
			m_btnQuest.SetScale(110f/m_btnQuest.contentSize.x, 110f/m_btnQuest.contentSize.y);
			m_btnQuest.Clicked += OnQuestButton_Clicked;
			AddChild(m_btnQuest);
		}

		if (m_btnCommunity == null)
		{
			m_btnCommunity = GLUIButton.Create();
			m_btnCommunity.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_community_normal");
			m_btnCommunity.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_community_press");
			
			m_btnCommunity.SetAnchor(0.5f, 0f);
			m_btnCommunity.SetPosition(1695, 790);
			m_btnCommunity.SetScale(110f/m_btnCommunity.contentSize.x, 110f/m_btnCommunity.contentSize.y);
			m_btnCommunity.Clicked += OnCommunityButton_Clicked;
			AddChild(m_btnCommunity);
		}

		if (m_btnGoldShop == null)
		{
			m_btnGoldShop = GLUIButton.Create();
			m_btnGoldShop.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_goldshop_normal");
			m_btnGoldShop.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_goldshop_press");
			
			m_btnGoldShop.SetAnchor(0.5f, 0f);
			m_btnGoldShop.SetPosition(1845, 790);
			m_btnGoldShop.SetScale(110f/m_btnGoldShop.contentSize.x, 110f/m_btnGoldShop.contentSize.y);
			m_btnGoldShop.Clicked += OnGoldShopButton_Clicked;
			AddChild(m_btnGoldShop);
		}

		//===========================================  캐릭 버튼 3개
		if (m_btnMainQuest == null)
		{
			m_btnMainQuest = GLUIButton.Create();
			m_btnMainQuest.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_main_quest_normal");
			m_btnMainQuest.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_main_quest_press");
			// The only button left without an explicit anchor, so it keeps whatever default
			// GLUIButton.Create gives it. Its caption at (1780, 600) and badge 6 are offset from
			// this point.
			m_btnMainQuest.SetPosition(1700, 600);
			m_btnMainQuest.SetScale(160f/m_btnMainQuest.contentSize.x, 160f/m_btnMainQuest.contentSize.y);
			m_btnMainQuest.Clicked += OnMainQuest_Clicked;
			AddChild(m_btnMainQuest);
		}

		if (m_btnStartEvent == null)
		{
			m_btnStartEvent = GLUIButton.Create();
			m_btnStartEvent.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_main_Special_normal");
			m_btnStartEvent.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_main_special_press");
			
			m_btnStartEvent.SetAnchor(0.5f, 0f);
			m_btnStartEvent.SetPosition(1785, 420);
			// At a 140-unit scale with its bottom edge at y 420, the button spans up to about y
			// 560. Its caption is anchored by its top at y 460, so the text lands inside the
			// button.
			m_btnStartEvent.SetScale(140f/m_btnStartEvent.contentSize.x, 140f/m_btnStartEvent.contentSize.y);
			m_btnStartEvent.Clicked += OnStartEventButton_Clicked;
			AddChild(m_btnStartEvent);
		}

		if (m_btnHero == null)
		{
			m_btnHero = GLUIButton.Create();
			m_btnHero.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_character_normal");
			m_btnHero.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_character_press");
			
			m_btnHero.SetAnchor(0.5f, 0f);
			m_btnHero.SetPosition(680, 70);
			m_btnHero.SetScale(200f/m_btnHero.contentSize.x, 200f/m_btnHero.contentSize.y);
			m_btnHero.Clicked += OnHero_Clicked;
			AddChild(m_btnHero);
		}

		//===========================================하단 버튼
		if (m_btnFormation == null)
		{
			m_btnFormation = GLUIButton.Create();
			m_btnFormation.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_tim_normal");
			m_btnFormation.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_tim_press");
			
			m_btnFormation.SetAnchor(0.5f, 0f);
			m_btnFormation.SetPosition(910, 70);
			m_btnFormation.SetScale(200f/m_btnFormation.contentSize.x, 200f/m_btnFormation.contentSize.y);
			m_btnFormation.Clicked += OnFormationButton_Clicked;
			AddChild(m_btnFormation);
		}

		if (m_btnStore == null)
		{
			m_btnStore = GLUIButton.Create();
			m_btnStore.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_store_normal");
			m_btnStore.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_store_press");
			
			m_btnStore.SetAnchor(0.5f, 0f);
			m_btnStore.SetPosition(1140, 70);
			m_btnStore.SetScale(200f/m_btnStore.contentSize.x, 200f/m_btnStore.contentSize.y);
			m_btnStore.Clicked += OnStoreButton_Clicked;
			AddChild(m_btnStore);
		}

		if (m_btnLeague == null)
		{
			m_btnLeague = GLUIButton.Create();
			m_btnLeague.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_league_normal");
			m_btnLeague.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_league_press");
			
			m_btnLeague.SetAnchor(0.5f, 0f);
			m_btnLeague.SetPosition(1370, 70);
			m_btnLeague.SetScale(200f/m_btnLeague.contentSize.x, 200f/m_btnLeague.contentSize.y);
			m_btnLeague.Clicked += OnLeagueButton_Clicked;
			AddChild(m_btnLeague);
		}

		if (m_btnScenario == null)
		{
			m_btnScenario = GLUIButton.Create();
			m_btnScenario.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_play_normal");
			m_btnScenario.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_play_press");
			
			m_btnScenario.SetAnchor(0.5f, 0f);
			m_btnScenario.SetPosition(1710, 70);
			// The only non-square button: it is scaled to 380 by 260 units, with its bottom edge
			// at y 70.
			m_btnScenario.SetScale(380f/m_btnScenario.contentSize.x, 260f/m_btnScenario.contentSize.y);
			m_btnScenario.Clicked += OnScenarioButton_Clicked;
			AddChild(m_btnScenario);
		}

		//=======================
		if (m_labelNotice == null)
		{
			m_labelNotice = GLUILabel.Create();
			m_labelNotice.SetAnchor(0.5f, 0f);
			// Captions share their button's x and y and bottom-centre anchor, so each caption
			// starts at the lower edge of its button.
			m_labelNotice.SetPosition(75, 790);
			m_labelNotice.fontSize = 34;
			m_labelNotice.color = DGUTIL.ToColor("FFEFAE");
			m_labelNotice.isOutline = true;
			m_labelNotice.outlineColor = DGUTIL.ToColor("000000");
			m_labelNotice.outlineOffset = 2;
			m_labelNotice.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_NOTICE");
			AddChild(m_labelNotice);
		}

		if(m_labelMessageCount == null)
		{
			m_labelMessageCount = GLUILabel.Create();
			m_labelMessageCount.SetAnchor(0.5f, 0f);			
			// Depends on m_labelNotice being created just above. It is placed 10 units right of
			// that caption's half width, at y 850. Its text stays empty until the message-count
			// response arrives.
			m_labelMessageCount.SetPosition(85 + m_labelNotice.contentSize.x/2, 850);
			m_labelMessageCount.fontSize = 34;
			m_labelMessageCount.color = DGUTIL.ToColor("FFEFAE");
			m_labelMessageCount.isOutline = true;
			m_labelMessageCount.outlineColor = DGUTIL.ToColor("000000");
			m_labelMessageCount.outlineOffset = 2;
			AddChild(m_labelMessageCount);
		}

		if (m_labelFriend == null)
		{
			m_labelFriend = GLUILabel.Create();
			m_labelFriend.SetAnchor(0.5f, 0f);
			m_labelFriend.SetPosition(75, 660);
			m_labelFriend.fontSize = 34;
			m_labelFriend.color = DGUTIL.ToColor("FFEFAE");
			m_labelFriend.isOutline = true;
			m_labelFriend.outlineColor = DGUTIL.ToColor("000000");
			m_labelFriend.outlineOffset = 2;
			m_labelFriend.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_FRIEND");
			AddChild(m_labelFriend);
		}

		if (m_labelDaily == null)
		{
			m_labelDaily = GLUILabel.Create();
			m_labelDaily.SetAnchor(0.5f, 0f);
			m_labelDaily.SetPosition(205, 790);
			m_labelDaily.fontSize = 34;
			m_labelDaily.color = DGUTIL.ToColor("FFEFAE");
			m_labelDaily.isOutline = true;
			m_labelDaily.outlineColor = DGUTIL.ToColor("000000");
			m_labelDaily.outlineOffset = 2;
			m_labelDaily.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_DAILY");
			AddChild(m_labelDaily);
		}

		if (m_labelEvent == null)
		{
			m_labelEvent = GLUILabel.Create();
			m_labelEvent.SetAnchor(0.5f, 0f);
			m_labelEvent.SetPosition(75, 530);
			m_labelEvent.fontSize = 34;
			m_labelEvent.color = DGUTIL.ToColor("FFEFAE");
			m_labelEvent.isOutline = true;
			m_labelEvent.outlineColor = DGUTIL.ToColor("000000");
			m_labelEvent.outlineOffset = 2;
			m_labelEvent.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_EVENT");
			AddChild(m_labelEvent);
		}

		if (m_labelQuest == null)
		{
			m_labelQuest = GLUILabel.Create();
			m_labelQuest.SetAnchor(0.5f, 0f);
			m_labelQuest.SetPosition(75, 400);
			m_labelQuest.fontSize = 34;
			m_labelQuest.color = DGUTIL.ToColor("FFEFAE");
			m_labelQuest.isOutline = true;
			m_labelQuest.outlineColor = DGUTIL.ToColor("000000");
			m_labelQuest.outlineOffset = 2;
			m_labelQuest.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_QUEST");
			AddChild(m_labelQuest);
		}

		if (m_labelCommunity == null)
		{
			m_labelCommunity = GLUILabel.Create();
			m_labelCommunity.SetAnchor(0.5f, 0f);
			m_labelCommunity.SetPosition(1695, 790);
			m_labelCommunity.fontSize = 34;
			m_labelCommunity.color = DGUTIL.ToColor("FFEFAE");
			m_labelCommunity.isOutline = true;
			m_labelCommunity.outlineColor = DGUTIL.ToColor("000000");
			m_labelCommunity.outlineOffset = 2;
			m_labelCommunity.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_COMMUNITY");
			AddChild(m_labelCommunity);
		}

		if (m_labelGoldShop == null)
		{
			m_labelGoldShop = GLUILabel.Create();
			m_labelGoldShop.SetAnchor(0.5f, 0f);
			m_labelGoldShop.SetPosition(1845, 790);
			m_labelGoldShop.fontSize = 34;
			m_labelGoldShop.color = DGUTIL.ToColor("FFEFAE");
			m_labelGoldShop.isOutline = true;
			m_labelGoldShop.outlineColor = DGUTIL.ToColor("000000");
			m_labelGoldShop.outlineOffset = 2;
			m_labelGoldShop.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_GOLDSHOP");
			AddChild(m_labelGoldShop);
		}

		if (m_labelMainQuest == null)
		{
			m_labelMainQuest = GLUILabel.Create();
			m_labelMainQuest.SetAnchor(0.5f, 0f);
			m_labelMainQuest.SetPosition(1780, 600);
			m_labelMainQuest.fontSize = 34;
			m_labelMainQuest.color = DGUTIL.ToColor("FFEFAE");
			m_labelMainQuest.isOutline = true;
			m_labelMainQuest.outlineColor = DGUTIL.ToColor("000000");
			m_labelMainQuest.outlineOffset = 2;
			// Caption texts come from SpecManager lookup keys. Changing a key changes only the
			// text shown, not the layout.
			m_labelMainQuest.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_story");
			AddChild(m_labelMainQuest);
		}

		if (m_labelStartEvent == null)
		{
			m_labelStartEvent = GLUILabel.Create();
			m_labelStartEvent.SetAnchor(0.5f, 1f);
			m_labelStartEvent.SetPosition(1785, 460);
			m_labelStartEvent.fontSize = 34;
			m_labelStartEvent.color = DGUTIL.ToColor("FFEFAE");
			m_labelStartEvent.isOutline = true;
			m_labelStartEvent.outlineColor = DGUTIL.ToColor("000000");
			m_labelStartEvent.outlineOffset = 2;
			m_labelStartEvent.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_special");
			AddChild(m_labelStartEvent);
		}
				
		if (m_labelHero == null)
		{
			m_labelHero = GLUILabel.Create();
			m_labelHero.SetAnchor(0.5f, 0f);
			m_labelHero.SetPosition(680, 65);
			m_labelHero.fontSize = 40;
			m_labelHero.color = DGUTIL.ToColor("FFFFFF");
			m_labelHero.isOutline = true;
			m_labelHero.outlineColor = DGUTIL.ToColor("000000");
			m_labelHero.outlineOffset = 2;
			m_labelHero.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_HERO");
			AddChild(m_labelHero);
		}

		if (m_labelFormation == null)
		{
			m_labelFormation = GLUILabel.Create();
			m_labelFormation.SetAnchor(0.5f, 0f);
			m_labelFormation.SetPosition(910, 65);
			m_labelFormation.fontSize = 40;
			m_labelFormation.color = DGUTIL.ToColor("FFFFFF");
			m_labelFormation.isOutline = true;
			m_labelFormation.outlineColor = DGUTIL.ToColor("000000");
			m_labelFormation.outlineOffset = 2;
			m_labelFormation.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_formation");
			AddChild(m_labelFormation);
		}

		if (m_labelStore == null)
		{
			m_labelStore = GLUILabel.Create();
			m_labelStore.SetAnchor(0.5f, 0f);
			m_labelStore.SetPosition(1140, 65);
			m_labelStore.fontSize = 40;
			m_labelStore.color = DGUTIL.ToColor("FFFFFF");
			m_labelStore.isOutline = true;
			m_labelStore.outlineColor = DGUTIL.ToColor("000000");
			m_labelStore.outlineOffset = 2;
			m_labelStore.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_STORE");
			AddChild(m_labelStore);
		}

		if (m_labelLeague == null)
		{
			m_labelLeague = GLUILabel.Create();
			m_labelLeague.SetAnchor(0.5f, 0f);
			m_labelLeague.SetPosition(1370, 65);
			m_labelLeague.fontSize = 40;
			m_labelLeague.color = DGUTIL.ToColor("FFFFFF");
			m_labelLeague.isOutline = true;
			m_labelLeague.outlineColor = DGUTIL.ToColor("000000");
			m_labelLeague.outlineOffset = 2;
			m_labelLeague.text = Singleton<SpecManager>.Instance.GetText_Value("UI_MAIN_LEAGUE");
			AddChild(m_labelLeague);
		}

		if (m_labelScenario == null)
		{
			m_labelScenario = GLUILabel.Create();
			// Centre-anchored at y 125, inside the 260-unit-tall scenario button, with the largest
			// font in the lobby.
			m_labelScenario.SetAnchor(0.5f, 0.5f);
			m_labelScenario.SetPosition(1710, 125);
			m_labelScenario.fontSize = 60;
			m_labelScenario.color = DGUTIL.ToColor("FFFFFF");
			m_labelScenario.isOutline = true;
			m_labelScenario.outlineColor = DGUTIL.ToColor("000000");
			m_labelScenario.outlineOffset = 2;
			m_labelScenario.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_battle");
			AddChild(m_labelScenario);
		}

		if (m_xUserHeroCard == null)
		{
			// Fixed at three slots. InitLobbyMain loops over Length, and each slot index also
			// picks a card position and a hero UID.
			m_xUserHeroCard = new UILayerHero[3];
		}

		//2. 상단 bar.
		if(m_layerGoodsBar == null)
		{
			m_layerGoodsBar = UILayerGoodsBar.Create();
			// Anchor (0,1) at (0,1080) pins the bar's top-left corner to the canvas's top-left
			// corner.
			m_layerGoodsBar.SetPosition(0f,1080);
			m_layerGoodsBar.SetAnchor(0f,1f);
			AddChild(m_layerGoodsBar);
		}

		//3. 세팅버튼
		if (m_btnSetting == null)
		{
			m_btnSetting = GLUIButton.Create();
			m_btnSetting.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_etc_normal");
			m_btnSetting.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_etc_press");

			m_btnSetting.SetAnchor(0.5f, 0.5f);
			m_btnSetting.SetPosition(1823, 1033);
			// Scaled to 74 units and centre-anchored, so the button is centred 97 units in from
			// the right edge and 47 down from the top.
			m_btnSetting.SetScale(74f / m_btnSetting.contentSize.x,74f / m_btnSetting.contentSize.y);
			m_btnSetting.Clicked += OnEtcButton_Clicked;
			AddChild(m_btnSetting);
		}

		if (m_sprNewIcon1 == null)
		{
			m_sprNewIcon1 = GLUISprite.Create();
			m_sprNewIcon1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news");
			// Scales the badge frame to a 24-unit square. Badges 2 to 6 reuse icon 1's content
			// size, which works because all six use the same frame, but it means icon 1 has to be
			// created first.
			m_sprNewIcon1.SetScale(24f/m_sprNewIcon1.contentSize.x, 24f/m_sprNewIcon1.contentSize.y);
			// Takes the button's anchor point, adds half its content size, then moves 20 left and
			// 15 up, placing the badge near the button's top corner. The buttons must already
			// exist here.
			m_sprNewIcon1.SetPosition(m_btnNotice.position.x + m_btnNotice.contentSize.x/2-20, m_btnNotice.position.y + m_btnNotice.contentSize.y/2+15);
			m_sprNewIcon1.visible = false;
			AddChild(m_sprNewIcon1);
		}

		if (m_sprNewIcon2 == null)
		{
			m_sprNewIcon2 = GLUISprite.Create();
			m_sprNewIcon2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news");
			m_sprNewIcon2.SetScale(24f/m_sprNewIcon1.contentSize.x, 24f/m_sprNewIcon1.contentSize.y);
			m_sprNewIcon2.SetPosition(m_btnFriend.position.x + m_btnFriend.contentSize.x/2-20, m_btnFriend.position.y + m_btnFriend.contentSize.y/2+15);
			m_sprNewIcon2.visible = false;
			AddChild(m_sprNewIcon2);
		}

		if (m_sprNewIcon3 == null)
		{
			m_sprNewIcon3 = GLUISprite.Create();
			m_sprNewIcon3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news");
			m_sprNewIcon3.SetScale(24f/m_sprNewIcon1.contentSize.x, 24f/m_sprNewIcon1.contentSize.y);
			m_sprNewIcon3.SetPosition(m_btnEvent.position.x + m_btnEvent.contentSize.x/2-20, m_btnEvent.position.y + m_btnEvent.contentSize.y/2+15);
			m_sprNewIcon3.visible = false;
			AddChild(m_sprNewIcon3);
		}

		if (m_sprNewIcon4 == null)
		{
			m_sprNewIcon4 = GLUISprite.Create();
			m_sprNewIcon4.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news");
			m_sprNewIcon4.SetScale(24f/m_sprNewIcon1.contentSize.x, 24f/m_sprNewIcon1.contentSize.y);
			m_sprNewIcon4.SetPosition(m_btnQuest.position.x + m_btnQuest.contentSize.x/2-20, m_btnQuest.position.y + m_btnQuest.contentSize.y/2+15);
			m_sprNewIcon4.visible = false;
			AddChild(m_sprNewIcon4);
		}

		if (m_sprNewIcon5 == null)
		{
			m_sprNewIcon5 = GLUISprite.Create();
			m_sprNewIcon5.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news");
			m_sprNewIcon5.SetScale(24f/m_sprNewIcon1.contentSize.x, 24f/m_sprNewIcon1.contentSize.y);
			m_sprNewIcon5.SetPosition(m_btnDaily.position.x + m_btnDaily.contentSize.x/2-20, m_btnDaily.position.y + m_btnDaily.contentSize.y/2+15);
			m_sprNewIcon5.visible = false;
			AddChild(m_sprNewIcon5);
		}

		if (m_sprNewIcon6 == null)
		{
			m_sprNewIcon6 = GLUISprite.Create();
			m_sprNewIcon6.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news");
			m_sprNewIcon6.SetScale(24f/m_sprNewIcon1.contentSize.x, 24f/m_sprNewIcon1.contentSize.y);
			// Unlike the other badges, this one is offset by the full button width minus 40 and by
			// half the height plus 60.
			m_sprNewIcon6.SetPosition(m_btnMainQuest.position.x + m_btnMainQuest.contentSize.x-40, m_btnMainQuest.position.y + m_btnMainQuest.contentSize.y/2+60);
			m_sprNewIcon6.visible = false;
			AddChild(m_sprNewIcon6);
		}
	}

	/// <summary>
	/// Runs when the patch-note popup from InitLobbyMain closes. It stores 0.015 so the check
	/// there, flag &lt; 0.015, is false on later visits and the popup is not shown again.
	/// </summary>
	private void OnPatchNoteViewEvent(object sender, System.EventArgs e)
	{
		Singleton<ConfigManager>.Instance.SetPatchNoteFlag(float.Parse("0.015"));
	}

	/// <summary>
	/// Re-reads the goods bar contents. It needs OnAwake to have created m_layerGoodsBar.
	/// </summary>
	public void UpdateGoodsBar()
	{
		m_layerGoodsBar.InitGoodsBar();
	}
	/// <summary>
	/// Runs the lobby entry flow, expected after OnAwake. At most one tutorial opens first, then
	/// the popups, the hero cards, the main quest layer and the two server requests.
	/// </summary>
	public void	InitLobbyMain()
	{
		bool bNickNameChange = false;

		// Any "_" in the nickname opens tutorial 50 and sets the flag that skips the rest of the
		// tutorial and popup checks below. An empty nickname skips the scan.
		if(MainApp.instance.GamePlayer.tUserData.strGameNickName.Length > 0)
		{
			for(int i = 0;i<MainApp.instance.GamePlayer.tUserData.strGameNickName.Length;++i)
			{
				if(MainApp.instance.GamePlayer.tUserData.strGameNickName[i].ToString() == "_")
				{
					MainApp.instance.GamePlayer.OpenTutorial(50);
					bNickNameChange= true;
					break;
				}
			}
		}

		if(!bNickNameChange)
		{
			// If step 1 of the tutorial is not cleared, tutorial 51 opens in place of all the
			// start-up popups.
			if(MainApp.instance.GamePlayer.GetStepTutorialClear(1)==0)
			{
				MainApp.instance.GamePlayer.OpenTutorial(51);
			}
			else
			{
				// The start-package popup opens only when the named package is unbought, the
				// config start-event value is "0" and this instance has not shown it yet. Setting
				// m_nStartEventPopup to 1 blocks repeats until the next OnAwake.
				if(!MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1013") &&
					Singleton<ConfigManager>.Instance.GetStartEvent1002() == "0" && m_nStartEventPopup == 0&& MainApp.instance.GamePlayer.GetStepTutorialClear(1)!=0)
				{
					UIPackageStart closePopup1 = UIPackageStart.Create();
					closePopup1.InitStartEventPopup(true);
					closePopup1.Open();
					m_nStartEventPopup = 1;
				}

				// The stored flag is parsed as a float and compared with 0.015.
				// OnPatchNoteViewEvent writes that same value when the popup closes, which stops
				// it from showing again.
				float fNoteView = float.Parse(Singleton<ConfigManager>.Instance.GetPatchNoteFlag());

				if(fNoteView < float.Parse("0.015"))
				{
					UIPopupBig closePopup = UIPopupBig.Create();
					closePopup.InitBigPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_game_notice_title"),Singleton<SpecManager>.Instance.GetText_Value("ui_game_notice_des_1"), null);
					closePopup.Closed += OnPatchNoteViewEvent;
					closePopup.Open();
				}

				// The notice screen needs two things: the stored next-notice time is earlier than
				// the player's current time, and the stored last-login value is below the user's
				// login date. SetLastLoginTime is then called so the second test blocks a repeat.
				int nNoticeTime = int.Parse(Singleton<ConfigManager>.Instance.GetNextNoticeView());

				if(nNoticeTime < MainApp.instance.GamePlayer.GetTimeSecond() &&
					int.Parse(Singleton<ConfigManager>.Instance.GetLastLoginTime()) < MainApp.instance.GamePlayer.tUserData.nLoginDate)
				{
					UINotice ui = UINotice.Create();
					ui.Open();
					Singleton<ConfigManager>.Instance.SetLastLoginTime();
				}
			}
		}

		AudioManager.instance.PlayBgm("music_lobby_1");

		m_layerGoodsBar.InitGoodsBar();

		// A start hero set ID of 0 opens the start-hero chooser and leaves the hero cards
		// untouched. Otherwise the three cards are rebuilt.
		if(MainApp.instance.GamePlayer.tUserData.nStartHeroSetID == 0)
		{
			UISelectStartHero ui = UISelectStartHero.Create();
			ui.Open();
		}
		else
		{
			// 캐릭터
			for(int i=0; i < m_xUserHeroCard.Length; ++i)
			{
				// Earlier cards are removed before new ones are made, so repeated calls to
				// InitLobbyMain do not pile up card layers.
				RemoveChild(m_xUserHeroCard[i],true);
			}

			m_xUserHeroCard.Initialize();

			for(int i=0; i< m_xUserHeroCard.Length; ++i)
			{
				m_xUserHeroCard[i] = UILayerHero.Create();
				AddChild(m_xUserHeroCard[i]);
				// Each slot i shows the card for the user's i-th hero UID. If no card data comes
				// back, the layer is still added but not initialised or placed.
				STRUCT_CARDDATA cardData = MainApp.instance.GamePlayer.GetUserCardData(MainApp.instance.GamePlayer.tUserData.nUserHeroUID[i]);
				if (cardData != null)
				{
					m_xUserHeroCard[i].initHeroLayer(cardData,98,(i+1));
					m_xUserHeroCard[i].SetScale(2,2);
					// Slots march right to left, 500 units apart: i=0 at x 1230, i=1 at 730, i=2
					// at 230, all at y 350 and scale 2.
					m_xUserHeroCard[i].SetPosition(1230 - (i * 500), 350);
				}
			}
		}

		// The previous quest layer is destroyed and detached only when it is still parented. A
		// fresh hidden layer is then built and later filled by the main-quest response.
		if(m_layerMainQuest != null && m_layerMainQuest.parent != null)
		{
			m_layerMainQuest.Destroy();
			RemoveChild(m_layerMainQuest,true);
		}
		m_layerMainQuest = UILayerMainQuest.Create();
		m_layerMainQuest.SetPosition(1130,300);
		m_layerMainQuest.visible = false;
		AddChild(m_layerMainQuest);
		// Two requests are sent one after the other. Each completion handler updates its own
		// badges or label on its own schedule.
		HEROMainQuestGetCommand cmd = new HEROMainQuestGetCommand();
		cmd.Completed += OnHEROMainQeustGetCommandCompleted;
		cmd.Send();
		HEROMessageCountGetCommand cmdMessage = new HEROMessageCountGetCommand();
		cmdMessage.Completed += OnHEROMessageCountGetCommandCompleted;
		cmdMessage.Send();
	}
	/// <summary>
	/// Completion of the self-profile request sent after the main-quest response. A success string
	/// of "true" stores the returned view data in DGUserImageDataManager, and any other result is
	/// ignored.
	/// </summary>
	private void OnUserOtherInfo_Completed(object sender, System.EventArgs e)
	{
		HEROUserOtherViewInfoCommand cmd = (HEROUserOtherViewInfoCommand)sender;
		Response response = cmd.response;
		HEROUserOtherViewInfoResponse res = response as HEROUserOtherViewInfoResponse;

		if(res.strSuccess == "true")
		{
			Singleton<DGUserImageDataManager>.Instance.AddUserImageData(res.tUserViewData);
		}
	}
	/// <summary>
	/// Polled each frame. Android listens for Escape, other platforms except iPhone listen for
	/// Backspace, and iPhone is not handled. Either key opens the exit confirmation.
	/// </summary>
	public void		Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{

				// Only acts when the parent is a GLUIColorLayer. If any visible child of that
				// layer has a smaller z than this popup, the key press is ignored.
				if( parent is GLUIColorLayer)
				{
					GLUIColorLayer colorLayer = parent as GLUIColorLayer;
					for(int i=0; i<colorLayer.childrenCount; ++i)
					{
						if(colorLayer.ChildAt(i).visible == true)
						{
							if(transform.position.z > colorLayer.ChildAt(i).transform.position.z)
							{
								return;
							}
						}
					}

					// On Android an open chat is closed first and the exit popup is skipped. The
					// Backspace path below has no such check.
					if((MainApp.instance.scene as MainScene).IsOpenChatting())
					{
						((MainApp.instance.scene as MainScene)).CloseChatting();
						return;
					}
					UIQuickStorePopup popup = UIQuickStorePopup.Create();

					// Two-button popup whose confirming action runs OnExitGame. The zero arguments
					// and null are passed through as given.
					popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_title"),
							Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_2"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_1"),
							0,0,string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_des")), null, OnExitGame);


					popup.Open();
					AudioManager.instance.PlaySfx("btn_common_2");
				}

			}
		}
		else if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(Input.GetKeyUp(KeyCode.Backspace))
			{
				if( parent is GLUIColorLayer)
				{
					GLUIColorLayer colorLayer = parent as GLUIColorLayer;
					for(int i=0; i<colorLayer.childrenCount; ++i)
					{
						if(colorLayer.ChildAt(i).visible == true)
						{
							if(transform.position.z > colorLayer.ChildAt(i).transform.position.z)
							{
								return;
							}
						}
					}

					UIQuickStorePopup popup = UIQuickStorePopup.Create();

					popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_title"),
							Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_2"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_1"),
							0,0,string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_des")), null, OnExitGame);


					popup.Open();

					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}

		}
	}

	/// <summary>
	/// Confirming the exit popup quits the application.
	/// </summary>
	private void OnExitGame(object sender, System.EventArgs e)
	{
		Application.Quit();
	}

	/// <summary>
	/// Handles the main-quest response. On success it fills the quest layer and sets five of the
	/// badges. Success or failure, it then requests the player's own profile view.
	/// </summary>
	private void OnHEROMainQeustGetCommandCompleted(object sender, System.EventArgs e)
	{
		HEROMainQuestGetCommand cmd = (HEROMainQuestGetCommand)sender;
		Response response = cmd.response;
		HEROMainQuestGetResponse res = response as HEROMainQuestGetResponse;

		if(res.strSuccess == "true")
		{
			m_layerMainQuest.InitMainQuest(res.tMainQuest);

			// Badge 6 shows when a quest came back with a non-zero clear flag. A null quest hides
			// it.
			if(res.tMainQuest != null && res.tMainQuest.nClearFlag != 0)
			{
				m_sprNewIcon6.visible = true;
			}
			else
			{
				m_sprNewIcon6.visible = false;
			}

			if(res.nMessageCount > 0)
			{
				m_sprNewIcon1.visible = true;
			}
			else
			{
				m_sprNewIcon1.visible = false;
			}

			if(res.nFriendConfirmCount > 0)
			{
				m_sprNewIcon2.visible = true;
			}
			else
			{
				m_sprNewIcon2.visible = false;
			}

			int bitPos = 0;
			// Sums 2^(g-i) for i = 0..g, where g is the VIP grade, which equals 2^(g+1) - 1. For
			// grade 2 that is 4+2+1 = 7, so the event badge shows while nEventFlag is below 7.
			for(int i=0; i <= MainApp.instance.GamePlayer.GetSpecVip().nVipGrade; ++i)
			{
				bitPos += (int)System.Math.Pow(2,(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade - i));
			}

			if(res.nEventFlag < bitPos)
			{
				m_sprNewIcon3.visible = true;
			}
			else
			{
				m_sprNewIcon3.visible = false;
			}

			if(res.nDailyQuestCount > 0)
			{
				m_sprNewIcon4.visible = true;
			}
			else
			{
				m_sprNewIcon4.visible = false;
			}

			// The daily badge is set from local player time, not the response: it shows once the
			// next daily reset time has passed.
			if(MainApp.instance.GamePlayer.GetDailyNextResetTime() < MainApp.instance.GamePlayer.GetTimeSecond())
			{
				m_sprNewIcon5.visible = true;
			}
			else
			{
				m_sprNewIcon5.visible = false;
			}
		}
		else
		{
			Debug.Log("MainQuest Error");
		}

		HEROUserOtherViewInfoCommand cmd2 = new HEROUserOtherViewInfoCommand();
		cmd2.nOtherUserUID = MainApp.instance.GamePlayer.GetUserUID();
		cmd2.Completed += OnUserOtherInfo_Completed;
		cmd2.Send();


	}

	/// <summary>
	/// Shows the message count beside the notice button. Zero or less clears the text, and a failed
	/// response leaves the label as it was.
	/// </summary>
	private void OnHEROMessageCountGetCommandCompleted(object sender, System.EventArgs e)
	{

		HEROMessageCountGetCommand cmd = (HEROMessageCountGetCommand)sender;
		Response response = cmd.response;
		HEROMessageCountGetResponse res = response as HEROMessageCountGetResponse;

		if(res.strSuccess == "true")
		{

			int messageCount = res.nMessageCount;
			if(messageCount > 0)
			{
				m_labelMessageCount.text = messageCount.ToString();
			}
			else
			{
				m_labelMessageCount.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Toggles the hidden quest layer. A visible layer is simply hidden. Quest ID -99 shows a
	/// notice popup instead of opening it. Opening it also starts tutorial 63 while step 13 is
	/// uncleared.
	/// </summary>
	private void OnMainQuest_Clicked(object sender, System.EventArgs e)
	{
		if(m_layerMainQuest.visible == true)
		{
			m_layerMainQuest.visible = false;
			return;
		}

		// Needs InitLobbyMain to have created m_layerMainQuest and the main-quest response to have
		// filled it before this is clicked.
		if(m_layerMainQuest.tMainQuest.nQuestID == -99)
		{
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup("모든 퀘스트 완료 메시지 다음이시간에..");
			return;
		}

		m_layerMainQuest.visible = true;
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(13) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(63);
		}
	}

	private void OnNoticeButton_Clicked(object sender, System.EventArgs e)
	{
		UIMessageMain ui = UIMessageMain.Create();
		ui.InitMessageMain();
		ui.Open();
	}

	/// <summary>
	/// Opens the friend screen, then tutorial 60 while tutorial step 10 is uncleared.
	/// </summary>
	private void OnFriendButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenFriendMain();
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(10) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(60);
		}
	}

	private void OnCommunityButton_Clicked(object sender, System.EventArgs e)
	{
		Application.OpenURL("http://community.example/lobby");
	}

	private void OnGoldShopButton_Clicked(object sender, System.EventArgs e)
	{
		// Store tab 2. The bottom store button opens tab 0.
		MainApp.instance.GamePlayer.OpenStore(2);

	}

	

	private void OnStartEventButton_Clicked(object sender, System.EventArgs e)
	{
		// Picks one of three package popups. A value of 0 gives the material package and 1 the
		// attribute-hero package. Anything else gives the start package, opened with false, which
		// differs from the true used by the automatic popup in InitLobbyMain.
		int nExit = GLRandom.Next(3);

		if(nExit == 0)
		{
			UIPackageMaterial ui = UIPackageMaterial.Create();
			ui.InitStartEventPopup();
			ui.Open();
		}
		else if(nExit == 1)
		{
			UIPackageAttrHero ui = UIPackageAttrHero.Create();
			ui.InitStartEventPopup();
			ui.Open();
		}
		else
		{
			UIPackageStart ui = UIPackageStart.Create();
			ui.InitStartEventPopup(false);
			ui.Open();
		}

	}

	private void OnDailyButton_Clicked(object sender, System.EventArgs e)
	{
		UIDailyMain ui = UIDailyMain.Create();
		ui.InitDailyMain();
		ui.Open();

		// Tutorial 61 opens over the daily screen while step 11 is uncleared.
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(11) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(61);
		}
	}

	private void OnEventButton_Clicked(object sender, System.EventArgs e)
	{

		UIEventMain ui = UIEventMain.Create();
		ui.InitMessageMain();
		ui.Open();

		// Tutorial 62 opens over the event screen while step 12 is uncleared.
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(12) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(62);
		}
	}

	private void OnScenarioButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenCombat();
	}

	private void OnAdventButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenAdvent();
	}

	private void OnLeagueButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenLeague();
	}


	private void OnFormationButton_Clicked(object sender, System.EventArgs e)
	{
		// Opens formation with the fixed arguments 1, 1, -1 and null.
		MainApp.instance.GamePlayer.OpenFormation(1,1,-1,null);
	}


	private void OnChallengeButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenChallenge();
	}

	private void OnQuestButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenQuest();
	}

	private void OnHero_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenHero();
	}

	private void OnStoreButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenStore(0);
	}

	private void OnEtcButton_Clicked(object sender, System.EventArgs e)
	{
		UISetting ui = UISetting.Create();
		ui.InitSetting();
		ui.Open();
	}

	//	-----------------------------------------------------------------------------------------

	private void OnCloseAniFinished(object sender, System.EventArgs e)
	{
		Close(10);
	}

	private void OnCloseButton_Clicked(object sender, System.EventArgs e)
	{
		// Slides the popup left by one full virtual screen width over 0.2 seconds. Close runs only
		// when the move finishes.
		GLMoveBy move = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));

		move.Finished += OnCloseAniFinished;

		RunAction(move);
	}

	/// <summary>
	/// Makes the lobby visible again when the sender is a GLUIPopup. Other senders leave visibility
	/// unchanged.
	/// </summary>
	private void OnSubPopup_Closed(object sender, System.EventArgs e)
	{
		if(sender is GLUIPopup)
		{
			visible = true;
		}
	}

	#endregion

	#region Static Methods

	static public UILobbyMain Create()
	{
		// Factory that builds the popup through GLUtil.CreateComponent. OnAwake does the layout,
		// and InitLobbyMain still has to be called afterwards.
		return GLUtil.CreateComponent<UILobbyMain>();
	}

	#endregion
}
