/*
 * Shows the weekday dungeon screen: a background, a board holding the advent list layer, seven day
 * bars, a goods bar, a title and a back button. OnAwake only builds the layout. InitDungeonMain
 * must be called after it to check the tutorial, start music, light today's bar and begin loading.
 * Loading chains two server commands: the advent list is filtered into m_listAdvent, then a stage
 * request is sent, and only a successful stage reply hands the list to the board layer. Back, by
 * button or by key, closes popup 16 and opens the combat screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIDungeonMain : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

    GLUIButton m_btnBack;
    UILayerAdventBoard m_layerAdvent;
    /// <summary>
    /// Filled by OnAdventList_Completed and read by OnHEROStageGetCommandCompleted. It is created
    /// in OnAwake, so it exists before InitDungeonMain runs.
    /// </summary>
    List<STRUCT_ADVENT_LIST> m_listAdvent;
    UILayerGoodsBar m_layerGoodsBar;

    GLUILabel m_labelTitle;
    /// <summary>
    /// Index 0 uses the day_1 frames. InitDungeonMain maps Monday to index 0 and Sunday to index 6.
    /// </summary>
    GLUISprite[] m_sprDayBar;

    public UIDungeonMain()
        : base()
    {

    }

    protected override void OnAwake()
    {
        base.OnAwake();
        SetContentSize(1920, 1080);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        m_listAdvent = new List<STRUCT_ADVENT_LIST>();

        GLUISprite sprBG = GLUISprite.Create();
        sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
        sprBG.SetScale(1920 / sprBG.contentSize.x, 1080 / sprBG.contentSize.y);
        AddChild(sprBG);

        GLUISprite sprOut = GLUISprite.Create();
        sprOut.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), "board_advent_list");
        sprOut.SetScale(1820 / sprOut.contentSize.x, 860 / sprOut.contentSize.y);
        sprOut.SetPosition(52, 110);
        AddChild(sprOut);

        if (m_layerAdvent == null)
        {
            m_layerAdvent = UILayerAdventBoard.Create();
            m_layerAdvent.SetPosition(510, 110);
            AddChild(m_layerAdvent);
        }

        if (m_sprDayBar == null)
        {
            // The seven bars are anchored at their right edge at x 470 and step down by 115 from y
            // 890, so bar 0 sits at 890 and bar 6 at 200. Each is scaled to 390 by 110, which
            // leaves a 5-unit gap between bars.
            m_sprDayBar = new GLUISprite[7];
            for (int i = 0; i < m_sprDayBar.Length; i++)
            {
                m_sprDayBar[i] = GLUISprite.Create();
                m_sprDayBar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), string.Format("sprite_dungeon_day_{0}_disable", i + 1));
                m_sprDayBar[i].SetAnchor(1f, 0.5f);
                m_sprDayBar[i].SetPosition(470, 890 - (i * 115));
                m_sprDayBar[i].SetScale(390 / m_sprDayBar[i].contentSize.x, 110 / m_sprDayBar[i].contentSize.y);
                AddChild(m_sprDayBar[i]);
            }
        }

        if (m_layerGoodsBar == null)
        {
            m_layerGoodsBar = UILayerGoodsBar.Create();
            m_layerGoodsBar.SetPosition(0, 1080);
            m_layerGoodsBar.SetAnchor(0, 1f);
            AddChild(m_layerGoodsBar);
            m_layerGoodsBar.SetUnvisible(51);
        }

        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0f, 0.5f);
            m_labelTitle.SetPosition(80, 1080 - 46);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("요일 던전");
            AddChild(m_labelTitle);
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame((int)GLUIButton.State.Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame((int)GLUIButton.State.Selected, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            m_btnBack.SetAnchor(0.5f, 0.5f);
            m_btnBack.SetPosition(1920 - 97, 1080 - 47);
            m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
            m_btnBack.Clicked += OnBackButtonClicked;
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }
    }

    public void InitDungeonMain()
    {
        // Opens tutorial 55 while tutorial step 5 reports 0. Loading goes on in either case.
        if(MainApp.instance.GamePlayer.GetStepTutorialClear(5) == 0)
        {
            MainApp.instance.GamePlayer.OpenTutorial(55);
        }
        

            m_layerGoodsBar.InitGoodsBar();

        AudioManager.instance.PlayBgm("music_map_1");

        //요일던전 표시
        DateTime localDateTime = DGUTIL.GetLocalDateTime(MainApp.instance.GamePlayer.GetTimeSecond() - 9 * 3600);

        // The time is moved back nine hours before conversion. DayOfWeek counts Sunday as 0, so
        // subtracting 1 gives Monday 0 through Saturday 5 and Sunday -1, and -1 is wrapped to 6.
        // For example, Wednesday (3) gives index 2 and the day_3_active frame.
        int idayOfWeek = (int)localDateTime.DayOfWeek - 1;
        if(idayOfWeek < 0)
        {
            idayOfWeek = 6;
        }

        // Only today's bar is switched to its active frame. The others keep the disable frames set
        // in OnAwake.
        m_sprDayBar[idayOfWeek].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), string.Format("sprite_dungeon_day_{0}_active", idayOfWeek + 1));

        // Starts the load chain. Its handler then sends the stage request.
        HEROAdventListCommand hEROAdventListCommand = new HEROAdventListCommand();
        hEROAdventListCommand.Completed += this.OnAdventList_Completed;
        hEROAdventListCommand.Send();
    }

    /// <summary>
    /// A failed reply leaves m_listAdvent unchanged, which is empty on a first load, and still
    /// sends the stage request. On success an entry is kept only if its nAdventID has a stage spec
    /// with a nonzero nStageID and an nFlagType other than 1. The reply's order is kept.
    /// </summary>
    void OnAdventList_Completed(object sender, EventArgs e)
    {
        HEROAdventListCommand cmd = (HEROAdventListCommand)sender;
        Response res = cmd.response;
        HEROAdventListResponse aDVENTListResponse = res as HEROAdventListResponse;

        if (aDVENTListResponse.strSuccess == "true")
        {
            m_listAdvent.Clear();

            for (int i = 0; i < aDVENTListResponse.listAdvent.Count; i++)
            {
                SPEC_STAGE spec = Singleton<SpecManager>.Instance.GetSpec_Stage(aDVENTListResponse.listAdvent[i].nAdventID);

                if (spec != null && spec.nStageID != 0 && spec.nFlagType != 1)
                {
                    m_listAdvent.Add(aDVENTListResponse.listAdvent[i]);
                }
            }
        }

        HEROStageGetCommand hEROStageGetCommand = new HEROStageGetCommand();
        // The stage request is sent for scenario 0.
        hEROStageGetCommand.SetScenario(0);
        hEROStageGetCommand.Completed += this.OnHEROStageGetCommandCompleted;
        hEROStageGetCommand.Send();
    }

    void OnHEROStageGetCommandCompleted(object sender, EventArgs e)
    {
        //시나리오/스테이지 정보
        HEROStageGetCommand cmd = (HEROStageGetCommand)sender;
        Response res = cmd.response;
        HEROStageGetResponse _HeroStageGetResponse = res as HEROStageGetResponse;
        if (_HeroStageGetResponse.strSuccess == "true")
        {
            // The board is filled only on success. A failure leaves it as it was.
            m_layerAdvent.InitLayer_AdventBoard(m_listAdvent);
        }
    }

    /// <summary>
    /// Closes this screen's main popup (16) and returns to the combat screen.
    /// </summary>
    void OnBackButtonClicked(object sender, EventArgs e)
    {
        MainApp.instance.GamePlayer.CloseMainPopup(16);
        MainApp.instance.GamePlayer.OpenCombat();
    }

    /// <summary>
    /// Handles the hardware back key: Escape on Android, and Backspace on every platform other than
    /// Android and iPhone. The key counts only when the parent is a GLUIColorLayer and no visible
    /// child of that layer has a smaller z than this popup. This way a popup stacked in front keeps
    /// the key. The back handler then runs with null arguments, and the button's click sound is
    /// played here.
    /// </summary>
    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape) && parent is GLUIColorLayer)
            {
                GLUIColorLayer parentLayer = parent as GLUIColorLayer;

                for (int nIndex = 0; nIndex < parentLayer.childrenCount; nIndex++)
                {
                    // The loop also visits this popup, which never blocks itself because its z is
                    // not greater than its own.
                    if (parentLayer.ChildAt(nIndex).visible && transform.position.z > parentLayer.ChildAt(nIndex).transform.position.z)
                    {
                        return;
                    }
                }

                OnBackButtonClicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyUp(KeyCode.Backspace) && parent is GLUIColorLayer)
            {
                GLUIColorLayer parentLayer = parent as GLUIColorLayer;

                for (int nIndex = 0; nIndex < parentLayer.childrenCount; nIndex++)
                {
                    if (parentLayer.ChildAt(nIndex).visible && transform.position.z > parentLayer.ChildAt(nIndex).transform.position.z)
                    {
                        return;
                    }
                }

                OnBackButtonClicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }


    }

    void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Slides the popup left by one virtual screen width over 0.2 seconds, then closes it with
    /// argument 10.
    /// </summary>
    void OnCloseButton_Clicked(object sender, EventArgs e)
    {
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
        action.Finished += OnCloseAniFinished;
        RunAction(action);
    }

    void OnSubPopup_Closed(object sender, EventArgs e)
    {
        // Shows this screen again when a closing child popup reports to it.
        if (sender is GLUIPopup)
            visible = true;
    }

    /// <summary>
    /// Factory that builds the screen through GLUtil.CreateComponent.
    /// </summary>
    public static UIDungeonMain Create() { return GLUtil.CreateComponent<UIDungeonMain>(); }
}
