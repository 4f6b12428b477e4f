/*
 * A 580x420 main quest panel. OnAwake builds a full-size background button, an action button with
 * caption, a reward icon, and title and progress labels. InitMainQuest fills these from a
 * STRUCT_MAINQUEST. The action button follows the quest's shortcut and tutorial while the quest is
 * uncleared, or requests the reward once cleared. A successful reward hides the panel and asks a
 * UILobbyMain parent to rebuild.
 */
using UnityEngine;

public class UILayerMainQuest : GLUILayer
{
	private GLUISprite m_sprBG;
	private GLUISprite m_sprBG_2;
	private GLUISprite m_sprCharacter;
	private GLUILabel m_labelCharacterName;
	private GLUILabel m_labelText;
	private GLUIButton m_btnMain;
	private GLUIButton m_btnClose;
	private GLUIButton m_btnQuick;
	private GLUILabel m_labelActing;
	private GLUILabel m_labelTitle;
	private UILayerGoodsIcon m_IconGoods;
	/// <summary>
	/// Holds the quest last given to InitMainQuest. OnActingButtonClick reads it, so a non-null
	/// quest must be set before the button can be used.
	/// </summary>
	private STRUCT_MAINQUEST m_tMainQuest;
	private GLUILabel m_labelGoalValue;
	public UILayerMainQuest()
	{
	}
	public STRUCT_MAINQUEST tMainQuest
	{ 
		get
		{
			return m_tMainQuest;
		}
	}
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(580, 420);

		if(m_btnMain == null)
		{
			m_btnMain = GLUIButton.Create();
			m_btnMain.SetRegularSpriteFrame(0,Singleton<TK2DSCManager>.Instance.GetData("SCLobby"),"board_lobby_main_quest");
			// Scaled so the background button covers the whole 580x420 panel.
			m_btnMain.SetScale(580 / m_btnMain.contentSize.x, 420 / m_btnMain.contentSize.y);
			AddChild(m_btnMain);
		}
		
		if(m_btnQuick == null)
		{
			m_btnQuick = GLUIButton.Create();
			m_btnQuick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnQuick.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnQuick.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnQuick.SetScale (320 / m_btnQuick.contentSize.x, 100 / m_btnQuick.contentSize.y);
			// 320 wide starting at x 130, so the button is centred at 290, where the caption is
			// centre-anchored.
			m_btnQuick.SetPosition (130, 12);
			m_btnQuick.Clicked += new System.EventHandler(OnActingButtonClick);
			AddChild(m_btnQuick);
		}

		if(m_labelActing == null)
		{
			m_labelActing = GLUILabel.Create();
			m_labelActing.fontSize = 50;
			m_labelActing.color = DGUTIL.ToColor("ffffff");
			m_labelActing.SetAnchor (0.5f, 0.5f);
			m_labelActing.SetPosition(290, 62);
			m_labelActing.isOutline = true;
			m_labelActing.text ="바로가기 스트링";
			m_labelActing.outlineColor = DGUTIL.ToColor ("b15216");
			m_labelActing.outlineOffset =2;
			AddChild(m_labelActing);
		}


		if(m_IconGoods == null)
		{
			m_IconGoods = UILayerGoodsIcon.Create();
			m_IconGoods.SetPosition(226, 130);
			AddChild(m_IconGoods);
		}

		if(m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.fontSize = 34;
			m_labelTitle.text = "TITLE TEXT";
			m_labelTitle.color = DGUTIL.ToColor ("fcffc5");
			m_labelTitle.SetPosition(290,380);
			m_labelTitle.SetAnchor(0.5f, 0.5f);
			AddChild(m_labelTitle);
		}

