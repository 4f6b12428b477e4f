/*
 * Builds and drives a full-screen stage-selection popup for the player's current scenario. OnAwake
 * creates the fixed children once: two backgrounds, a scroll view whose container layer holds the
 * stage buttons, a scenario name and image, a goods bar, a title and a back button. InitStageMain
 * must run next. It reads the current scenario, resizes the container, rebuilds one stage button
 * per matching stage spec, and sends a HEROStageGetCommand. The completion handler stores the
 * returned stage records, pushes them into the buttons, enables each following stage and may open
 * a stage-ready popup. Buttons are looked up by userTag, which holds the stage ID, and ID + 1 is
 * treated as the next stage.
 */
using UnityEngine;
using System.IO;
using System.Runtime.CompilerServices;
using System;
using LitJson;
public class UIStageMain : GLUIPopup
{
    /// <summary>
    /// Virtual content size in pixels. It also seeds the container size and places the goods bar
    /// along the top edge.
    /// </summary>
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;

    /// <summary>
    /// Viewport onto m_layerStageBG. That layer is attached as the scroll view's container rather
    /// than added as a child of this popup.
    /// </summary>
    GLUIScrollView m_scrollScenarioBG;
    GLUILayer m_layerStageBG;
    GLUISprite m_sprScenarioBG;
    GLUISprite m_sprBaseBG;
    /// <summary>
    /// Container size. It starts at the content size and is replaced by the scenario's
    /// nStageBGSizeX/Y, and ScrollTo calls use the height to flip the y axis.
    /// </summary>
    float m_fBGSizeX;
    float m_fBGSizeY;
    public SPEC_SCENARIO m_tScenarioData;
    /// <summary>
    /// Stays null until a successful server response. UpdateStageData iterates it, so it must not
    /// be called before that response.
    /// </summary>
    STRUCT_STAGE[] m_arrayStage;
    /// <summary>
    /// Stage ID to open straight after the server response; 0 means none.
    /// </summary>
    int m_nQuckOpenStageID = 0;
    int m_nTutorialID = 0;

    GLUILabel m_labelScenarioName;
    GLUISprite m_sprScenarioImage;

    UILayerGoodsBar m_layerGoodsBar;

    GLUILabel m_labelTitle;
    GLUIButton m_btnBack;

    // ---------------------------------------------------
    // GLUINode
    // ---------------------------------------------------
    protected override void OnAwake()
    {
        base.OnAwake();

        // The popup is centred on the virtual screen, with its anchor at its own centre.
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;
        m_fBGSizeX = kContentWidth;
        m_fBGSizeY = kContentHeight;
        m_tScenarioData = new SPEC_SCENARIO();
        m_nQuckOpenStageID = 0;
        m_nTutorialID = 0;

        // Each child is created only while its field is still null, so running this again reuses
        // existing nodes instead of adding duplicates.
        if (m_sprScenarioBG == null)
        {
            m_sprScenarioBG = GLUISprite.Create();
            AddChild(m_sprScenarioBG);
        }

        if (m_sprBaseBG == null)
        {
            m_sprBaseBG = GLUISprite.Create();
            m_sprBaseBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_stage");
            // Stretches the frame to fill the popup exactly. For example, a 960x540 frame gets
            // scale (2, 2).
            m_sprBaseBG.SetScale(contentSize.x / m_sprBaseBG.contentSize.x, contentSize.y / m_sprBaseBG.contentSize.y);

            AddChild(m_sprBaseBG);
        }

        if (m_layerStageBG == null)
        {
            m_layerStageBG = GLUILayer.Create();
            m_layerStageBG.SetContentSize(m_fBGSizeX, m_fBGSizeY);
        }

        if (m_scrollScenarioBG == null)
        {
            m_scrollScenarioBG = GLUIScrollView.Create();
            m_scrollScenarioBG.container = m_layerStageBG;
            // With anchor (0, 1), the point (480, 860) is the viewport's top-left corner. The
            // 1364x716 viewport then spans x 480 to 1844 and y 144 to 860.
            m_scrollScenarioBG.contentSize = new Vector2(1364, 716);
            m_scrollScenarioBG.useGUILayout = true;
            m_scrollScenarioBG.springEnabled = false;
            m_scrollScenarioBG.inertiaEnabled = true;
            m_scrollScenarioBG.SetAnchor(0f, 1f);
            m_scrollScenarioBG.SetPosition(560 - 80, 1080 - 220);

            AddChild(m_scrollScenarioBG);

        }



        if (m_labelScenarioName == null)
        {
            m_labelScenarioName = GLUILabel.Create();
            m_labelScenarioName.SetAnchor(0.5f, 0.5f);
            m_labelScenarioName.SetPosition(220, 780);
            m_labelScenarioName.fontSize = 70;
            m_labelScenarioName.text = "스테이지";

            AddChild(m_labelScenarioName);
        }

        if (m_sprScenarioImage == null)
        {
            m_sprScenarioImage = GLUISprite.Create();
            m_sprScenarioImage.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_stage");
            m_sprScenarioImage.SetAnchor(0.5f, 0f);
            m_sprScenarioImage.SetPosition(220, 80);
            // Forces the image into a 430x640 box whose bottom centre sits at (220, 80), whatever
            // the frame's own size.
            m_sprScenarioImage.SetScale(430f / m_sprScenarioImage.contentSize.x, 640f / m_sprScenarioImage.contentSize.y);

            AddChild(m_sprScenarioImage);

        }

        if (m_layerGoodsBar == null)
        {
            //New_TOP UI
            m_layerGoodsBar = UILayerGoodsBar.Create();
            m_layerGoodsBar.SetPosition(0, kContentHeight);
            m_layerGoodsBar.SetAnchor(0f, 1f);
            AddChild(m_layerGoodsBar);
            m_layerGoodsBar.SetUnvisible(51);
        }
        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0, 0.5f);
            m_labelTitle.SetPosition(80, 1080 - 46);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = "스테이지";

