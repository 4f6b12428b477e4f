/*
 * Builds and fills a fixed-size 610 by 860 hero detail panel out of sprites, labels, buttons and a
 * scroll view. OnAwake creates every widget once and places it at hard-coded coordinates. initData
 * then reads a card record and fills the widgets: the idle animation, the icons, the name, the
 * skill text, seven computed stats and the story text. A story button shows a hidden overlay with
 * a scrollable description, and its close button hides it again. The seven m_nInit fields are
 * shared across initData calls, so each later call shows a "+N" gain over the first stats it saw.
 */
using UnityEngine;
using System;
using LitJson;

public class UILayerHeroInfo : GLUILayer 
{
    /// <summary>
    /// Panel size in layer units; OnAwake passes both to SetContentSize and uses them to stretch
    /// the background sprites.
    /// </summary>
    public const int kContentWidth = 610;
    public const int kContentHeight = 860;

	GLUISprite m_sprBG;

	/// <summary>
	/// Frame list for the hero's idle loop; initData clears and refills it on each call, and
	/// m_aniIdle plays it on m_sprIdleAnimateTarget.
	/// </summary>
	GLSpriteAnimation m_animationIdle;
	/// <summary>
	/// Action that plays the idle frames; initData stops and replaces it only while it is still
	/// running.
	/// </summary>
	GLSpriteAnimate m_aniIdle;

	GLUISprite m_sprIdleAnimateTarget;

	GLUISprite m_sprAttribute;
	GLUISprite m_sprFightType;
	GLUISprite m_sprScenarioMark;
	UILayerHeroStar m_layerStars;

	GLUISprite m_sprFightCode;

	GLUILabel m_labelHeroName;
	GLUILabel m_labelComposeCount;
	GLUILabel m_labelSkillName;
	GLUILabel m_labelSkillTurn;
	GLUILabel m_labelSkillDesc;

	/// <summary>
	/// Stat rows: one caption label, a right-anchored value label and a green left-anchored "+N"
	/// label per stat, sharing a y coordinate.
	/// </summary>
	GLUILabel m_labelAttack;
	GLUILabel m_labelHP;
	GLUILabel m_labelSpeed;
	GLUILabel m_labelFightTypeAttack;
	GLUILabel m_labelFightTypeDefense;
	GLUILabel m_labelElementAttack;
	GLUILabel m_labelElementDefense;

	GLUILabel m_labelAttackValue;
	GLUILabel m_labelHPValue;
	GLUILabel m_labelSpeedValue;
	GLUILabel m_labelFightTypeAttackValue;
	GLUILabel m_labelFightTypeDefenseValue;
	GLUILabel m_labelElementAttackValue;
	GLUILabel m_labelElementDefenseValue;

	GLUILabel m_labelAddAttackValue;
	GLUILabel m_labelAddHPValue;
	GLUILabel m_labelAddSpeedValue;
	GLUILabel m_labelAddFightTypeAttackValue;
	GLUILabel m_labelAddFightTypeDefenseValue;
	GLUILabel m_labelAddElementAttackValue;
	GLUILabel m_labelAddElementDefenseValue;

	GLUIButton m_btnStory;
	GLUILabel m_labelStory;

	/// <summary>
	/// Story overlay widgets; OnAwake creates all of them hidden and only the two story click
	/// handlers toggle them.
	/// </summary>
	GLUISprite m_sprStoryBG;
	GLUILabel m_labelStoryName;
	GLUIScrollView m_scrollStoryText;
	GLUILayer m_layerStoryText;
	GLUILabel m_labelStoryText;
	GLUIButton m_btnStoryClose;
	GLUILabel m_labelStoryCose;

	/// <summary>
	/// Baseline stats taken on the first initData call where each is still zero; later calls
	/// compare against them to fill the "+N" labels.
	/// </summary>
	int m_nInitHPValue;
	int m_nInitAttackValue;
	int m_nInitSpeedValue;
	int m_nInitFTypeAttackValue;
	int m_nInitFTypeDefenseValue;
	int m_nInitElementAttackValue;
	int m_nInitElementDefenseValue;

	/// <summary>
	/// Creates each widget only if its field is null, so running again adds no duplicate children.
	/// Order matters: m_sprBG must exist before m_sprStoryBG is scaled, m_layerStoryText before the
	/// scroll view and story label use it, and m_btnStory before the close button's scale reads it.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
        SetContentSize(kContentWidth, kContentHeight);

		// Clearing the baselines here makes the next initData call record fresh starting stats.
		m_nInitHPValue = 0;
		m_nInitAttackValue = 0;
		m_nInitSpeedValue = 0;
		m_nInitFTypeAttackValue = 0;
		m_nInitFTypeDefenseValue = 0;
		m_nInitElementAttackValue = 0;
		m_nInitElementDefenseValue = 0;

