/*
 * Builds the full-screen scenario map popup: a 1920×1080 root centered on the virtual screen, a
 * scroll view whose container layer holds a stretched background sprite and one button per
 * scenario spec entry, a title label and a back button. OnAwake creates these children.
 * InitScenarioMain must come after it, because it resizes the layer and sprite made there. It then
 * sends a star request whose completion handler writes each scenario's clear value into the
 * buttons. The back button and the hardware back key in Update both close the main popup and open
 * combat.
 */
using UnityEngine;
using System;

public class UIScenarioMain : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	
    public GLUIButton m_btnBack;
	
	private GLUIScrollView m_scrollScenarioBG;
    private GLUILayer m_layerScenarioBG;
    private GLUISprite m_sprScenarioBG;
	private UILayerScenarioButton[] m_layerScenarioButton;
	private GLUILabel m_labelTitle;
	
	private float m_fBGSizeX;
	private float m_fBGSizeY;

    // Default function.
    protected override void OnAwake()
    {
        base.OnAwake();

        // 기본 변수 세팅.
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        // With the anchor at the center, setting the position to half the virtual screen puts the
        // popup's middle at the screen center.
        position = GLScreen.virtualSize * 0.5f;

		m_fBGSizeX = 1920.0f;
		m_fBGSizeY = 1080.0f;
		
		// Each child is created only while its field is still null.
		if (m_layerScenarioBG == null) 
		{
			m_layerScenarioBG = GLUILayer.Create();
			m_layerScenarioBG.SetContentSize( m_fBGSizeX , m_fBGSizeY );
		}
		
		if (m_scrollScenarioBG == null) 
		{
			m_scrollScenarioBG = GLUIScrollView.Create ();
			// The layer is the scroll view's container, so the background and the scenario buttons
			// added to it below scroll together.
			m_scrollScenarioBG.container = m_layerScenarioBG;
			m_scrollScenarioBG.contentSize = new Vector2 (1920.0f, 1080.0f);
			m_scrollScenarioBG.useGUILayout = true;
			m_scrollScenarioBG.springEnabled = false;
			m_scrollScenarioBG.inertiaEnabled = true;
			AddChild (m_scrollScenarioBG);
		}

		if (m_sprScenarioBG == null) 
		{
			m_sprScenarioBG = GLUISprite.Create();
			m_sprScenarioBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_scenario");
			// Stretches the sprite so its frame fills m_fBGSizeX by m_fBGSizeY; a 960×540 frame
			// gives a scale of 2 on each axis.
			m_sprScenarioBG.SetScale(m_fBGSizeX / m_sprScenarioBG.contentSize.x, m_fBGSizeY / m_sprScenarioBG.contentSize.y);
			m_layerScenarioBG.AddChild(m_sprScenarioBG);
		}

		int index = 0;
		// The array is sized to the spec count and filled in the order the dictionary's values
		// enumerate, so index i is the i-th scenario seen, not its ID.
		m_layerScenarioButton = new UILayerScenarioButton[Singleton<SpecManager>.Instance.GetSpec_ScenarioList().Count];
		foreach (SPEC_SCENARIO sp in Singleton<SpecManager>.Instance.GetSpec_ScenarioList().Values)
		{
			m_layerScenarioButton[index] = UILayerScenarioButton.Create();
			m_layerScenarioButton [index].SetPosition (sp.vecPosition.x, sp.vecPosition.y);
			// Passing false here is the only difference from how the start-hero popup sets up the
			// same buttons.
			m_layerScenarioButton [index].initLayer_ScenarioButton (sp, false);
			m_layerScenarioBG.AddChild (m_layerScenarioButton [index]);
			index++;
		}

		if (m_labelTitle == null) 
		{
			m_labelTitle = GLUILabel.Create ();
			m_labelTitle.SetAnchor (0.0f, 0.5f);
			m_labelTitle.SetPosition (34.0f, 1016.0f);
			m_labelTitle.fontSize = 60;
			m_labelTitle.color = DGUTIL.ToColor ("FFEE93");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2;
			m_labelTitle.outlineColor = DGUTIL.ToColor ("000000");
			m_labelTitle.text = "시나리오";

			AddChild (m_labelTitle);
		}
		
		if (m_btnBack == null) {
			m_btnBack = GLUIButton.Create();

			// 버튼 이미지 설정.
			m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");

			m_btnBack.SetAnchor(0.5f, 0.5f);
			m_btnBack.SetPosition(1823f, 1033.0f);
			// Scales the button to 100×100 units whatever its frame size; a 200×200 frame gives
			// 0.5.
			m_btnBack.SetScale(100f / m_btnBack.contentSize.x, 100f / m_btnBack.contentSize.y);
			
			// 이벤트 핸들러 설정.
			m_btnBack.Clicked += new EventHandler(OnBackButton_Clicked);
			m_btnBack.SetSound("btn_common_2");
			AddChild(m_btnBack);
		}

    }
	
	/// <summary>
	/// Relies on the layer and sprite built in OnAwake. The defaults match the size OnAwake already
	/// used, so calling it with no arguments leaves the layout unchanged.
	/// </summary>
	public void InitScenarioMain(float fSizeX = 1920f, float fSizeY = 1080f)
	{
		if( MainApp.instance.GamePlayer.GetStepTutorialClear(7) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(57);
		}
		
		AudioManager.instance.PlayBgm ("music_map_1");
		
		m_fBGSizeX = fSizeX;
		m_fBGSizeY = fSizeY;

		m_layerScenarioBG.SetContentSize( m_fBGSizeX , m_fBGSizeY );
		m_sprScenarioBG.SetScale(m_fBGSizeX / m_sprScenarioBG.contentSize.x, m_fBGSizeY / m_sprScenarioBG.contentSize.y);
		
		// Star counts arrive asynchronously, and the buttons keep their previous clear values
		// until the handler below runs.
		HEROStageGetStarCommand cmd = new HEROStageGetStarCommand ();
		cmd.Completed += OnHEROStageGetStarCommandCompleted;
		cmd.Send ();
	}

	private void OnHEROStageGetStarCommandCompleted(object sender, EventArgs e) 
	{
		HEROStageGetStarCommand command = (HEROStageGetStarCommand)sender;
		Response response = command.response;
		HEROStageGetStarResponse HEROStageGetStarResponse = response as HEROStageGetStarResponse;
		
		// Only a strSuccess of exactly "true" updates the buttons. A button whose scenario ID is
		// missing from slistStageStar gets 0, so with {3: 2} only the scenario-3 button gets 2.
		if (HEROStageGetStarResponse.strSuccess == "true") {
			for(int i=0; i<m_layerScenarioButton.Length; i++)
			{
				int nGetValue = 0;
				if( HEROStageGetStarResponse.slistStageStar.ContainsKey(m_layerScenarioButton[i].GetScenario().nScenarioID) )
				{
					nGetValue = HEROStageGetStarResponse.slistStageStar[m_layerScenarioButton[i].GetScenario().nScenarioID];
				}
			
				m_layerScenarioButton[i].SetClearValue(nGetValue);
			}
		}
	}

    public void Update()
    {
        // Android's back key is read as Escape, and other platforms use Backspace. On iPhone the
        // flag stays false.
        bool l_backPressed;
        if (Application.platform == RuntimePlatform.Android)
        {
            // 안드로이드 뒤로가기 버튼
            l_backPressed = UnityEngine.Input.GetKeyUp(KeyCode.Escape);
        }
        else
        {
            // iOS를 제외한 플랫폼은 Backspace
            l_backPressed = Application.platform != RuntimePlatform.IPhonePlayer && UnityEngine.Input.GetKeyUp(KeyCode.Backspace);
        }

        if (l_backPressed)
        {
            // The back key only acts while this popup's parent is a GLUIColorLayer; otherwise the
            // press is ignored.
            if (parent is GLUIColorLayer)
            {
                GLUIColorLayer l_colorLayer = parent as GLUIColorLayer;
                for (int i = 0; i < l_colorLayer.childrenCount; i++)
                {
                    // Any visible child of that layer with a smaller z than this popup cancels the
                    // back action. This popup's own z is equal, so it never blocks itself.
                    if (l_colorLayer.ChildAt(i).visible && transform.position.z > l_colorLayer.ChildAt(i).transform.position.z)
                        return;
                }
                // Reuses the button handler, which ignores its arguments, and plays the same sound
                // the back button is set to.
                OnBackButton_Clicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
    }

    // Private function.
    private void OnBackButton_Clicked(object sender, System.EventArgs e)
    {
		MainApp.instance.GamePlayer.CloseMainPopup (2);
		MainApp.instance.GamePlayer.OpenCombat ();
    }

    private void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    private void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides the popup left by one full virtual screen width over 0.2 seconds. Close runs only
        // when the move finishes.
        GLMoveBy l_moveBy = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
        l_moveBy.Finished += new EventHandler(OnCloseAniFinished);
        RunAction(l_moveBy);
    }

    private void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        // Only a GLUIPopup sender makes this popup visible again.
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    public static UIScenarioMain Create()
    {
        return GLUtil.CreateComponent<UIScenarioMain>();
    }
}