            AddChild(m_labelTitle);
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();

            m_btnBack.SetRegularSpriteFrame((int)GLUIButton.EActivatedState.Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame((int)GLUIButton.EActivatedState.Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");

            m_btnBack.SetAnchor(0.5f, 0.5f);
            m_btnBack.SetPosition(1823, 1033);
            // Scales the button to 100x100 pixels regardless of its sprite size.
            m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
            m_btnBack.Clicked += OnBackButton_Clicked;
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }

    }

    public void UpdateGoodsbar()
    {
        m_layerGoodsBar.InitGoodsBar();
    }

    /// <summary>
    /// Replaces the stored record with the same stage ID, refreshes its button, then enables the
    /// button for ID + 1 and scrolls to it. If no stored ID matches, nothing changes.
    /// </summary>
    public void UpdateStageData(STRUCT_STAGE tStage)
    {
        for (int i = 0; i < m_arrayStage.Length; i++)
        {
            if (m_layerStageBG.GetChildByUserTag(m_arrayStage[i].nStageID) is UILayerStageButton)
            {
                if (m_arrayStage[i].nStageID == tStage.nStageID)
                {
                    m_arrayStage[i] = tStage;
                    (m_layerStageBG.GetChildByUserTag(m_arrayStage[i].nStageID) as UILayerStageButton).SetStageData(m_arrayStage[i]);

                    if (m_layerStageBG.GetChildByUserTag(m_arrayStage[i].nStageID + 1) is UILayerStageButton)
                    {
                        (m_layerStageBG.GetChildByUserTag(m_arrayStage[i].nStageID + 1) as UILayerStageButton).SetButtonEnabled(true);
                        Vector2 vDestination;
                        vDestination = (m_layerStageBG.GetChildByUserTag(m_arrayStage[i].nStageID + 1) as UILayerStageButton).position;

                        // Converts the button's y into the scroll view's top-based offset. For
                        // example, container height 2000, button y 500 and viewport height 716
                        // give 2000 - 500 - 716 = 784.
                        m_scrollScenarioBG.ScrollTo(vDestination.x, m_fBGSizeY - vDestination.y - m_scrollScenarioBG.contentSize.y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps scenarios 101 to 107 onto tutorial steps 20 to 26 and tutorial IDs 70 to 76, one to
    /// one. Any other scenario returns without a tutorial.
    /// </summary>
    public void OpenGuideTutorial()
    {
        int nTutorialStep = 0;
        int nTutorialId = 0;

        if (m_tScenarioData == null)
            return;

        int nScenarioId = m_tScenarioData.nScenarioID;
        switch (nScenarioId)
        {
            case 101:
                nTutorialStep = 20;
                nTutorialId = 70;
                break;
            case 102:
                nTutorialStep = 21;
                nTutorialId = 71;
                break;
            case 103:
                nTutorialStep = 22;
                nTutorialId = 72;
                break;
            case 104:
                nTutorialStep = 23;
                nTutorialId = 73;
                break;
            case 105:
                nTutorialStep = 24;
                nTutorialId = 74;
                break;
            case 106:
                nTutorialStep = 25;
                nTutorialId = 75;
                break;
            case 107:
                nTutorialStep = 26;
                nTutorialId = 76;
                break;
            default:
                return;
        }

        // The tutorial opens only while its step reports 0, meaning not yet cleared.
        if (MainApp.instance.GamePlayer.GetStepTutorialClear(nTutorialStep) == 0)
        {
            MainApp.instance.GamePlayer.OpenTutorial(nTutorialId);
        }
    }
    public void InitStageMain(int nQuickOpenStageID = 0)
    {
        //BGM 호출
        AudioManager.instance.PlayBgm("music_map_1");
        // Stored before the request is sent so the completion handler can read it.
        m_nQuckOpenStageID = nQuickOpenStageID;

        m_tScenarioData = MainApp.instance.GamePlayer.tCurrentScenario;

        //New_TOP
        m_layerGoodsBar.InitGoodsBar();

        // Must follow the assignment of m_tScenarioData, because the tutorial choice depends on
        // the scenario ID read here.
        OpenGuideTutorial();

        // A null scenario or ID 0 leaves the previous layout in place and sends no request.
        if (m_tScenarioData != null && m_tScenarioData.nScenarioID != 0)
        {
            m_fBGSizeX = m_tScenarioData.nStageBGSizeX;
            m_fBGSizeY = m_tScenarioData.nStageBGSizeY;
            m_layerStageBG.SetContentSize(m_fBGSizeX, m_fBGSizeY);

            // The frame name comes from the scenario ID; scenario 103 selects "BG_inplay_103".
            m_sprScenarioBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), string.Format("BG_inplay_{0}", m_tScenarioData.nScenarioID));
            m_sprScenarioBG.SetScale(contentSize.x / m_sprScenarioBG.contentSize.x, contentSize.y / m_sprScenarioBG.contentSize.y);

            m_labelScenarioName.text = Singleton<SpecManager>.Instance.GetText_Value(m_tScenarioData.strScenarioName);

            // Image
            m_sprScenarioImage.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCScenario"), m_tScenarioData.strImageName);
            m_sprScenarioImage.SetScale(430f / m_sprScenarioImage.contentSize.x, 640f / m_sprScenarioImage.contentSize.y);
            
            // Make Stage Button
            for (int i = m_layerStageBG.childrenCount - 1; i >= 0; i--)
            {
                if (m_layerStageBG.ChildAt(i) is UILayerStageButton)
                {
                    m_layerStageBG.RemoveChild(m_layerStageBG.ChildAt(i), true);
                }
            }

            foreach (SPEC_STAGE tStage in Singleton<SpecManager>.Instance.GetSpec_StageList().Values)
            {
                // Specs with scenario ID 0 are skipped even when the current scenario's ID is
                // itself 0.
                if (tStage.nScenarioID != 0 && tStage.nScenarioID == m_tScenarioData.nScenarioID)
                {
                    UILayerStageButton uiLayerStage = UILayerStageButton.Create();
                    uiLayerStage.SetPosition(tStage.nPositionX, tStage.nPositionY);
                    uiLayerStage.initLayer(tStage);
                    // The stage ID becomes the lookup key for every later GetChildByUserTag call.
                    uiLayerStage.userTag = tStage.nStageID;
                    m_layerStageBG.AddChild(uiLayerStage);

                    // Scrolls once per enabled button, so the last enabled button in the spec
                    // list's enumeration order decides the final position.
                    if (uiLayerStage.GetButtonEnabled())
                    {
                        Vector2 vDestination;
                        vDestination = uiLayerStage.position;
                        m_scrollScenarioBG.ScrollTo(vDestination.x, m_fBGSizeY - vDestination.y - m_scrollScenarioBG.contentSize.y);
                    }

                }
            }

            // The request completes later; stage records and unlocks are applied only in
            // OnHEROStageGetCommandCompleted.
            HEROStageGetCommand cmd = new HEROStageGetCommand();
            cmd.SetScenario(m_tScenarioData.nScenarioID);
            cmd.Completed += new EventHandler(OnHEROStageGetCommandCompleted);
            cmd.Send();
        }
    }

    void OnHEROStageGetCommandCompleted(object sender, EventArgs e)
    {
        HEROStageGetCommand cmd = (HEROStageGetCommand)sender;
        Response response = cmd.response;
        HEROStageGetResponse tResponse = (response as HEROStageGetResponse);
        // -1 means no quick open. nPrevStageID ends as the last next-stage ID unlocked by the
        // returned records.
        int nQuickOpen = -1;
        int nPrevStageID = 0;
        // Success is the literal string "true". Any other value leaves buttons, scroll and popups
        // untouched.
        if (tResponse.strSuccess == "true")
        {
            // set data
            if (tResponse.tStageData != null && tResponse.tStageData.Length > 0)
            {

                m_arrayStage = tResponse.tStageData;
                for (int i = 0; i < tResponse.tStageData.Length; i++)
                {
                    // The quick-open stage qualifies here only if the server returned a record for
                    // it.
                    if (m_nQuckOpenStageID == tResponse.tStageData[i].nStageID)
                        nQuickOpen = m_nQuckOpenStageID;
                    if (m_layerStageBG.GetChildByUserTag(tResponse.tStageData[i].nStageID) is UILayerStageButton)
                    {                        
                        (m_layerStageBG.GetChildByUserTag(tResponse.tStageData[i].nStageID) as UILayerStageButton).SetStageData(tResponse.tStageData[i]);

                        // Every returned record unlocks the button tagged with its ID + 1. Records
                        // for 1001 and 1002 enable 1002 and 1003, leaving nPrevStageID at 1003.
                        if (m_layerStageBG.GetChildByUserTag(tResponse.tStageData[i].nStageID + 1) is UILayerStageButton)
                        {
                            nPrevStageID = tResponse.tStageData[i].nStageID + 1;
                            (m_layerStageBG.GetChildByUserTag(tResponse.tStageData[i].nStageID + 1) as UILayerStageButton).SetButtonEnabled(true);
                            Vector2 vDestination;
                            vDestination = (m_layerStageBG.GetChildByUserTag(tResponse.tStageData[i].nStageID + 1) as UILayerStageButton).position;

                            // Repeated for each unlock, so the view ends on the last stage
                            // enabled.
                            m_scrollScenarioBG.ScrollTo(vDestination.x, m_fBGSizeY - vDestination.y - m_scrollScenarioBG.contentSize.y);
                        }

                    }
                }
            }

            // A quick-open stage without its own record still opens if it is the last unlocked
            // stage or its stage number is 1. This branch expects a button tagged with that ID to
            // exist.
            if (m_nQuckOpenStageID > 0)
            {
                if (m_nQuckOpenStageID == nPrevStageID)
                {
                    nQuickOpen = m_nQuckOpenStageID;
                }
                else
                {
                    if ((m_layerStageBG.GetChildByUserTag(m_nQuckOpenStageID) as UILayerStageButton).tStageData.nStageNumber == 1)
                    {
                        nQuickOpen = m_nQuckOpenStageID;
                    }
                }
            }

            // Opens the ready popup for the chosen button, makes its record the current stage and
            // registers the popup as a sub-popup.
            if (nQuickOpen > 0)
            {
                UIStageReady layerReady = UIStageReady.Create();
                layerReady.Open();
                layerReady.InitStageReady((m_layerStageBG.GetChildByUserTag(nQuickOpen) as UILayerStageButton).tStageData, (m_layerStageBG.GetChildByUserTag(nQuickOpen) as UILayerStageButton).tStage);
                MainApp.instance.GamePlayer.SetCurrentStage((m_layerStageBG.GetChildByUserTag(nQuickOpen) as UILayerStageButton).tStageData);
                MainApp.instance.GamePlayer.AddSubPopup(layerReady);
            }
        }
    }
    /// <summary>
    /// Treats Escape on Android, or Backspace on platforms other than iPhone, as the back button.
    /// It acts only when the parent is a GLUIColorLayer.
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

                    for (int i = 0; i < layer.childrenCount; i++)
                    {
                        if (layer.ChildAt(i).visible == false)
                            continue;

                        // Any visible sibling with a smaller z cancels the action, so only the
                        // popup with the smallest z among visible siblings responds. This popup
                        // compares equal to itself and does not block.
                        if (transform.position.z > layer.ChildAt(i).transform.position.z)
                            return;
                    }

                    // Called directly with null arguments, so the back button's configured click
                    // sound is played by hand afterwards.
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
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

                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }

    /// <summary>
    /// Shows the scenario screen first, then closes this popup.
    /// </summary>
    void OnBackButton_Clicked(object sender, EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenScenario();

        Close(10);
    }

    void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Slides the popup left by one screen width over 0.2 seconds. OnCloseAniFinished then performs
    /// the close.
    /// </summary>
    void OnCloseButton_Clicked(object sender, EventArgs e)
    {
        GLMoveBy aniMove = GLMoveBy.Create(this
                                         , 0.2f
                                         , new Vector2(-GLScreen.virtualSize.x, 0));

        aniMove.Finished += OnCloseAniFinished;

        RunAction(aniMove);
    }

    void OnSubPopup_Closed(object sender, EventArgs e)
    {
        // Visibility is restored only when the sender is a GLUIPopup; other senders are ignored.
        if (sender is GLUIPopup)
        {
            visible = true;
        }

    }

    /// <summary>
    /// OnAwake builds the fixed children; InitStageMain is still needed to load the scenario
    /// content.
    /// </summary>
    public static UIStageMain Create()
    {
        return GLUtil.CreateComponent<UIStageMain>();
    }
}