		if(m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "sprite_charecter_detail_image");
			// Stretches the sprite to fill the panel; for example, a 305-wide frame gets an x
			// scale of 610 / 305 = 2.
			m_sprBG.SetScale(contentSize.x / m_sprBG.contentSize.x , contentSize.y / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }
			
		if(m_sprIdleAnimateTarget == null)
		{
			m_sprIdleAnimateTarget = GLUISprite.Create();
			// Bottom-centre anchor, so the hero stands on y 448 and grows upward when initData
			// scales it by 1.5.
			m_sprIdleAnimateTarget.SetAnchor(0.5f, 0f);
			m_sprIdleAnimateTarget.SetPosition(305f, 448f);
			AddChild(m_sprIdleAnimateTarget);
		}

		if(m_animationIdle == null)
        {
			m_animationIdle = new GLSpriteAnimation();
			// Set once here; initData changes only fps and frames, not the loop count.
			m_animationIdle.loopCount = 0;
		}

		if(m_sprFightCode == null)
		{
			m_sprFightCode = GLUISprite.Create();
			m_sprFightCode.SetPosition(500f, 452f);
			AddChild(m_sprFightCode);
		}

		if(m_layerStars == null)
		{
			m_layerStars = UILayerHeroStar.Create();
			m_layerStars.SetAnchor(0.5f, 0.5f);
			m_layerStars.SetPosition(305f, 460f);
			AddChild(m_layerStars);
		}

		if(m_sprAttribute == null)
		{
			m_sprAttribute = GLUISprite.Create();
			m_sprAttribute.SetPosition(30f, 720f);
			AddChild(m_sprAttribute);
		}

		if(m_sprFightType == null)
		{
			m_sprFightType = GLUISprite.Create();
			// Shares m_sprAttribute's position, so the two icons draw in the same spot, with this
			// one added later.
			m_sprFightType.SetPosition(30f, 720f);
			AddChild(m_sprFightType);
		}

		if(m_sprScenarioMark == null)
		{
			m_sprScenarioMark = GLUISprite.Create();
			m_sprScenarioMark.SetPosition(40f, 452f);
			AddChild(m_sprScenarioMark);
		}