		if(m_labelGoalValue == null)
		{
			m_labelGoalValue = GLUILabel.Create();
			m_labelGoalValue.fontSize = 30;
			m_labelGoalValue.text = "CURRENT/GOAL";
			m_labelGoalValue.SetPosition(290,320);
			m_labelGoalValue.SetAnchor(0.5f, 0.5f);
			AddChild(m_labelGoalValue);
		}

	}


	public void InitMainQuest(STRUCT_MAINQUEST tMainQuest)
	{
		// A null quest leaves all fields and labels as they were.
		if (tMainQuest != null)
		{
			m_tMainQuest = tMainQuest;
			// A quest ID of -99 is stored, but the icon and labels are left untouched.
			if(tMainQuest.nQuestID == -99)
			{
				return;
			}
			m_IconGoods.initLayer_GoodsIcon (m_tMainQuest.specMainQuest.nMainQuestRewardType, m_tMainQuest.specMainQuest.nMainQuestRewardValue,m_tMainQuest.specMainQuest.nMainQuestRewardCount);
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value(m_tMainQuest.specMainQuest.strTitle);
			
			// nClearFlag 0 selects the shortcut caption and any other value the confirm caption.
			// The same flag picks the branch in OnActingButtonClick.
			if(tMainQuest.nClearFlag == 0)
			{
				m_labelActing.text = Singleton<SpecManager>.Instance.GetText_Value("ui_story_shortcut");
			}
			else
			{
				m_labelActing.text = Singleton<SpecManager>.Instance.GetText_Value("ui_story_confirm");
			}

			// The subtitle comes first; a value of 3 with a goal of 10 gives "subtitle(3/10)".
			m_labelGoalValue.text = string.Format("{2}({0}/{1})",tMainQuest.nQuestValue,tMainQuest.specMainQuest.nMainQuestValue, Singleton<SpecManager>.Instance.GetText_Value(tMainQuest.specMainQuest.strSubTitle));		
		}
	}
	
	private void OnActingButtonClick(object sender, System.EventArgs e)
	{
		if(m_tMainQuest.nClearFlag == 0)
		{
			// A shortcut is opened only for a positive ID.
			if(m_tMainQuest.specMainQuest != null && m_tMainQuest.specMainQuest.nShortCutID > 0)
			{
				SPEC_SHORTCUT shortCut = Singleton<SpecManager>.Instance.GetSpec_ShortCut(m_tMainQuest.specMainQuest.nShortCutID);
				MainApp.instance.GamePlayer.OpenShortCut(shortCut);
			}

			// Checked separately from the shortcut, so both can open on one click. It uses the
			// first entry of nTutorialID.
			if(m_tMainQuest.nTutorialFlag == 0)
			{
				MainApp.instance.GamePlayer.OpenTutorial(m_tMainQuest.specMainQuest.nTutorialID[0]);
			}
			
		}
		else
		{
			// The achievement is registered before the reward request is sent, whatever the
			// request's result.
			Singleton<GooglePlayManager>.Instance.RegisterAchievements(m_tMainQuest.specMainQuest.strGoogle);

			HEROMainQuestRewardCommand cmd = new HEROMainQuestRewardCommand();
			cmd.Completed += new System.EventHandler(OnCmdRewardCommandCompleted);
			cmd.Send();
		}
	}

	private void OnCmdRewardCommandCompleted(object sender, System.EventArgs e)
	{
		HEROMainQuestRewardCommand cmd = (HEROMainQuestRewardCommand)sender;
		Response res = cmd.response;
		HEROMainQuestRewardResponse resCmd = res as HEROMainQuestRewardResponse;

		if (resCmd.strSuccess == "true")
		{
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(resCmd.arrayRewardGoods);	
			// The panel is hidden and the lobby rebuilt only when the parent is a UILobbyMain;
			// otherwise only the reward popup appears.
			if(parent is UILobbyMain)
			{
				visible = false;
				(parent as UILobbyMain).InitLobbyMain();

				// A positive nOldQuestID opens the second tutorial entry of that earlier quest's
				// spec.
				if(resCmd.nOldQuestID > 0)
				{
					SPEC_MAINQUEST spec = Singleton<SpecManager>.Instance.GetSpec_MainQuest(resCmd.nOldQuestID);
					MainApp.instance.GamePlayer.OpenTutorial(spec.nTutorialID[1]);
				}
				
			}			
		}
		else
		{
			// Failure only logs the error code; the panel stays as it is.
			Debug.Log ("OnCmdRewardCommandCompleted : " + resCmd.nErrorCode);
		}
	}
	
	
	private void OnCloseButtonClick(object sender, System.EventArgs e)
	{
		visible = false;		
	}

	/// <summary>
	/// Hides the base Create so callers get this type, with its children built in OnAwake.
	/// </summary>
	public new static UILayerMainQuest Create()
	{
		return GLUtil.CreateComponent<UILayerMainQuest>();
	}
}
