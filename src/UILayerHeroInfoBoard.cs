/*
 * Builds a fixed 570 by 330 hero card panel in OnAwake and fills it from one card record in
 * initData, so initData needs OnAwake to have run first. OnAwake creates each sprite and label
 * only while its field is still null, so running it again adds no duplicates. The skill text sits
 * in a label inside a container layer shown through a 160-high scroll view, and initData grows
 * that container to fit the text.
 */
using UnityEngine;

public class UILayerHeroInfoBoard : GLUILayer
{
	// Content
	public const int kContentWidth = 570;
	public const int kContentHeight = 330;
	
	private GLUISprite m_sprBG;
	
	//Hp
	private GLUISprite m_sprHP;
	private GLUILabel m_labelHp;
	
	//Attack
	private GLUISprite m_sprAttack;
	private GLUILabel m_labelAttack;
	
	//Speed
	private GLUISprite m_sprSpeed;
	private GLUILabel m_labelSpeed;
	
	//Skill name and image
	private GLUILabel m_labelHeroName;
	private GLUIScrollView m_scrollHeroDescription;
	private GLUILayer m_layerDescription;
	private GLUILabel m_labelHeroDescription;
	
	/**
	 * Constructor
	 */
	public UILayerHeroInfoBoard() : base()
	{
		
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(570, 330);
		
		if(m_sprBG==null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_hero_hp");
			AddChild(m_sprBG);
		}
		if(m_sprHP == null)
		{
			m_sprHP = GLUISprite.Create();
			// The three stat icons share y 196 and step 190 across (28, 218, 408); each value
			// label sits 52 to the right of its icon.
			m_sprHP.SetPosition(28, 196);
			m_sprHP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_hero_hp");
			AddChild(m_sprHP);
		}
		
		if(m_sprAttack == null)
		{
			m_sprAttack = GLUISprite.Create();
			m_sprAttack.SetPosition(218, 196);
			m_sprAttack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_hero_att");
			AddChild(m_sprAttack);
		}
		
		if(m_sprSpeed== null)
		{
			m_sprSpeed = GLUISprite.Create();
			m_sprSpeed.SetPosition(408, 196);
			m_sprSpeed.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_hero_speed");
			AddChild(m_sprSpeed);
		}
		
		if(m_labelHeroName == null)
		{
			m_labelHeroName = GLUILabel.Create();
			m_labelHeroName.SetPosition(282, 290);
			m_labelHeroName.alignment = TextAlignment.Center;
			m_labelHeroName.SetAnchor(0.5f, 0.5f);
			m_labelHeroName.fontSize = 46;
			AddChild(m_labelHeroName);
		}
		
		if(m_labelHp == null)
		{
			m_labelHp = GLUILabel.Create();
			m_labelHp.SetPosition(80, 216);
			m_labelHp.alignment = TextAlignment.Center;
			// Anchor (0, 0.5) makes the position the label's left edge at its vertical middle, so
			// the value grows rightward from x 80.
			m_labelHp.SetAnchor(0, 0.5f);
			m_labelHp.fontSize = 30;
			m_labelHp.color = Color.white;
			AddChild(m_labelHp);
		}
		
		if(m_labelAttack == null)
		{
			m_labelAttack = GLUILabel.Create();
			m_labelAttack.SetPosition(270, 216);
			m_labelAttack.alignment = TextAlignment.Center;
			m_labelAttack.SetAnchor(0, 0.5f);
			m_labelAttack.fontSize = 30;
			m_labelAttack.color = Color.white;
			AddChild(m_labelAttack);
		}
		
		if(m_labelSpeed == null)
		{
			m_labelSpeed = GLUILabel.Create();
			m_labelSpeed.SetPosition(460, 216);
			m_labelSpeed.alignment = TextAlignment.Center;
			m_labelSpeed.SetAnchor(0, 0.5f);
			m_labelSpeed.fontSize = 30;
			m_labelSpeed.color = Color.white;
			AddChild(m_labelSpeed);
		}
		
		//Skill
		if(m_layerDescription == null)
		{
			m_layerDescription = GLUILayer.Create();
			// Starting height only; initData resets it to the text height or 160, whichever is
			// larger.
			m_layerDescription.SetContentSize(540, 300);
		}
		
		if(m_scrollHeroDescription == null)
		{
			m_scrollHeroDescription = GLUIScrollView.Create();
			m_scrollHeroDescription.container = m_layerDescription;
			// The scroll view shows a 540 by 160 window at (20, 20) onto the container set above.
			m_scrollHeroDescription.contentSize = new Vector2(540, 160);
			m_scrollHeroDescription.SetAnchor(0, 0);
			m_scrollHeroDescription.SetPosition(20, 20);
			m_scrollHeroDescription.useGUILayout = true;
			m_scrollHeroDescription.springEnabled = false;
			m_scrollHeroDescription.inertiaEnabled = true;
			AddChild(m_scrollHeroDescription);
		}
		
		if(m_labelHeroDescription == null)
		{
			m_labelHeroDescription = GLUILabel.Create();
			// Anchor (0, 1) makes the position the label's top-left corner, which initData uses to
			// pin the text to the container's top.
			m_labelHeroDescription.SetAnchor(0, 1);
			m_labelHeroDescription.fontSize = 34;
			m_labelHeroDescription.color = Color.white;
			m_layerDescription.AddChild(m_labelHeroDescription);
		}		
	}
	
	public void initData(STRUCT_CARDDATA tCardData)
	{
		// A null record leaves every label as it was.
		if(tCardData!=null){
			m_labelHeroName.text = DGUTIL.StringResize(Singleton<SpecManager>.Instance.GetText_Value(tCardData.specHero.strHeroTextID), 20);
			m_labelHeroName.color = DGDEFINE.GetHeroGradeColor(tCardData.specHero.nHeroGrade);
			
			m_labelHp.text = tCardData.nCardHP.ToString();
			m_labelAttack.text = tCardData.nCardAttack.ToString();
			m_labelSpeed.text = tCardData.nCardSpeed.ToString();
			
			m_labelHeroDescription.text = string.Format("{0}\n{1}", Singleton<SpecManager>.Instance.GetText_Value(tCardData.specSkill.strSkillTitleText), Singleton<SpecManager>.Instance.GetText_Value(tCardData.specSkill.strSkillDesText));
			// StringSetSize with 500 returns the label that is kept here, and its contentSize.y
			// drives the container height below.
			m_labelHeroDescription = DGUTIL.StringSetSize(m_labelHeroDescription, 500);
			// The container never drops below the 160-high scroll window: text 100 high gives a
			// 160 container, text 240 high gives 240 and can scroll.
			if(m_labelHeroDescription.contentSize.y<160){
				m_layerDescription.SetContentSize(540, 160);
			}else
			{
				m_layerDescription.SetContentSize(540, m_labelHeroDescription.contentSize.y);
			}
			// With the top-left anchor, y equal to the container height puts the text's top at the
			// container's top; for a 160 container and 100-high text, 60 stays empty below.
			m_labelHeroDescription.SetPosition(10, m_layerDescription.contentSize.y);
		}
	}
	
	public static UILayerHeroInfoBoard Create()
	{
		return GLUtil.CreateComponent<UILayerHeroInfoBoard>();
	}
}