		if(m_labelComposeCount == null)
		{
			m_labelComposeCount = GLUILabel.Create();
			// Right-anchored so "+N" text of any length ends at x 570.
			m_labelComposeCount.SetAnchor(1f, 0.5f);
			m_labelComposeCount.SetPosition(570f, 780f);
			m_labelComposeCount.font = DGUTIL.CommonFont("CWCL");
			m_labelComposeCount.color = DGUTIL.ToColor("FBF130");
			m_labelComposeCount.fontSize = 60;
			// Left empty until initData; it is shown only when the card has a compose count above
			// zero.
			m_labelComposeCount.text = string.Empty;
			m_labelComposeCount.isOutline = true;
			m_labelComposeCount.outlineOffset = 2f;
			m_labelComposeCount.outlineColor =  DGUTIL.ToColor("000000");
			AddChild(m_labelComposeCount);
		}
		if(m_labelSkillName == null)
		{
			m_labelSkillName = GLUILabel.Create();
			m_labelSkillName.SetAnchor(0.5f, 0.5f);
			m_labelSkillName.SetPosition(305f, 340f);
			m_labelSkillName.color = DGUTIL.ToColor("FFFFFF");
			m_labelSkillName.fontSize = 30;
			// Placeholder skill text; initData replaces it only when the card has a skill record.
			m_labelSkillName.text = "스킬 이름";
			m_labelSkillName.isOutline = true;
			m_labelSkillName.outlineOffset = 2f;
			m_labelSkillName.outlineColor = DGUTIL.ToColor("3F86B1");
			AddChild(m_labelSkillName);
		}
		if(m_labelSkillTurn == null)
		{
			m_labelSkillTurn = GLUILabel.Create();
			m_labelSkillTurn.SetAnchor(0.5f, 0.5f);
			m_labelSkillTurn.SetPosition(540f, 340f);
			m_labelSkillTurn.color = DGUTIL.ToColor("325D84");
			m_labelSkillTurn.fontSize = 28;
			m_labelSkillTurn.text = "턴 99";
			AddChild(m_labelSkillTurn);
		}
		if(m_labelSkillDesc == null)
		{
			m_labelSkillDesc = GLUILabel.Create();
			m_labelSkillDesc.SetAnchor(0f, 1f);
			m_labelSkillDesc.SetPosition(65f, 312f);
			m_labelSkillDesc.color = DGUTIL.ToColor("325D84");
			m_labelSkillDesc.fontSize = 28;
			m_labelSkillDesc.text = "스킬 설명\n스킬 설명2\n스틸 설명 3";
			AddChild(m_labelSkillDesc);
		}
		if(m_labelHP == null)
		{
			m_labelHP = GLUILabel.Create();
			m_labelHP.SetAnchor(0f, 0.5f);
			m_labelHP.SetPosition(50f, 162f);
			m_labelHP.fontSize = 30;
			m_labelHP.color = DGUTIL.ToColor("FFEDD6");
			m_labelHP.isOutline = true;
			m_labelHP.outlineOffset = 2f;
			m_labelHP.outlineColor = DGUTIL.ToColor("794623");
			// Caption comes from the text table through SpecManager, unlike the attack and speed
			// captions, which are fixed strings.
			m_labelHP.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_hp");
			AddChild(m_labelHP);
		}
		if(m_labelHPValue == null)
		{
			m_labelHPValue = GLUILabel.Create();
			// Value labels are right-anchored at x 250, and the "+N" labels are left-anchored at x
			// 270, leaving a 20-unit gap between number and gain.
			m_labelHPValue.SetAnchor(1f, 0.5f);
			m_labelHPValue.SetPosition(250f, 162f);
			m_labelHPValue.fontSize = 30;
			m_labelHPValue.color = DGUTIL.ToColor("FFFFFF");
			m_labelHPValue.text = "0";
			AddChild(m_labelHPValue);
		}
		if(m_labelAddHPValue == null)
		{
			m_labelAddHPValue = GLUILabel.Create();
			m_labelAddHPValue.SetAnchor(0f, 0.5f);
			m_labelAddHPValue.SetPosition(270f, 162f);
			m_labelAddHPValue.fontSize = 24;
			m_labelAddHPValue.color = DGUTIL.ToColor("67FB49");
			AddChild(m_labelAddHPValue);
		}
		if(m_labelAttack == null)
		{
			m_labelAttack = GLUILabel.Create();
			m_labelAttack.SetAnchor(0f, 0.5f);
			m_labelAttack.SetPosition(50f, 102f);
			m_labelAttack.fontSize = 30;
			m_labelAttack.color = DGUTIL.ToColor("FFEDD6");
			m_labelAttack.isOutline = true;
			m_labelAttack.outlineOffset = 1f;
			m_labelAttack.outlineColor = DGUTIL.ToColor("794623");
			m_labelAttack.text = "공격";
			AddChild(m_labelAttack);
		}
		if(m_labelAttackValue == null)
		{
			m_labelAttackValue = GLUILabel.Create();
			m_labelAttackValue.SetAnchor(1f, 0.5f);
			m_labelAttackValue.SetPosition(250f, 102f);
			m_labelAttackValue.fontSize = 30;
			m_labelAttackValue.color = DGUTIL.ToColor("FFFFFF");
			AddChild(m_labelAttackValue);
		}
		if(m_labelAddAttackValue == null)
		{
			m_labelAddAttackValue = GLUILabel.Create();
			m_labelAddAttackValue.SetAnchor(0f, 0.5f);
			m_labelAddAttackValue.SetPosition(270f, 102f);
			m_labelAddAttackValue.fontSize = 24;
			m_labelAddAttackValue.color = DGUTIL.ToColor("67FB49");
			AddChild(m_labelAddAttackValue);
		}
		if(m_labelSpeed == null)
		{
			m_labelSpeed = GLUILabel.Create();
			m_labelSpeed.SetAnchor(0f, 0.5f);
			m_labelSpeed.SetPosition(50f, 42f);
			m_labelSpeed.fontSize = 30;
			m_labelSpeed.color = DGUTIL.ToColor("FFEDD6");
			m_labelSpeed.isOutline = true;
			m_labelSpeed.outlineOffset = 1f;
			m_labelSpeed.outlineColor = DGUTIL.ToColor("794623");
			m_labelSpeed.text = "공격속도";
			AddChild(m_labelSpeed);
		}
		if(m_labelSpeedValue == null)
		{
			m_labelSpeedValue = GLUILabel.Create();
			m_labelSpeedValue.SetAnchor(1f, 0.5f);
			m_labelSpeedValue.SetPosition(250f, 42f);
			m_labelSpeedValue.fontSize = 30;
			m_labelSpeedValue.color = DGUTIL.ToColor("FFFFFF");
			AddChild(m_labelSpeedValue);
		}
		if(m_labelAddSpeedValue == null)
		{
			m_labelAddSpeedValue = GLUILabel.Create();
			m_labelAddSpeedValue.SetAnchor(0f, 0.5f);
			m_labelAddSpeedValue.SetPosition(270f, 42f);
			m_labelAddSpeedValue.fontSize = 24;
			m_labelAddSpeedValue.color = DGUTIL.ToColor("67FB49");
			AddChild(m_labelAddSpeedValue);
		}
		// Right column uses x 344 for captions, 514 for values and 534 for gains, with rows 40
		// units apart, from 162 down to 42.
		if(m_labelFightTypeAttack == null)
		{
			m_labelFightTypeAttack = GLUILabel.Create();
			m_labelFightTypeAttack.SetAnchor(0f, 0.5f);
			m_labelFightTypeAttack.SetPosition(344f, 162f);
			m_labelFightTypeAttack.fontSize = 24;
			m_labelFightTypeAttack.color = DGUTIL.ToColor("FFEDD6");
			m_labelFightTypeAttack.isOutline = true;
			m_labelFightTypeAttack.outlineOffset = 1f;
			m_labelFightTypeAttack.outlineColor = DGUTIL.ToColor("794623");
			m_labelFightTypeAttack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_fight_att");
			AddChild(m_labelFightTypeAttack);
		}
		if(m_labelFightTypeAttackValue == null)
		{
			m_labelFightTypeAttackValue = GLUILabel.Create();
			m_labelFightTypeAttackValue.SetAnchor(1f, 0.5f);
			m_labelFightTypeAttackValue.SetPosition(514f, 162f);
			m_labelFightTypeAttackValue.fontSize = 24;
			m_labelFightTypeAttackValue.color = DGUTIL.ToColor("FFFFFF");
			AddChild(m_labelFightTypeAttackValue);
		}
		if(m_labelAddFightTypeAttackValue == null)
		{
			m_labelAddFightTypeAttackValue = GLUILabel.Create();
			m_labelAddFightTypeAttackValue.SetAnchor(0f, 0.5f);
			m_labelAddFightTypeAttackValue.SetPosition(534f, 162f);
			m_labelAddFightTypeAttackValue.fontSize = 24;
			m_labelAddFightTypeAttackValue.color = DGUTIL.ToColor("67FB49");
			AddChild(m_labelAddFightTypeAttackValue);
		}
		if(m_labelFightTypeDefense == null)
		{
			m_labelFightTypeDefense = GLUILabel.Create();
			m_labelFightTypeDefense.SetAnchor(0f, 0.5f);
			m_labelFightTypeDefense.SetPosition(344f, 122f);
			m_labelFightTypeDefense.fontSize = 24;
			m_labelFightTypeDefense.color = DGUTIL.ToColor("FFEDD6");
			m_labelFightTypeDefense.isOutline = true;
			m_labelFightTypeDefense.outlineOffset = 1f;
			m_labelFightTypeDefense.outlineColor = DGUTIL.ToColor("794623");
			m_labelFightTypeDefense.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_fight_def");
			AddChild(m_labelFightTypeDefense);
		}
		if(m_labelFightTypeDefenseValue == null)
		{
			m_labelFightTypeDefenseValue = GLUILabel.Create();
			m_labelFightTypeDefenseValue.SetAnchor(1f, 0.5f);
			m_labelFightTypeDefenseValue.SetPosition(514f, 122f);
			m_labelFightTypeDefenseValue.fontSize = 24;
			m_labelFightTypeDefenseValue.color = DGUTIL.ToColor("FFFFFF");
			AddChild(m_labelFightTypeDefenseValue);
		}
		if(m_labelAddFightTypeDefenseValue == null)
		{
			m_labelAddFightTypeDefenseValue = GLUILabel.Create();
			m_labelAddFightTypeDefenseValue.SetAnchor(0f, 0.5f);
			m_labelAddFightTypeDefenseValue.SetPosition(534f, 122f);
			m_labelAddFightTypeDefenseValue.fontSize = 24;
			m_labelAddFightTypeDefenseValue.color = DGUTIL.ToColor("67FB49");
			AddChild(m_labelAddFightTypeDefenseValue);
		}
		if(m_labelElementAttack == null)
		{
			m_labelElementAttack = GLUILabel.Create();
			m_labelElementAttack.SetAnchor(0f, 0.5f);
			m_labelElementAttack.SetPosition(344f, 82f);
			m_labelElementAttack.fontSize = 24;
			m_labelElementAttack.color = DGUTIL.ToColor("FFEDD6");
			m_labelElementAttack.isOutline = true;
			m_labelElementAttack.outlineOffset = 1f;
			m_labelElementAttack.outlineColor = DGUTIL.ToColor("794623");
			m_labelElementAttack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_elemental_att");
			AddChild(m_labelElementAttack);
		}
		if(m_labelElementAttackValue == null)
		{
			m_labelElementAttackValue = GLUILabel.Create();
			m_labelElementAttackValue.SetAnchor(1f, 0.5f);
			m_labelElementAttackValue.SetPosition(514f, 82f);
			m_labelElementAttackValue.fontSize = 24;
			m_labelElementAttackValue.color = DGUTIL.ToColor("FFFFFF");
			AddChild(m_labelElementAttackValue);
		}
		if(m_labelAddElementAttackValue == null)
		{
			m_labelAddElementAttackValue = GLUILabel.Create();
			m_labelAddElementAttackValue.SetAnchor(0f, 0.5f);
			m_labelAddElementAttackValue.SetPosition(534f, 82f);
			m_labelAddElementAttackValue.fontSize = 24;
			m_labelAddElementAttackValue.color = DGUTIL.ToColor("67FB49");
			AddChild(m_labelAddElementAttackValue);
		}
		if(m_labelElementDefense == null)
		{
			m_labelElementDefense = GLUILabel.Create();
			m_labelElementDefense.SetAnchor(0f, 0.5f);
			m_labelElementDefense.SetPosition(344f, 42f);
			m_labelElementDefense.fontSize = 24;
			m_labelElementDefense.color = DGUTIL.ToColor("FFEDD6");
			m_labelElementDefense.isOutline = true;
			m_labelElementDefense.outlineOffset = 1f;
			m_labelElementDefense.outlineColor = DGUTIL.ToColor("794623");
			m_labelElementDefense.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_elemental_def");
			AddChild(m_labelElementDefense);
		}
		if(m_labelElementDefenseValue == null)
		{
			m_labelElementDefenseValue = GLUILabel.Create();
			m_labelElementDefenseValue.SetAnchor(1f, 0.5f);
			m_labelElementDefenseValue.SetPosition(514f, 42f);
			m_labelElementDefenseValue.fontSize = 24;
			m_labelElementDefenseValue.color = DGUTIL.ToColor("FFFFFF");
			AddChild(m_labelElementDefenseValue);
		}
		if(m_labelAddElementDefenseValue == null)
		{
			m_labelAddElementDefenseValue = GLUILabel.Create();
			m_labelAddElementDefenseValue.SetAnchor(0f, 0.5f);
			m_labelAddElementDefenseValue.SetPosition(534f, 42f);
			m_labelAddElementDefenseValue.fontSize = 24;
			m_labelAddElementDefenseValue.color = DGUTIL.ToColor("67FB49");
			AddChild(m_labelAddElementDefenseValue);
		}
		if(m_btnStory == null)
        {
			m_btnStory = GLUIButton.Create();
            m_btnStory.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnStory.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnStory.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnStory.SetAnchor(0f, 0.5f);
            m_btnStory.SetPosition(35f, 409f);
            // Scales the button to 86 by 60 whatever the size of its normal frame; the story label
            // below is centred at x 78, inside that area starting at x 35.
            m_btnStory.SetScale(86f / m_btnStory.contentSize.x ,60f / m_btnStory.contentSize.y);
            // Opens the story overlay; see OnStroyButton_Clicked.
            m_btnStory.Clicked += OnStroyButton_Clicked;
            AddChild(m_btnStory);
        }

