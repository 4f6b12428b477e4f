/*
 * Shows a battle menu popup in a 1920x1080 content space: four mode buttons in a two-by-two grid,
 * a goods bar along the top, a title looked up by key, and a back button. OnAwake builds every
 * widget and leaves all modes except scenario untouchable. InitCombatMain must run afterwards to
 * refresh the goods bar, start the map music and unlock modes by player level. Each mode button
 * forwards to the matching GamePlayer open call, and the back button or a hardware key closes this
 * screen and opens the lobby.
 */
using System;

using UnityEngine;


public class UICombatMain : GLUIPopup {
	#region Definition
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
    #endregion

    #region Resource
    public GLUIButton m_btnScenaio;
    public GLUIButton m_btnDungeon;
    public GLUIButton m_btnAdvent;
    public GLUIButton m_btnChallenge;
    #endregion

    #region Variable
    private UILayerGoodsBar m_layerGoodsBar;
	private GLUILabel m_labelTitle;

    GLUIButton m_btnBack;
    #endregion
	#region Operation
	protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        // A centre anchor and half the virtual screen size centre the content on screen.
        position = GLScreen.virtualSize * 0.5f;

        GLUISprite background = GLUISprite.Create();
        background.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
        background.SetScale(kContentWidth / background.contentSize.x, kContentHeight / background.contentSize.y);
        AddChild(background);

        if (m_btnScenaio == null)
		{
			m_btnScenaio = GLUIButton.Create();
            m_btnScenaio.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_scenario");
            m_btnScenaio.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_scenario_press");
			// The grid uses 860x400 cells at x 80 and 980 and y 120 and 550, leaving a 40-unit gap
			// between columns (80 + 860 = 940) and 30 between rows (120 + 400 = 520).
			m_btnScenaio.SetPosition(80f, 550f);
            m_btnScenaio.SetScale(860f / m_btnScenaio.contentSize.x, 400f / m_btnScenaio.contentSize.y);
            m_btnScenaio.Clicked += OnScenarioButton_Clicked;
			AddChild(m_btnScenaio);
		}

        if (m_btnChallenge == null)
        {
            m_btnChallenge = GLUIButton.Create();
            m_btnChallenge.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_challenge");
            m_btnChallenge.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_challenge_press");
            m_btnChallenge.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_challenge_disable");
            m_btnChallenge.SetPosition(980f, 550f);
            m_btnChallenge.SetScale(860f / m_btnChallenge.contentSize.x, 400f / m_btnChallenge.contentSize.y);
            m_btnChallenge.Clicked += OnChallengeButton_Clicked;
            AddChild(m_btnChallenge);
            // Touch is turned off after the button is added, so the mode starts locked until
            // InitCombatMain sees level 10 or higher.
            m_btnChallenge.touchEnabled = false;
        }
        

        if ( m_btnDungeon == null)
		{
			m_btnDungeon = GLUIButton.Create();
            m_btnDungeon.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_dungeon");
            m_btnDungeon.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_dungeon_press");
            m_btnDungeon.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_dungeon_disable");
            m_btnDungeon.SetPosition(80f, 120f);
            m_btnDungeon.SetScale(860f / m_btnDungeon.contentSize.x, 400f / m_btnDungeon.contentSize.y);
            m_btnDungeon.Clicked += OnDungeonButton_Clicked;
			AddChild(m_btnDungeon);
            // Locked until InitCombatMain sees level 15 or higher.
            m_btnDungeon.touchEnabled = false;
        }

        if (m_btnAdvent == null)
		{
			m_btnAdvent = GLUIButton.Create();
            m_btnAdvent.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_advent");
            m_btnAdvent.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_advent_press");
            m_btnAdvent.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_woldmap_advent_disable");
            m_btnAdvent.SetPosition(980f, 120f);
            m_btnAdvent.SetScale(860f / m_btnAdvent.contentSize.x, 400f / m_btnAdvent.contentSize.y);
            m_btnAdvent.Clicked += OnAdventButton_Clicked;
			AddChild(m_btnAdvent);
            // Locked until InitCombatMain sees level 20 or higher.
            m_btnAdvent.touchEnabled = false;
        }

