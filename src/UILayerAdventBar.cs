/*
 * Builds a fixed 348 by 758 panel for one advent stage: background, title, description, remaining
 * time, a reward or hero preview, a play button and a difficulty label. OnAwake creates every
 * control with placeholder text. InitLayer_AdventBar fills them from a SPEC_STAGE and stores an
 * absolute end time in seconds. Update turns that end time into a minutes countdown, and the play
 * button opens the stage-ready popup for the stored stage.
 */
using UnityEngine;
using System;

public class UILayerAdventBar : GLUILayer {

	private GLUISprite	m_sprMainBG;
	public GLUIButton	m_btnClick;
	private UILayerSimpleInfo	m_layerReward;
	private GLUILabel	m_labelTitle;
	private GLUILabel	m_labeDescription;
	private GLUILabel	m_labelJoin1;
	private GLUILabel	m_labelJoin2;

	private GLUILabel	m_labelRemainDate;
	private GLUILabel	m_labelDifficult;

	/// <summary>
	/// Starts as an empty spec so the click handler has a non-null stage even before
	/// InitLayer_AdventBar runs.
	/// </summary>
	private SPEC_STAGE	m_tSpecStage;

	public UILayerHero	m_layerHero;

	/// <summary>
	/// Absolute deadline on the player's seconds clock, not a duration; Update subtracts the
	/// current time from it.
	/// </summary>
	private int		m_nRemineTime;
	/// <summary>
	/// Last displayed remaining minutes, so the label text is rebuilt only when the minute value
	/// changes.
	/// </summary>
	private int		m_nTime;

	public UILayerAdventBar ()	{}
	