		if(m_labelStory == null)
		{
			m_labelStory = GLUILabel.Create();
			m_labelStory.SetAnchor(0.5f, 0.5f);
			m_labelStory.SetPosition(78f, 409f);
			m_labelStory.fontSize = 30;
			m_labelStory.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_des");
			m_labelStory.isOutline = true;
			m_labelStory.outlineOffset = 1f;
			m_labelStory.outlineColor = DGUTIL.ToColor("000000");
			AddChild(m_labelStory);
		}

		if(m_labelHeroName == null)
		{
			m_labelHeroName = GLUILabel.Create();
			m_labelHeroName.SetAnchor(0.5f, 0.5f);
			m_labelHeroName.SetPosition(305f, 409f);
			m_labelHeroName.fontSize = 55;
			m_labelHeroName.text = string.Empty;
			m_labelHeroName.isOutline = true;
			m_labelHeroName.outlineOffset = 2f;
			m_labelHeroName.outlineColor = DGUTIL.ToColor("000000");
			AddChild(m_labelHeroName);
		}

		if(m_sprStoryBG == null)
        {
            m_sprStoryBG = GLUISprite.Create();
			m_sprStoryBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_story");
			// Added after the main widgets, so when made visible it draws over them and hides the
			// stat panel.
			m_sprStoryBG.SetScale(contentSize.x / m_sprBG.contentSize.x , contentSize.y / m_sprBG.contentSize.y);
            AddChild(m_sprStoryBG);
			m_sprStoryBG.visible = false;
        }

