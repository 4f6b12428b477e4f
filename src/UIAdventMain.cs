/*
 * Builds a 1920x1080 adventure popup and loads its list from the server. OnAwake creates the
 * background, board, a column of seven weekday bars, the goods bar, the title and the back button
 * once. InitAdventMain must run after that, since it uses the goods bar and day bars; it marks
 * today's bar and sends the list request. That reply filters entries by stage spec and then chains
 * a stage request, whose success fills the board layer. The back button and the Escape/Backspace
 * key both close main popup 3 and open combat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAdventMain : GLUIPopup
{
    #region Constant Definitions
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
    #endregion

    #region Member Variables

    private GLUIButton m_btnBack;
    private UILayerAdventBoard m_layerAdvent;
    private List<STRUCT_ADVENT_LIST> m_listAdvent;
    private UILayerGoodsBar m_layerGoodsBar;

    private GLUILabel m_labelTitle;

    private GLUISprite[] m_sprDayBar;

    #endregion

    // UIAdventMain을 작성한다.
    public UIAdventMain()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        m_listAdvent = new List<STRUCT_ADVENT_LIST>();

        GLUISprite background = GLUISprite.Create();
        background.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
        // Dividing the target size by the sprite's native size makes it fill the content area
        // exactly; a 960-wide frame gets x scale 2.
        background.SetScale(kContentWidth / background.contentSize.x, kContentHeight / background.contentSize.y);
        AddChild(background);

        GLUISprite Board = GLUISprite.Create();
        Board.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), "board_advent_list");
        Board.SetScale(1820 / Board.contentSize.x, 860 / Board.contentSize.y);
        Board.SetPosition(52, 110);
        AddChild(Board);

        // The fields are still null on the first OnAwake, so each block builds its widget exactly
        // once.
        if (m_layerAdvent == null)
        {
            m_layerAdvent = UILayerAdventBoard.Create();
            m_layerAdvent.SetPosition(510, 110);
            AddChild(m_layerAdvent);
        }

        if (m_sprDayBar == null)
        {
            // Bar i sits at y = 890 - 115*i, so index 0 is at the top (890) and index 6 at the
            // bottom (200). Frame names run 101..107 through "10{0}" with i+1. With the
            // right-center anchor, x 470 is each bar's right edge.
            m_sprDayBar = new GLUISprite[7];

            for (int i = 0; i < m_sprDayBar.Length; i++)
            {
                m_sprDayBar[i] = GLUISprite.Create();
                m_sprDayBar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), string.Format("sprite_advent_10{0}_disable", i + 1));
                m_sprDayBar[i].SetAnchor(1f, 0.5f);
                m_sprDayBar[i].SetPosition(470, 890 - (i * 115));
                m_sprDayBar[i].SetScale(390 / m_sprDayBar[i].contentSize.x, 110 / m_sprDayBar[i].contentSize.y);
                AddChild(m_sprDayBar[i]);
            }
        }

        if (m_layerGoodsBar == null)
        {
            m_layerGoodsBar = UILayerGoodsBar.Create();
            m_layerGoodsBar.SetPosition(0, kContentHeight);
            m_layerGoodsBar.SetAnchor(0.0f, 1.0f);
            AddChild(m_layerGoodsBar);
            m_layerGoodsBar.SetUnvisible(51);
        }

        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0.0f, 0.5f);
            m_labelTitle.SetPosition(80, 1034);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2.0f;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_advent");
            AddChild(m_labelTitle);
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            m_btnBack.SetAnchor(0.5f, 0.5f);
            m_btnBack.SetPosition(1823, 1033);
            m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
            m_btnBack.Clicked += new EventHandler(OnBackButtonClicked);
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }
    }

    public void InitAdventMain()
    {
        if (MainApp.instance.GamePlayer.GetStepTutorialClear(4) == 0)
        {
            MainApp.instance.GamePlayer.OpenTutorial(54);
        }

        // This uses m_layerGoodsBar and m_sprDayBar, so it throws a null reference if OnAwake has
        // not run.
        m_layerGoodsBar.InitGoodsBar();

        AudioManager.instance.PlayBgm("music_map_1");
        // Subtracts 32400 seconds before converting, then shifts DayOfWeek (Sunday = 0) so Monday
        // maps to 0. For example, Wednesday is 3, giving index 2 and frame
        // "sprite_advent_103_active". Sunday gives -1, which wraps to 6, the bottom bar.
        int dayOfWeekCount = ((int)DGUTIL.GetLocalDateTime(MainApp.instance.GamePlayer.GetTimeSecond() - 32400).DayOfWeek) - 1;
        if (dayOfWeekCount < 0)
            dayOfWeekCount = 6;
        m_sprDayBar[dayOfWeekCount].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), string.Format("sprite_advent_10{0}_active", dayOfWeekCount + 1));
        HEROAdventListCommand hEROAdventListCommand = new HEROAdventListCommand();

        hEROAdventListCommand.Completed += new EventHandler(OnAdventList_Completed);
        hEROAdventListCommand.Send();

    }

    private void OnAdventList_Completed(object sender, EventArgs e)
    {
        HEROAdventListCommand command = (HEROAdventListCommand)sender;
        Response response = command.response;
        HEROAdventListResponse res = response as HEROAdventListResponse;

        // When the reply is not "true", m_listAdvent keeps its previous contents, but the stage
        // request below is still sent.
        if (res.strSuccess == "true")
        {
            m_listAdvent.Clear();
            for (int i = 0; i < res.listAdvent.Count; i++)
            {
                SPEC_STAGE spec = Singleton<SpecManager>.Instance.GetSpec_Stage(res.listAdvent[i].nAdventID);
                // An entry is kept only if its stage spec exists, has a non-zero stage ID and has
                // flag type 1. Unknown or other-type IDs are dropped silently.
                if (spec != null && spec.nStageID != 0)
                {
                    if (spec.nFlagType == 1)
                        m_listAdvent.Add(res.listAdvent[i]);
                }
            }
        }
        HEROStageGetCommand _command = new HEROStageGetCommand();
        _command.SetScenario(0);
        _command.Completed += new EventHandler(OnHEROStageGetCommandCompleted);
        _command.Send();
    }

    private void OnHEROStageGetCommandCompleted(object sender, EventArgs e)
    {
        HEROStageGetCommand command = (HEROStageGetCommand)sender;
        Response response = command.response;
        HEROStageGetResponse res = response as HEROStageGetResponse;

        if (res.strSuccess == "true")
        {
            // The board gets the filtered list only after both requests have answered and this one
            // succeeded. Otherwise the board is left untouched.
            m_layerAdvent.InitLayer_AdventBoard(m_listAdvent);
        }
    }

    private void OnBackButtonClicked(object sender, System.EventArgs e)
    {
        // Also reached from Update with null sender and args, so this handler must not use either
        // one.
        MainApp.instance.GamePlayer.CloseMainPopup(3);
        MainApp.instance.GamePlayer.OpenCombat();
    }

    public void Update()
    {
        // On Android, Escape acts as back. On every other platform except iPhone, Backspace does.
        // In both cases the popup's parent must be a GLUIColorLayer.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape) == true
                && parent is GLUIColorLayer)
            {
                GLUIColorLayer canvas = parent as GLUIColorLayer;

                for (int i = 0; i < canvas.childrenCount; i++)
                {
                    if (!canvas.ChildAt(i).visible)
                        continue;

                    // Any visible sibling with a smaller z than this popup cancels the key; this
                    // popup's own z is never greater than itself. For example, a visible child at
                    // z -5 against this popup at z 0 returns early.
                    if (base.transform.position.z > canvas.ChildAt(i).transform.position.z) { return; }
                }
                OnBackButtonClicked(null, null);
                // The button plays this sound through SetSound, so the key path plays the same
                // sound by hand.
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer
                && Input.GetKeyUp(KeyCode.Backspace) == true
                && parent is GLUIColorLayer)
        {
            GLUIColorLayer canvas = parent as GLUIColorLayer;

            for (int i = 0; i < canvas.childrenCount; i++)
            {
                if (!canvas.ChildAt(i).visible)
                    continue;

                // Same z test as the Android branch: a visible child of the parent with a lower z
                // blocks the back action.
                if (base.transform.position.z > canvas.ChildAt(i).transform.position.z) { return; }
            }
            OnBackButtonClicked(null, null);
            AudioManager.instance.PlaySfx("btn_common_2");
        }
    }

    private void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    private void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides the popup left by one full virtual screen width over 0.2 seconds, and
        // OnCloseAniFinished closes it once the move ends.
        GLMoveBy slide = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
        slide.Finished += new EventHandler(OnCloseAniFinished);
        RunAction(slide);
    }

    private void OnSubPopup_Closed(object sender, EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            // Only a GLUIPopup sender makes this popup visible again; any other sender changes
            // nothing.
            visible = true;
        }
    }

    public static UIAdventMain Create()
    {
        // OnAwake builds all the children, so InitAdventMain can be called on the returned
        // instance.
        return GLUtil.CreateComponent<UIAdventMain>();
    }
}
