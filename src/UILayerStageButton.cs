/*
 * Draws one stage entry: a button with the stage number, up to three clear stars, and the hero
 * that the stage drops. initLayer stores the stage spec and shows only the number, and it makes
 * the button clickable only for stage number 1. SetStageData then applies the player's progress:
 * it shows stars for the clear grade, moves the number to a corner, reveals the drop hero tile and
 * name, and enables the button. Clicking opens the stage ready popup with both the spec and the
 * progress.
 */
using System;
using UnityEngine;
using LitJson;

public class UILayerStageButton : GLUILayer
{
	public const int kContentWidth = 204;
	public const int kContentHeight = 174;
	
	public GLUIButton m_btnStage;
	
	GLUILabel m_labelStageNumber;
	GLUISprite[] m_sprClearStar;
	UILayerSimpleInfo m_layerDropHero;
	GLUISprite m_sprDropHeroName;
	GLUILabel m_labelDropHeroName;
	
	SPEC_STAGE m_tStageData;
	STRUCT_STAGE m_tStage;
	
	public SPEC_STAGE tStageData
	{
		get { return m_tStageData; }
	}
	
	public STRUCT_STAGE tStage
	{
		get { return m_tStage; }
	}
	
	public UILayerStageButton()
	{
	}

	public static UILayerStageButton Create()
	{
		return GLUtil.CreateComponent<UILayerStageButton>();
	}