		if(m_labelStoryName == null)
		{
			m_labelStoryName = GLUILabel.Create();
			m_labelStoryName.SetAnchor(0.5f, 0.5f);
			m_labelStoryName.SetPosition(305f, 780f);
			m_labelStoryName.fontSize = 64;
			m_labelStoryName.color = DGUTIL.ToColor("864725");
			m_labelStoryName.isOutline = true;
			m_labelStoryName.outlineOffset = 2f;
			m_labelStoryName.outlineColor = DGUTIL.ToColor("000000");

			AddChild(m_labelStoryName);
			m_labelStoryName.visible = false;
		}


		// Not added to this layer directly; it becomes the scroll view's container below, and the
		// story label is its child.
		if(m_layerStoryText == null)
		{
			m_layerStoryText = GLUILayer.Create();
			// Placeholder size; initData resizes its height to fit the story text.
			m_layerStoryText.SetContentSize(500f, 500f);
			m_layerStoryText.visible = false;
		}

		if(m_scrollStoryText == null)
		{
			m_scrollStoryText = GLUIScrollView.Create();
			m_scrollStoryText.SetAnchor(0f, 1f);
			m_scrollStoryText.SetPosition(55f, 660f);
			m_scrollStoryText.container = m_layerStoryText;
			// Visible scroll window of 500 by 500, with its top-left corner at (55, 660) because
			// of the anchor.
			m_scrollStoryText.contentSize = new Vector2(500, 500f);
			m_scrollStoryText.useGUILayout = true;
			m_scrollStoryText.springEnabled = false;
			m_scrollStoryText.inertiaEnabled = true;
			AddChild(m_scrollStoryText);
			m_scrollStoryText.visible = false;
		}

