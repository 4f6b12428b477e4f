/*
 * Builds the quest popup with two category tabs, each paired with its own quest board, and fills
 * the boards from spec data and a server quest request. OnAwake lays out every sprite, button and
 * label once. InitQuestMain preloads the boards from specs, resets the tabs so the first is
 * selected, and sends HEROQuestGetCommand. Its completion handler sorts each returned quest onto a
 * board, classifies it as finished, new or active, and lights the "new" badges. The badge counts
 * kept in m_nClearCount are later lowered one at a time through DisAbleNewIcon.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Full-screen popup centred on the virtual screen; Create builds it through
/// GLUtil.CreateComponent, so setup happens in OnAwake rather than the constructor.
/// </summary>
public class UIQuestMain : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	int m_nStageNumber;
	/// <summary>
	/// Tab buttons; the index doubles as userTag and as the index into m_layerQuestBoard,
	/// m_sprNewIcon and m_nClearCount, so all four arrays must stay length 2 and aligned.
	/// </summary>
	GLUIButton[] m_btnCategory = new GLUIButton[2];
	GLUISprite m_sprStageName;
	GLUISprite[] m_sprNewIcon = new GLUISprite[2];
	
	GLUIButton m_btnClose;
	GLUIButton m_btnOpenAchievements;

	UILayerQuestBoard[] m_layerQuestBoard = null;
	GLUILabel m_labelTitle1;
	GLUILabel m_labelTitle2;

	float m_fOffsetX = 400.0f;
	float m_fOffsetY = 140.0f;
	
	/// <summary>
	/// Per-tab number of quests still showing as new; DisAbleNewIcon hides that tab's badge once
	/// its count reaches zero or below.
	/// </summary>
	int[] m_nClearCount = new int [2];
	
	public UIQuestMain()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		m_nStageNumber = 0;

		m_nClearCount[0] = 0;
		m_nClearCount[1] = 0;

		// Content is the full 1920x1080 frame, anchored at its centre and placed at the screen
		// centre, so child positions below are in frame pixels from the bottom-left.
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

        GLUISprite spr_bg_transparent = GLUISprite.Create();
        spr_bg_transparent.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        spr_bg_transparent.SetScale(1920.0f, 1080.0f);
        AddChild(spr_bg_transparent);

		GLUISprite spr_bg = GLUISprite.Create();
        spr_bg.SetPosition(400.0f, 140.0f);
        spr_bg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
        // Dividing a target size by the sprite's native contentSize makes the board exactly
        // 1120x800 whatever the source frame's size; the same pattern sizes every scaled element
        // here.
        spr_bg.SetScale(1120.0f / spr_bg.contentSize.x,
                       800.0f / spr_bg.contentSize.y);
        AddChild(spr_bg);

        GLUISprite spr_bgname = GLUISprite.Create();
        // 848 = 140 + 800 - 92, so the 92-pixel name bar sits flush along the top edge of the
        // 1120x800 board.
        spr_bgname.SetPosition(400.0f, 848.0f);
        spr_bgname.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_name_bar");
        spr_bgname.SetScale(1120.0f / spr_bgname.contentSize.x,
                       92.0f / spr_bgname.contentSize.y);
        AddChild(spr_bgname);

        GLUISprite spr = GLUISprite.Create();
        spr.SetPosition(640.0f, m_fOffsetY + 40.0f);
		spr.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_quest_list");
		spr.SetScale(860.0f / spr.contentSize.x,			
				    660.0f / spr.contentSize.y); 
		AddChild(spr);
        
        for (int i = 0; i < 2; i++)
        {
            m_btnCategory[i] = GLUIButton.Create();
            // Tabs stack downward from the top of the board: i = 0 lands at y 740 and i = 1 at y
            // 640.
            m_btnCategory[i].SetPosition(m_fOffsetX + 20.0f, m_fOffsetY + 600.0f - (i * 100));
            m_btnCategory[i].SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnCategory[i].SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnCategory[i].SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnCategory[i].SetScale(216.0f / m_btnCategory[i].contentSize.x,
                                    86.0f / m_btnCategory[i].contentSize.y);
            m_btnCategory[i].userTag = i;
            m_btnCategory[i].Clicked += onCategorybuttonClicked;
            m_btnCategory[i].text = Singleton<SpecManager>.Instance.GetText_Value("ui_quest_category_" + (i + 1).ToString());
            m_btnCategory[i].fontSize = 42;
            m_btnCategory[i].label.isOutline = true;
            m_btnCategory[i].label.outlineColor = DGUTIL.ToColor("316a66");
            m_btnCategory[i].label.SetPosition(m_btnCategory[i].contentSize.x / 2, m_btnCategory[i].contentSize.y / 2);
            AddChild(m_btnCategory[i]);
        }

        for(int i = 0; i < m_sprNewIcon.Length; i++)
        {
            m_sprNewIcon[i] = GLUISprite.Create();
            m_sprNewIcon[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_news");
            m_sprNewIcon[i].SetScale(24.0f / m_sprNewIcon[i].contentSize.x, 24.0f / m_sprNewIcon[i].contentSize.y);
            // Places the 24x24 badge near the top-right corner of its 216x86 tab; it reads the
            // tab's position, so the tabs must be created first.
            m_sprNewIcon[i].SetPosition(m_btnCategory[i].position.x + 196, m_btnCategory[i].position.y + 66);
            m_sprNewIcon[i].visible = false;
            AddChild(m_sprNewIcon[i]);
        }

        if(m_btnClose == null)
		{
			m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
			m_btnClose.Clicked += OnBackButtonClicked;
			m_btnClose.SetPosition(1500.0f, 780.0f + m_fOffsetY);
			m_btnClose.SetScale(120.0f / m_btnClose.contentSize.x, 
                                120.0f / m_btnClose.contentSize.y);
            m_btnClose.SetSound("btn_common_2");
			AddChild(m_btnClose);
		}

        // Two labels with the same title text are stacked two pixels apart: this outlined darker
        // one underneath and the light, unoutlined one added after it, giving a layered title.
        if(m_labelTitle1 == null)
        {
            m_labelTitle1 = GLUILabel.Create();
            m_labelTitle1.SetPosition(960, 906);
            m_labelTitle1.SetAnchor(0.5f, 0.5f);
            m_labelTitle1.fontSize = 60;
            m_labelTitle1.color = DGUTIL.ToColor("d97133");
            m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_quest_title");
            m_labelTitle1.isOutline = true;
            m_labelTitle1.outlineColor = DGUTIL.ToColor("9d4b1a");
            AddChild(m_labelTitle1);
        }

        if (m_labelTitle2 == null)
        {
            m_labelTitle2 = GLUILabel.Create();
            m_labelTitle2.SetPosition(960, 908);
            m_labelTitle2.SetAnchor(0.5f, 0.5f);
            m_labelTitle2.fontSize = 60;
            m_labelTitle2.color = DGUTIL.ToColor("ffee93");
            m_labelTitle2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_quest_title");
            AddChild(m_labelTitle2);
        }

		// Both boards share one position and start hidden; only the board of the selected tab is
		// made visible.
		m_layerQuestBoard = new UILayerQuestBoard[2];

        for (int i = 0; i < 2; i++)
        {
            if (m_layerQuestBoard[i] == null)
            {
                m_layerQuestBoard[i] = UILayerQuestBoard.Create();
                m_layerQuestBoard[i].SetPosition(m_fOffsetX + 260.0f, m_fOffsetY + 60.0f);
                m_layerQuestBoard[i].visible = false;
                AddChild(m_layerQuestBoard[i]);
            }
        }

        m_btnOpenAchievements = GLUIButton.Create();

        m_btnOpenAchievements.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "button_mission_googleicon_normal");
        m_btnOpenAchievements.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "button_mission_googleicon_normal");
        m_btnOpenAchievements.SetPosition(500, 894);
        m_btnOpenAchievements.SetAnchor(0.5f, 0.5f);
        m_btnOpenAchievements.Clicked += OnOpenAchievements_Clicked;
        AddChild(m_btnOpenAchievements);

        m_btnOpenAchievements.visible = true;
    }
	
	void OnBackButtonClicked(object sender, System.EventArgs e)
    {
        // Closes this popup and returns to the lobby; Update calls this with null arguments for
        // the hardware back key.
        MainApp.instance.GamePlayer.CloseMainPopup(5);
        MainApp.instance.GamePlayer.OpenLobby();
    }

    void OnOpenAchievements_Clicked(object sender, System.EventArgs e)
    {
        Singleton<GooglePlayManager>.Instance.OpenAchievements();
    }
    public void Update()
    {
        // Treats Escape on Android and Backspace on other non-iPhone platforms as the back button;
        // on iPhone nothing happens.
        if(Application.platform == RuntimePlatform.Android)
        {
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                if(parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;
                    
                    for(int i=0; i< layer.childrenCount; i++)
                    {
                        if( layer.ChildAt(i).visible == false )
                            continue;
                        
                        // If any visible child of the parent layer has a lower z than this popup,
                        // the key is ignored, so only the popup with the lowest z among visible
                        // siblings responds; if the parent isn't a GLUIColorLayer the key does
                        // nothing.
                        if( this.transform.position.z > layer.ChildAt(i).transform.position.z )
                            return;
                    }
                    
                    OnBackButtonClicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if(Input.GetKeyUp(KeyCode.Backspace))
            {
                if(parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;
                    
                    for(int i=0; i< layer.childrenCount; i++)
                    {
                        if( layer.ChildAt(i).visible == false )
                            continue;
                        
                        if( this.transform.position.z > layer.ChildAt(i).transform.position.z )
                            return;
                    }
                    
                    OnBackButtonClicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }
	private void onCategorybuttonClicked(object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
            // Clears every tab and hides every board first, so exactly one tab and one board end
            // up active.
            foreach(var btn in m_btnCategory)
            {
                btn.label.outlineColor = DGUTIL.ToColor("316a66");
                btn.selected = false;
            }

            foreach(var board in m_layerQuestBoard)
            {
                board.visible = false;
            }

			GLUIButton btn2 = sender as GLUIButton;
            // userTag was set to the loop index in OnAwake, so it picks the matching tab and
            // board.
            int nTag = btn2.userTag;
			m_btnCategory[nTag].label.outlineColor = DGUTIL.ToColor("000000");
            m_btnCategory[nTag].SetRegularColor(0, DGUTIL.ToColor("ffffff"));
            m_btnCategory[nTag].selected = true;
            m_layerQuestBoard[nTag].visible = true;
		}
		else
		{
			DGDEFINE.LOG(" onCategorybuttonClicked Sender Error ");
		}

	}
	public void InitQuestMain()
	{
		// Opens the tutorial while tutorial step 9 isn't marked clear.
		if(MainApp.instance.GamePlayer.GetStepTutorialClear(9) == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(59);
		}

        // Preloads both boards with every spec entry whose nQuestNumber is 1, passing no server
        // data; type 1 goes to the first board and any other type to the second.
        SortedList<int, SPEC_QUEST> lst = Singleton<SpecManager>.Instance.GetSpecList_Quest();
        for(int i=0; i < lst.Count; i++)
        {
            if(lst.Values[i].nQuestNumber == 1)
            {
                if (lst.Values[i].nQuestType == 1)
                {
					m_layerQuestBoard[0].AddQuest(lst.Values[i], null, false);
                }
                else
                {
					m_layerQuestBoard[1].AddQuest(lst.Values[i], null, false);
                }
            }
        }

        // Resets selection, board visibility, badges and badge counts before selecting the first
        // tab, so a repeat call starts from a known state.
        for(int i = 0; i < 2; ++i)
        {
            m_btnCategory[i].selected = false;
            m_layerQuestBoard[i].visible = false;
            m_sprNewIcon[i].visible = false;
            m_nClearCount[i] = 0;
        }

        m_btnCategory[0].selected = true;
        m_layerQuestBoard[0].visible = true;
        
        // The rest of the setup happens asynchronously in OnHEROQuestGetCommandCompleted.
        HEROQuestGetCommand cmd = new HEROQuestGetCommand();
        cmd.Completed += OnHEROQuestGetCommandCompleted;
        cmd.Send();
	}

    void OnHEROQuestGetCommandCompleted(object sender, System.EventArgs e)
    {
        HEROQuestGetCommand cmd = (HEROQuestGetCommand)sender;
        Response response = cmd.response;

        HEROQuestGetResponse res = response as HEROQuestGetResponse;
        // Only a strSuccess of exactly "true" updates anything; on any other value the boards keep
        // just the spec entries added in InitQuestMain.
        if (res.strSuccess == "true")
        {

            int[] nActiveCount = new int[2];
            int[] nNewCount = new int[2];
            int[] nFinishCount = new int[2];

            nActiveCount[0] = 0;
            nActiveCount[1] = 0;

            nNewCount[0] = 0;
            nNewCount[1] = 0;

            nFinishCount[0] = 0;
            nFinishCount[1] = 0;

            for(int i=0; i<res.arrayQuest.Length; i++)
            {
                int nRewardNum = 0;
                int nClearNum = 0;

                if (res.arrayQuest[i].nDailyFlag == 1)
                {
                    // A daily quest whose reset time is earlier than the player's current time
                    // counts as reset, so its reward and clear grades are treated as 0.
                    if (res.arrayQuest[i].nResetTime < MainApp.instance.GamePlayer.GetTimeSecond())
                    {
                        nRewardNum = 0;
                        nClearNum = 0;
                    }
                    else
                    {
                        nRewardNum = res.arrayQuest[i].nRewardGrade;
                        nClearNum = res.arrayQuest[i].nClearGrade;
                    }
                }
                else
                {
                    nRewardNum = res.arrayQuest[i].nRewardGrade;
                    nClearNum = res.arrayQuest[i].nClearGrade;
                }

                bool bIsEndGrade = false;

                // Looks for the spec of the next unrewarded grade; for example, reward grade 2
                // looks up grade 3, and if no grade 3 exists it falls back to grade 2 and marks
                // the quest as at its end grade.
                SPEC_QUEST quest = Singleton<SpecManager>.Instance.GetSpec_Quest(res.arrayQuest[i].nQuestID, nRewardNum + 1);

                if (quest == null)
                {
                    quest = Singleton<SpecManager>.Instance.GetSpec_Quest(res.arrayQuest[i].nQuestID, nRewardNum);
                    bIsEndGrade = true;
                }

                // Daily quests go to the first board and all others to the second; each quest
                // counts as finished if at its end grade, new if it has more clears than rewards
                // (clear 3 > reward 2), and active otherwise.
                if (res.arrayQuest[i].nDailyFlag == 1)
                {
                    m_layerQuestBoard[0].AddQuest(quest, res.arrayQuest[i], bIsEndGrade);
                    if (bIsEndGrade == true)
                    {
                        ++nFinishCount[0];
                    }
                    else if (nClearNum > nRewardNum)
                    {
                        ++nNewCount[0];
                    }
                    else
                    {
                        ++nActiveCount[0];
                    }
                }
                else
                {
                    m_layerQuestBoard[1].AddQuest(quest, res.arrayQuest[i], bIsEndGrade);
                    if (bIsEndGrade == true)
                    {
                        ++nFinishCount[1];
                    }
                    else if (nClearNum > nRewardNum)
                    {
                        ++nNewCount[1];
                    }
                    else
                    {
                        ++nActiveCount[1];
                    }
                }
            }

            // A tab's badge is shown, and its count stored, only when that board has at least one
            // new quest; otherwise the zero set in InitQuestMain remains.
            if (nNewCount[0] > 0)
            {
                m_nClearCount[0] = nNewCount[0];
                m_sprNewIcon[0].visible = true;
            }

            if (nNewCount[1] > 0)
            {
                m_sprNewIcon[1].visible = true;
                m_nClearCount[1] = nNewCount[1];
            }

            // Passes each board the three counts gathered above so it can order its quests.
            m_layerQuestBoard[0].QuestSort(nFinishCount[0], nActiveCount[0], nNewCount[0]);
            m_layerQuestBoard[1].QuestSort(nFinishCount[1], nActiveCount[1], nNewCount[1]);
        }
    }

    /// <summary>
    /// Daily flag 1 maps to the first tab and any other value to the second; each call lowers that
    /// tab's new count by one.
    /// </summary>
    public void DisAbleNewIcon(int nDailyFlag)
    {
        int nIndex = 0;
        if (nDailyFlag != 1)
        {
            nIndex = 1;
        }

        --m_nClearCount[nIndex];
        if (m_nClearCount[nIndex] <= 0)
        {
            m_sprNewIcon[nIndex].visible = false;
        }
    }

	/// <summary>
	/// Builds the popup as a component so that OnAwake runs its layout.
	/// </summary>
	public static UIQuestMain Create()
	{
		return GLUtil.CreateComponent<UIQuestMain>();
	}
}