        if (m_layerGoodsBar == null)
        {
            m_layerGoodsBar = UILayerGoodsBar.Create();
            // Anchored by its top-left corner at y 1080, so the bar hangs from the top edge of the
            // content.
            m_layerGoodsBar.SetPosition(0f, 1080f);
            m_layerGoodsBar.SetAnchor(0f, 1f);
            AddChild(m_layerGoodsBar);
            m_layerGoodsBar.SetUnvisible(51);
        }

        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0f, 0.5f);
            m_labelTitle.SetPosition(80f, 1034f);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2f;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            // The title text comes from SpecManager by key rather than being written here.
            m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_battle");
            AddChild(m_labelTitle);
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            m_btnBack.SetAnchor(0.5f, 0.5f);
            m_btnBack.SetPosition(1823f, 1033f);
            m_btnBack.SetScale(100f / m_btnBack.contentSize.x, 100f / m_btnBack.contentSize.y);
            // The same handler is used by the hardware-key path in Update.
            m_btnBack.Clicked += OnBackButtonClicked;
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }
    }

    /// <summary>
    /// Requires OnAwake to have created the goods bar and the buttons first. The level checks only
    /// ever enable buttons, never disable them, so a button unlocked by an earlier call stays
    /// touchable. For example, at level 16 challenge (10) and dungeon (15) unlock while advent (20)
    /// stays locked.
    /// </summary>
    public void InitCombatMain()
    { 
        m_layerGoodsBar.InitGoodsBar();
        AudioManager.instance.PlayBgm("music_map_1");

        // 레벨잠금 //
        if (MainApp.instance.GamePlayer.tUserData.nLevel >= 20)
        {
            m_btnAdvent.touchEnabled = true;
        }
        if (MainApp.instance.GamePlayer.tUserData.nLevel >= 15)
        {
            m_btnDungeon.touchEnabled = true;
        }
        if (MainApp.instance.GamePlayer.tUserData.nLevel >= 10)
        {
            m_btnChallenge.touchEnabled = true;
        }
    }

    void OnScenarioButton_Clicked(System.Object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenScenario();
    }
    
    void OnDungeonButton_Clicked(System.Object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenDungeon();
    }
    
    void OnAdventButton_Clicked(System.Object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenAdvent();
    }
    void OnChallengeButton_Clicked(System.Object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenChallenge();
    }
    /// <summary>
    /// Closes this screen's main-popup state through GamePlayer first, then opens the lobby.
    /// </summary>
    void OnBackButtonClicked(System.Object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.CloseMainPopup(DGDEFINE.PLAYERSTATE_COMBATMAIN);
        MainApp.instance.GamePlayer.OpenLobby();
    }

    /// <summary>
    /// Uses the sibling z check: on Android the Escape key, and on other non-iPhone platforms the
    /// Backspace key, triggers the back handler and a button sound. It does nothing if a visible
    /// child of the GLUIColorLayer parent has a smaller z than this popup. Nothing happens on
    /// iPhone or when the parent is another type.
    /// </summary>
    public void Update()
    {
        #region Android
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;

                    for (int i = 0; i < layer.childrenCount; i++)
                    {
                        if (layer.ChildAt(i).visible == false)
                            continue;
                        if (transform.position.z > layer.ChildAt(i).transform.position.z)
                            return;
                    }
                    OnBackButtonClicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        #endregion
        #region Desktop
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // The desktop path listens for Backspace here, not Escape as on Android.
            if (Input.GetKeyUp(KeyCode.Backspace))
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;

                    for (int i = 0; i < layer.childrenCount; i++)
                    {
                        if (layer.ChildAt(i).visible == false)
                            continue;
                        if (transform.position.z > layer.ChildAt(i).transform.position.z)
                            return;
                    }
                    OnBackButtonClicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        #endregion
    }

	#region Rsc Management
	#endregion

	#region Sound
	#endregion

	#region Callback
	/// <summary>
	/// Runs after the slide-out move finishes and calls Close(10).
	/// </summary>
	void OnCloseAniFinished(System.Object sender, System.EventArgs e) {
		Close(10);
	}

	/// <summary>
	/// Moves the popup left by the full virtual screen width over 0.2 seconds, then closes it
	/// through OnCloseAniFinished.
	/// </summary>
	void OnCloseButton_Clicked(System.Object sender, System.EventArgs e) {
		GLMoveBy act = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		act.Finished += OnCloseAniFinished;
		RunAction(act);
	}

	/// <summary>
	/// Makes this popup visible again only when the sender is a GLUIPopup.
	/// </summary>
	void OnSubPopup_Closed(System.Object sender, System.EventArgs e) {
		if(sender is GLUIPopup)
			visible = true;
	}
	#endregion

	#region Extern Control
	/// <summary>
	/// Creates the popup through GLUtil.CreateComponent rather than a constructor.
	/// </summary>
	public static UICombatMain Create() {
		return GLUtil.CreateComponent<UICombatMain>();
	}
	#endregion
	#endregion
}