		if(m_labelStoryText == null)
		{
			m_labelStoryText = GLUILabel.Create();
			m_labelStoryText.SetAnchor(0.5f, 1f);
			m_labelStoryText.SetPosition(250f, 660f);
			m_labelStoryText.fontSize = 32;
			m_labelStoryText.color = DGUTIL.ToColor("9D6F34");
			m_labelStoryText.alignment = TextAlignment.Center;
			// Parented to the scrollable layer rather than to this panel, so it moves when the
			// story text is scrolled.
			m_layerStoryText.AddChild(m_labelStoryText);

			m_labelStoryText.visible = false;
		}

		if(m_btnStoryClose == null)
		{
			m_btnStoryClose = GLUIButton.Create();
			m_btnStoryClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnStoryClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnStoryClose.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnStoryClose.SetPosition(140f, 40f);
			// Scale factors use m_btnStory's content size, so m_btnStory must already be created
			// at this point.
			m_btnStoryClose.SetScale(320f / m_btnStory.contentSize.x ,100f / m_btnStory.contentSize.y);
			// Hides the story overlay; see OnStroyCloseButton_Clicked.
			m_btnStoryClose.Clicked += OnStroyCloseButton_Clicked;
			AddChild(m_btnStoryClose);
			m_btnStoryClose.visible = false;
		}