	protected override void OnAwake ()
	{
		base.OnAwake ();
		
		SetContentSize (kContentWidth, kContentHeight);
		// Empty placeholders keep the tStageData and tStage getters from returning null before
		// initLayer or SetStageData run.
		m_tStageData = new SPEC_STAGE();
		m_tStage = new STRUCT_STAGE();

		if (m_btnStage == null)
		{
			m_btnStage = GLUIButton.Create();
			m_btnStage.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCStage"), "button_stage_normal");
			m_btnStage.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCStage"), "button_stage_press");
			m_btnStage.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCStage"), "button_stage_disable");
			m_btnStage.SetPosition(0f, 30f);
			m_btnStage.Clicked += OnClickButton_Clicked;
			this.AddChild(m_btnStage);
			// Touch stays off until initLayer (for stage number 1) or SetStageData turns it on.
			m_btnStage.touchEnabled = false;
		}


		if (m_sprClearStar == null)
		{
			m_sprClearStar = new GLUISprite[3];
			
			for (int i = 0; i < m_sprClearStar.Length; i++)
			{
				m_sprClearStar[i] = GLUISprite.Create();
				m_sprClearStar[i].SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), "sprite_star");
				m_sprClearStar[i].SetAnchor(0.5f, 0.5f);
				// Stars stack down at x 168: star 0 at y 146, star 1 at 106 and star 2 at 66, each
				// stretched to 40 by 40.
				m_sprClearStar[i].SetPosition (120f + 48f, 146f - 40f * i);
				m_sprClearStar[i].SetScale (40f / m_sprClearStar[i].contentSize.x, 40f / m_sprClearStar[i].contentSize.y);
				m_sprClearStar[i].visible = false;
				AddChild(m_sprClearStar[i]);
			}
		}

		if (m_layerDropHero == null)
		{
			m_layerDropHero = UILayerSimpleInfo.Create();
			// The 130-unit drop hero tile placed at (6, 40) stays hidden until SetStageData
			// reveals it.
			m_layerDropHero.SetPosition (6f, 40f);
			AddChild(m_layerDropHero);
			m_layerDropHero.visible = false;
		}

		if (m_sprDropHeroName == null)
		{
			m_sprDropHeroName = GLUISprite.Create();
			m_sprDropHeroName.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), "sprite_namebar_1");
			m_sprDropHeroName.SetScale (204f / m_sprDropHeroName.contentSize.x, 30f / m_sprDropHeroName.contentSize.y);
			AddChild(m_sprDropHeroName);
			m_sprDropHeroName.visible = false;
		}

		if (m_labelDropHeroName == null)
		{
			m_labelDropHeroName = GLUILabel.Create();
			m_labelDropHeroName.SetAnchor(0.5f, 0.5f);
			m_labelDropHeroName.SetPosition(102f, 15f);
			m_labelDropHeroName.fontSize = 28;
			m_labelDropHeroName.color = DGUTIL.ToColor("FFBB33");
			m_labelDropHeroName.text = "이름";
			AddChild(m_labelDropHeroName);
			m_labelDropHeroName.visible = false;
		}
		
		if (m_labelStageNumber == null)
		{
			m_labelStageNumber = GLUILabel.Create();
			m_labelStageNumber.SetAnchor(0.5f, 0.5f);
			m_labelStageNumber.SetPosition(71f, 24f + 66f);
			m_labelStageNumber.font = DGUTIL.CommonFont("CWCL");
			m_labelStageNumber.fontSize = 55;
			m_labelStageNumber.color = DGUTIL.ToColor("694923");
			m_labelStageNumber.isOutline = true;
			m_labelStageNumber.outlineColor = DGUTIL.ToColor("FFFFFF");
			m_labelStageNumber.outlineOffset = 2f;
			m_labelStageNumber.text = "번호";
			AddChild(m_labelStageNumber);
		}
	}

	public void initLayer(SPEC_STAGE tStageData)
	{		
		// A null spec or a stage ID of 0 is ignored, which leaves the previous stage data in
		// place.
		if (tStageData != null && tStageData.nStageID != 0)
		{
			m_tStageData = tStageData;
			
			m_labelStageNumber.text = string.Format("{0}", m_tStageData.nStageNumber);
		
			SPEC_HERO tDropHeroData = SpecManager.Instance.GetSpec_Hero(m_tStageData.nFlagHeroID);
			
			if (tDropHeroData != null && tDropHeroData.nHeroID != 0)
			{				
				// Fills the hidden hero tile and name now, so SetStageData only has to make them
				// visible; the name colour follows the hero's grade.
				m_layerDropHero.initLayer_SimpleInfo(1, tDropHeroData.nHeroID);
				m_labelDropHeroName.text = SpecManager.Instance.GetText_Value(tDropHeroData.strHeroTextID);
				m_labelDropHeroName.color = DGDEFINE.GetHeroGradeColor(tDropHeroData.nHeroGrade);
			}
			
			// Only stage number 1 becomes clickable from the spec alone; other stages wait for
			// SetStageData.
			if (m_tStageData.nStageNumber == 1)
			{
				m_btnStage.touchEnabled = true;
			}
			
			m_labelStageNumber.visible = true;
			m_layerDropHero.visible = false;
			m_sprDropHeroName.visible = false;
			m_labelDropHeroName.visible = false;
		}
	}
	
	/// <summary>
	/// Returns the same object as the tStageData property.
	/// </summary>
	public SPEC_STAGE GetScenario()
	{
		return m_tStageData;
	}
	
	public void SetStageData(STRUCT_STAGE tStage)
	{
		m_tStage = tStage;
		
		for (int i = 0; i < m_sprClearStar.Length; i++)
		{
			// Stars are only switched on here: a clear grade of 2 shows stars 0 and 1, and any
			// grade of 3 or more shows all three.
			if ( i< tStage.nClearGrade )
			{
				m_sprClearStar[i].visible = true;
			}
		}
		m_labelStageNumber.SetAnchor(0.5f, 0.5f);
		// Restyles the number label to a smaller 35-point style at (41, 150), moving it off the
		// middle of the button where the drop hero tile now appears.
		m_labelStageNumber.SetPosition(41f, 150f);
		m_labelStageNumber.font = DGUTIL.CommonFont("CWCL");
		m_labelStageNumber.fontSize = 35;
		m_labelStageNumber.color = DGUTIL.ToColor("FFFFFF");
		m_labelStageNumber.isOutline = true;
		m_labelStageNumber.outlineColor = DGUTIL.ToColor("000000");
		m_labelStageNumber.outlineOffset = 2f;
		
		m_layerDropHero.visible = true;
		m_sprDropHeroName.visible = true;
		m_labelDropHeroName.visible = true;
		m_btnStage.touchEnabled = true;
	}
	
	public void SetButtonEnabled(bool bBtnEnabled)
	{
		m_btnStage.touchEnabled = bBtnEnabled;
	}
	
	public bool GetButtonEnabled()
	{
		return m_btnStage.touchEnabled;
	}
	
	void OnClickButton_Clicked(object sender, EventArgs e)
	{
		// Passes the spec and progress stored by initLayer and SetStageData, so a click before
		// those calls sends the empty placeholders from OnAwake.
		UIStageReady rdyStage = UIStageReady.Create();
		rdyStage.Open ();
		rdyStage.InitStageReady(m_tStageData, m_tStage);
		MainApp.instance.GamePlayer.SetCurrentStage(m_tStageData);
		MainApp.instance.GamePlayer.AddSubPopup(rdyStage);
	}
}