	protected override void OnAwake()  {
		base.OnAwake();
		SetContentSize(348.0f, 758.0f);

		m_nRemineTime = 0;
		m_nTime = 0;

		m_tSpecStage = new SPEC_STAGE();

		if(m_sprMainBG == null) {
			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), "board_advent_hero");
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f + 25.0f);
			// Scales the board to 348 by 708, the panel width, and shifts it up 25 units from the
			// centre.
			m_sprMainBG.SetScale(348.0f / m_sprMainBG.contentSize.x, 708.0f / m_sprMainBG.contentSize.y);
			AddChild(m_sprMainBG);	
		}

		if(m_layerReward == null) {
			m_layerReward = UILayerSimpleInfo.Create();
			m_layerReward.SetAnchor(0.5f, 0.0f);
			m_layerReward.SetPosition((348.0f/2.0f), 726.0f - 320.0f);
			AddChild(m_layerReward);
		}

		if(m_labeDescription == null) {
			m_labeDescription = GLUILabel.Create();
			m_labeDescription.SetAnchor(0.5f, 0.5f);
			m_labeDescription.SetPosition(348.0f / 2.0f, 700.0f);
			m_labeDescription.fontSize = 30;
			m_labeDescription.color = DGUTIL.ToColor("FFF4AD");
			m_labeDescription.isOutline = true;
			m_labeDescription.outlineOffset = 1.0f;
			m_labeDescription.outlineColor = DGUTIL.ToColor("000000");
			// Placeholder text; InitLayer_AdventBar replaces it from the stage's text IDs.
			m_labeDescription.text = "ADD VALUE";
			AddChild(m_labeDescription);
		}

		if(m_labelTitle == null) {
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0.5f, 0.5f);
			m_labelTitle.SetPosition(348.0f / 2.0f, 660.0f);
			m_labelTitle.fontSize = 50;
			m_labelTitle.color = DGUTIL.ToColor("FFF4AD");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 1.0f;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.text = "ADD VALUE";
			AddChild(m_labelTitle);
		}

		if(m_labelRemainDate == null) {
			m_labelRemainDate = GLUILabel.Create();
			m_labelRemainDate.SetAnchor(0.5f, 0.5f);
			m_labelRemainDate.SetPosition(196.0f, 266.0f);
			m_labelRemainDate.fontSize = 34;
			m_labelRemainDate.color = DGUTIL.ToColor("AFD1E7");
			m_labelRemainDate.isOutline = true;
			m_labelRemainDate.outlineOffset = 2.0f;
			m_labelRemainDate.outlineColor = DGUTIL.ToColor("000000");
			m_labelRemainDate.text = "ADD VALUE";
			AddChild(m_labelRemainDate);
		}
		if(m_btnClick == null)
		{
			m_btnClick = GLUIButton.Create();
			m_btnClick.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_normal");
			m_btnClick.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_press");
			m_btnClick.SetPosition(30.0f, 90.0f);
			m_btnClick.SetScale(290.0f / m_btnClick.contentSize.x, 140.0f / m_btnClick.contentSize.y);
			// The handler reads m_tSpecStage at click time, so it uses whichever stage was last
			// passed to InitLayer_AdventBar.
			m_btnClick.Clicked += new System.EventHandler(OnClickButton_Clicked);
			m_btnClick.SetSound("btn_play_1");
			AddChild(m_btnClick);	
		}

		// Two labels share the same text: this one is outlined in a darker colour and sits 2 units
		// lower than m_labelJoin2, which is added after it on the same button.
		if(m_labelJoin1 == null) {
			m_labelJoin1 = GLUILabel.Create();
			m_labelJoin1.fontSize = 60;
			m_labelJoin1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_advent_play");
			m_labelJoin1.color = DGUTIL.ToColor("b88337");
			m_labelJoin1.SetAnchor(0.5f, 0.5f);
			m_labelJoin1.SetPosition(m_btnClick.position.x + 145.0f, m_btnClick.position.y + 78.0f);
			m_labelJoin1.isOutline = true;
			m_labelJoin1.outlineColor = DGUTIL.ToColor("8c4f00");
			m_labelJoin1.outlineOffset = 2.0f;
			AddChild(m_labelJoin1);
		}

		if(m_labelJoin2 == null) {
			m_labelJoin2 = GLUILabel.Create();
			m_labelJoin2.fontSize = 60;
			m_labelJoin2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_advent_play");
			m_labelJoin2.color = DGUTIL.ToColor("ffffff");
			m_labelJoin2.SetAnchor(0.5f, 0.5f);
			m_labelJoin2.SetPosition(m_btnClick.position.x + 145.0f, m_btnClick.position.y + 80.0f);
			AddChild(m_labelJoin2);
		}

		if(m_layerHero == null) {
			m_layerHero = UILayerHero.Create();
			m_layerHero.SetAnchor(0.5f, 0.0f);
			m_layerHero.SetPosition(contentSize.x / 2.0f, 350.0f);
			AddChild(m_layerHero);
			// Starts hidden; InitLayer_AdventBar shows either this hero preview or the reward
			// layer, never both.
			m_layerHero.visible = false;
		}

		if(m_labelDifficult == null) {
			m_labelDifficult = GLUILabel.Create();
			m_labelDifficult.fontSize = 30;
			m_labelDifficult.SetAnchor(0.5f, 0.0f);
			m_labelDifficult.SetPosition(contentSize.x / 2.0f, 10.0f);
			m_labelDifficult.isOutline = true;
			m_labelDifficult.outlineOffset = 2.0f;
			m_labelDifficult.outlineColor = DGUTIL.ToColor("000000");
			AddChild(m_labelDifficult);
		}
	}

	public void InitLayer_AdventBar(SPEC_STAGE tStage, int nRemainHour, int nRemainMinute)
	{
		// A null stage or a stage ID of 0 only logs a message, keeping every label and the stored
		// stage as they were.
		if(tStage != null && tStage.nStageID != 0)
		{
			m_tSpecStage = tStage;

			m_labeDescription.text = Singleton<SpecManager>.Instance.GetText_Value(m_tSpecStage.strDescTextID);
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value(m_tSpecStage.strTitleTextID);
			// Shows the remaining time as given until Update computes its first changed minute
			// value.
			m_labelRemainDate.text = string.Format("{0}시간{1}분", nRemainHour, nRemainMinute);
			// For example, 2 hours 30 minutes stores the current second plus 9000.
			m_nRemineTime = MainApp.instance.GamePlayer.GetTimeSecond() + (nRemainHour*60*60) + (nRemainMinute*60);

			// The difficulty text key is built from the stage ID, so stage 12 looks up
			// "difficult_12_textid".
			m_labelDifficult.text = Singleton<SpecManager>.Instance.GetText_Value(string.Format("difficult_{0}_textid", tStage.nStageID));

			if(m_tSpecStage.nFlagType == DGDEFINE.SIMPLEINFO_DATA_TYPE_HERO)
			{
				m_layerHero.visible = true;
				m_layerReward.visible = false;
				STRUCT_CARDDATA tCardData = new STRUCT_CARDDATA();
				// nFlagHeroID is used as a hero ID in this branch and as an item ID in the else
				// branch.
				tCardData.SetHero(Singleton<SpecManager>.Instance.GetSpec_Hero(m_tSpecStage.nFlagHeroID));

				// If no hero spec is found, the hero layer stays visible but uninitialised and the
				// label colours stay as they were.
				if(tCardData.specHero != null && tCardData.specHero.nHeroID != 0)
				{
					tCardData.nCardUID = 1;	//InitHeroLayer에서 0으로 설정하면 레벨이 안나옴.  임시방편
					m_layerHero.visible = true;
					m_layerHero.initHeroLayer(tCardData, 0, 0);
					m_layerHero.SetButtonState(2);

					// The title and difficulty labels take the colour of the hero's grade.
					m_labelTitle.color = DGDEFINE.GetHeroGradeColor(tCardData.specHero.nHeroGrade);
					m_labelDifficult.color = DGDEFINE.GetHeroGradeColor(tCardData.specHero.nHeroGrade);
				}

				// Sets the same board frame OnAwake used; the else branch leaves the background as
				// it is.
				m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCAdvent"), "board_advent_hero");
			}
			else
			{
				m_layerReward.visible = true;
				m_layerHero.visible = false;
				// The reward layer receives the flag type together with the ID, so it can tell
				// which kind of reward to show.
				m_layerReward.initLayer_SimpleInfo(m_tSpecStage.nFlagType, m_tSpecStage.nFlagHeroID);

				SPEC_ITEM spec = Singleton<SpecManager>.Instance.GetSpec_Item(m_tSpecStage.nFlagHeroID);

				if(spec != null && spec.nItemID != 0)
				{
					// For item rewards, the item's grade picks the colour through the same
					// hero-grade colour table.
					m_labelTitle.color = DGDEFINE.GetHeroGradeColor(spec.nGrade);
					m_labelDifficult.color = DGDEFINE.GetHeroGradeColor(spec.nGrade);
				}
			}
		}
		else
		{
			Debug.Log("InitLayer_AdventBar tStage error.");
		}
	}

	public void Update()
	{
		// Integer division truncates toward zero, so anything from 59 seconds left down to 59
		// seconds past the deadline reads as 0 minutes.
		int nRemainTime = m_nRemineTime - MainApp.instance.GamePlayer.GetTimeSecond();
		nRemainTime /= 60;
		// Values below -59 seconds would give negative minutes, so they are clamped to 0.
		if(nRemainTime < 0)
		{
			nRemainTime = 0;
		}

		if(m_nTime != nRemainTime)
		{
			m_nTime = nRemainTime;
			// The minutes are split into hours and minutes, so 90 minutes shows as 1시간30분.
			m_labelRemainDate.text = string.Format("{0}시간{1}분", m_nTime / 60, m_nTime % 60);
		}
	}

	private void OnClickButton_Clicked(object sender, EventArgs e) {
		// Looks up the player's own record for the stage and passes it to the popup along with the
		// spec.
		STRUCT_STAGE stage = MainApp.instance.GamePlayer.GetStageData(m_tSpecStage.nStageID);
		UIStageReady readyPopup = UIStageReady.Create();
		readyPopup.Open();
		readyPopup.InitStageReady(m_tSpecStage, stage);
		// Marks this stage as the current stage, then registers the ready popup as a sub-popup.
		MainApp.instance.GamePlayer.SetCurrentStage(m_tSpecStage);
		MainApp.instance.GamePlayer.AddSubPopup(readyPopup);
	}

	public static UILayerAdventBar Create() {
		return GLUtil.CreateComponent<UILayerAdventBar>();
	}
}