		if(m_labelStoryCose == null)
		{
			m_labelStoryCose = GLUILabel.Create();
			m_labelStoryCose.SetAnchor(0.5f, 0.5f);
			m_labelStoryCose.SetPosition(300f, 90f);
			m_labelStoryCose.fontSize = 50;
			m_labelStoryCose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_close");
			m_labelStoryCose.isOutline = true;
			m_labelStoryCose.outlineOffset = 2f;
			m_labelStoryCose.outlineColor = DGUTIL.ToColor("B15216");

			AddChild(m_labelStoryCose);
			m_labelStoryCose.visible = false;
		}

	}

    /// <summary>
    /// Fills every widget from one card; a null card changes nothing. OnAwake must have run first,
    /// because every field is used without a null check. Calling again with another card redraws
    /// everything, but the stat baselines from the first call stay, so the "+N" labels show the
    /// change since then.
    /// </summary>
    public void initData(STRUCT_CARDDATA tCardData)
    {
        if (tCardData != null)
        {
// Looks up the attack-range record by the hero's fight code; its image name sets the
// m_sprFightCode icon below.
SPEC_ATTACKRANGE tSpecAttackRange = Singleton<SpecManager>.Instance.GetSpec_AttackRange(tCardData.specHero.nFightCode);


			m_layerStars.initLayer(tCardData.nCardGrade);
			// Moves the stars' anchor from the centre set in OnAwake to the bottom-centre, so
			// their bottom edge sits at y 460.
			m_layerStars.SetAnchor(0.5f, 0f);
				m_animationIdle.fps = tCardData.specHero.nHeroImageFps;

			m_animationIdle.ClearFrames();
				// Loads frames numbered from 1 out of the atlas named "SC" plus the image folder;
				// a count of 3 adds frames "<image>_1", "<image>_2" and "<image>_3". A count of
				// zero leaves the animation with no frames.
				for(int i = 0; i < tCardData.specHero.nHeroImageCount; i++)
				{
					m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", tCardData.specHero.strHeroImageFolder)), string.Format("{0}_{1}", tCardData.specHero.strHeroImage, i + 1)));
				}

				// Stops a still-running action from an earlier call so that two animations do not
				// drive the same sprite.
				if(m_aniIdle != null && m_aniIdle.running == true)
				{
					m_aniIdle.Stop();
					m_aniIdle = null;
				}

				// A new action is built only when the field is null; that is on the first call or
				// after the stop above.
				if(m_aniIdle == null)
				{
                    m_aniIdle = GLSpriteAnimate.Create(m_sprIdleAnimateTarget, m_animationIdle);
                    RunAction(m_aniIdle);
				}

			m_sprIdleAnimateTarget.SetScale(1.5f, 1.5f);
			
			m_sprAttribute.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbElementalFileName(tCardData.specHero.nElementalType));
			// Sizes the element icon to 120 by 120 whatever the size of its frame.
			m_sprAttribute.SetScale(120f / m_sprAttribute.contentSize.x, 120f / m_sprAttribute.contentSize.y);
			m_sprFightType.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbFightTypeFileName(tCardData.specHero.nFightType));
			m_sprFightType.SetScale(120f / m_sprAttribute.contentSize.x, 120f / m_sprAttribute.contentSize.y);
			m_sprScenarioMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbScenarioMarkFileName(tCardData.specHero.nScenarioID));
			m_sprScenarioMark.SetScale(70f / m_sprScenarioMark.contentSize.x, 70f / m_sprScenarioMark.contentSize.y);
			m_sprFightCode.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), tSpecAttackRange.strImageName);
			m_sprFightCode.SetScale(70f / m_sprFightCode.contentSize.x, 70f / m_sprFightCode.contentSize.y);
			m_labelHeroName.text = Singleton<SpecManager>.Instance.GetText_Value(tCardData.specHero.strHeroTextID);
			// Name colour depends on the hero's grade, not on the card grade used for the stars.
			m_labelHeroName.color = DGDEFINE.GetHeroGradeColor(tCardData.specHero.nHeroGrade);

			// Compose count is shown as "+N" only when positive; zero or below hides the label.
			if(tCardData.nCardComposeCount > 0)
			{
				m_labelComposeCount.visible = true;
				m_labelComposeCount.text = string.Format("+{0}", tCardData.nCardComposeCount);
			}
			else
			{
				m_labelComposeCount.visible = false;
			}

			if(tCardData.specSkill != null)
			{
				m_labelSkillName.text = Singleton<SpecManager>.Instance.GetText_Value(tCardData.specSkill.strSkillTitleText);
				m_labelSkillTurn.text = string.Format("턴 {0}", tCardData.specSkill.nSkillCoolTime);
				m_labelSkillDesc.text = Singleton<SpecManager>.Instance.GetText_Value(tCardData.specSkill.strSkillDesText);

				// Runs after the description text is set, so it works on the final string.
				DGUTIL.StringSetSize(m_labelSkillDesc, 480);
			}

			int nHp = 0;
			int nAttack = 0;
			int nAttackSpeed = 0;
			int nFTypeAttack = 0;
			int nFTypeDefense = 0;
			int nElementAttack = 0;
			int nElementDefense = 0;

			// Integer maths, with the rate applied as a percentage and then flat item and player
			// bonuses added. For example, base 333 at rate 150 gives 49950 / 100 = 499
			// (truncated); with item 40 and player 10 that is 549. Attack uses the same rule.
			nHp = tCardData.specHero.nStatHP * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(tCardData.specHero.nHeroGrade, tCardData.nCardGrade) / 100 + tCardData.GetItemHP() + MainApp.instance.GamePlayer.GetUserHP();
			nAttack = tCardData.specHero.nStatAttack * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(tCardData.specHero.nHeroGrade, tCardData.nCardGrade) / 100 + tCardData.GetItemAttack() + MainApp.instance.GamePlayer.GetUserAttack();
			// Speed comes from the card alone, with no player bonus.
			nAttackSpeed = tCardData.GetAttackSpeed();
			nFTypeAttack = tCardData.GetItemFightAttack() + MainApp.instance.GamePlayer.GetUserFightTypeAttack();
			nFTypeDefense = tCardData.GetItemFightDefense() + MainApp.instance.GamePlayer.GetUserFightTypeDefense();
			nElementAttack = tCardData.GetItemElementAttack() + MainApp.instance.GamePlayer.GetUserElementAttack();
			nElementDefense = tCardData.GetItemElementDefense() + MainApp.instance.GamePlayer.GetUserElementDefense();

			// A baseline is set only while it is zero, so it keeps the first nonzero value seen.
			// If a stat first comes out as zero, a later call records that later value instead.
			if(m_nInitHPValue == 0)
			{
				m_nInitHPValue = nHp;
			}
			if(m_nInitAttackValue == 0)
			{
				m_nInitAttackValue = nAttack;
			}
			if(m_nInitSpeedValue == 0)
			{
				m_nInitSpeedValue = nAttackSpeed;
			}
			if(m_nInitFTypeAttackValue == 0)
			{
				m_nInitFTypeAttackValue = nFTypeAttack;
			}
			if(m_nInitFTypeDefenseValue == 0)
			{
				m_nInitFTypeDefenseValue = nFTypeDefense;
			}
			if(m_nInitElementAttackValue == 0)
			{
				m_nInitElementAttackValue = nElementAttack;
			}
			if(m_nInitElementDefenseValue == 0)
			{
				m_nInitElementDefenseValue = nElementDefense;
			}

			// Only {0} appears in the format string, so the value label shows the total alone and
			// the difference is shown by the "+N" labels below.
			m_labelAttackValue.text = string.Format("{0}", nAttack, nAttack - m_nInitAttackValue);
			m_labelHPValue.text = string.Format("{0}", nHp, nHp - m_nInitHPValue);
			m_labelSpeedValue.text = string.Format("{0}", nAttackSpeed, nAttackSpeed - m_nInitSpeedValue);
			m_labelFightTypeAttackValue.text = string.Format("{0}", nFTypeAttack, nFTypeAttack - m_nInitFTypeAttackValue);
			m_labelFightTypeDefenseValue.text = string.Format("{0}", nFTypeDefense, nFTypeDefense - m_nInitFTypeDefenseValue);
			m_labelElementAttackValue.text = string.Format("{0}", nElementAttack, nElementAttack - m_nInitElementAttackValue);
			m_labelElementDefenseValue.text = string.Format("{0}", nElementDefense, nElementDefense - m_nInitElementDefenseValue);

			// Gain labels are written only when the stat differs from its baseline. For example, a
			// baseline attack of 120 and a current 150 give "+30". With no difference, the label
			// keeps whatever text it had.
			if(nAttack - m_nInitAttackValue != 0)
			{
				m_labelAddAttackValue.text = string.Format("+{0}", nAttack - m_nInitAttackValue);
			}
			if(nHp - m_nInitHPValue != 0)
			{
				m_labelAddHPValue.text = string.Format("+{0}", nHp - m_nInitHPValue);
			}
			if(nAttackSpeed - m_nInitSpeedValue != 0)
			{
				m_labelAddSpeedValue.text = string.Format("+{0}", nAttackSpeed - m_nInitSpeedValue);
			}
			if(nFTypeAttack - m_nInitFTypeAttackValue != 0)
			{
				m_labelAddFightTypeAttackValue.text = string.Format("+{0}", nFTypeAttack - m_nInitFTypeAttackValue);
			}
			if(nFTypeDefense - m_nInitFTypeDefenseValue != 0)
			{
				m_labelAddFightTypeDefenseValue.text = string.Format("+{0}", nFTypeDefense - m_nInitFTypeDefenseValue);
			}
			if(nElementAttack - m_nInitElementAttackValue != 0)
			{
				m_labelAddElementAttackValue.text = string.Format("+{0}", nElementAttack - m_nInitElementAttackValue);
			}
			if(nElementDefense - m_nInitElementDefenseValue != 0)
			{
				m_labelAddElementDefenseValue.text = string.Format("+{0}", nElementDefense - m_nInitElementDefenseValue);
			}

			// Fills the story overlay with the same name and grade colour as the main name label.
			m_labelStoryName.text = Singleton<SpecManager>.Instance.GetText_Value(tCardData.specHero.strHeroTextID);
			m_labelStoryName.color = DGDEFINE.GetHeroGradeColor(tCardData.specHero.nHeroGrade);
			m_labelStoryText.text = Singleton<SpecManager>.Instance.GetText_Value(tCardData.specHero.strHeroDesTextID);

			// Must run before the next line, which reads the label's height after this call.
			DGUTIL.StringSetSize(m_labelStoryText, 490);

			// Makes the scroll content exactly as tall as the text, so the scroll range matches
			// the story length.
			m_layerStoryText.SetContentSize(500f, m_labelStoryText.contentSize.y);
			m_labelStoryText.SetAnchor(0.5f, 1f);
			// Top-centre anchor placed at the layer's full height, so the first line of the story
			// starts at the top of the scroll content.
			m_labelStoryText.SetPosition(250f, m_layerStoryText.contentSize.y);
		}
    }

	/// <summary>
	/// Shows all seven story overlay widgets at once; they were all created hidden in OnAwake.
	/// </summary>
	void OnStroyButton_Clicked (object sender, EventArgs e)
	{
		m_sprStoryBG.visible = true;
		m_labelStoryName.visible = true;
		m_layerStoryText.visible = true;
		m_scrollStoryText.visible = true;
		m_labelStoryText.visible = true;
		m_btnStoryClose.visible = true;
		m_labelStoryCose.visible = true;
	}


	/// <summary>
	/// Hides the same seven widgets that the story button showed. This leaves the main panel as it
	/// was before the overlay opened.
	/// </summary>
	void OnStroyCloseButton_Clicked (object sender, EventArgs e)
	{
		m_sprStoryBG.visible = false;
		m_labelStoryName.visible = false;
		m_layerStoryText.visible = false;
		m_scrollStoryText.visible = false;
		m_labelStoryText.visible = false;
		m_btnStoryClose.visible = false;
		m_labelStoryCose.visible = false;
	}


	/// <summary>
	/// Factory for the layer; OnAwake does the setup, and callers should use initData afterwards.
	/// </summary>
	public static UILayerHeroInfo Create()
    {
        return GLUtil.CreateComponent<UILayerHeroInfo>() as UILayerHeroInfo;
    }
}
