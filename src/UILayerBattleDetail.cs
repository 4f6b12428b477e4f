/*
 * Builds an 810x180 result panel for one hero's battle statistics. It has a background, five
 * caption labels and five value labels in three rows at y 144, 90 and 36, a hero thumbnail, an MVP
 * badge slot and a placeholder hero sprite. OnAwake creates the children once.
 * InitLayer_BattleResult then fills the values from the hero's battle data, or shows dashes when
 * there is none, and hides the placeholder only when a real hero is drawn. SetMVP can be called
 * afterwards to give the empty badge slot its frame and size.
 */
using UnityEngine;

public class UILayerBattleDetail : GLUILayer {

	private GLUISprite		m_sprMainBG;
	private GLUISprite		m_sprChecked;

	private GLUILabel		m_labelKill;
	private GLUILabel		m_labelAssist;
	private GLUILabel		m_labelKillValue;
	private GLUILabel		m_labelAssistValue;

	private GLUILabel		m_labelDeal;
	private GLUILabel		m_labelBeHit;
	private GLUILabel		m_labelDealValue;
	private GLUILabel		m_labelBeHitValue;

	private GLUILabel		m_labelSkill;
	private GLUILabel		m_labelHeal;
	private GLUILabel		m_labelSkillValue;
	private GLUILabel		m_labelHealValue;

	private UIlayerHeroThumbnail	m_HeroImage;
	private GLUISprite		m_sprMVP;
	private GLUISprite		m_sprNoneHero;

	public UILayerBattleDetail() : base() {
	}

	protected override void OnAwake() {
		base.OnAwake();
		// The size must be set first, because the background's position and scale below are
		// computed from contentSize.
		SetContentSize( 810.0f, 180.0f );		

		// The null guards make each child be created and added only once, even if this runs again.
		if ( null == m_sprMainBG ) {

			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( "SCInplay" ), "board_result_detail" );
			m_sprMainBG.SetAnchor( 0.5f, 0.5f );
			m_sprMainBG.SetPosition( contentSize.x/2.0f, contentSize.y/2.0f );
			// The scale factors stretch whatever frame size the atlas holds so it exactly fills
			// the panel. For example, a 405x90 frame gets scale 2 by 2.
			m_sprMainBG.SetScale( contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y );
			AddChild( m_sprMainBG );
		}

		if ( null == m_labelKill ) {

			m_labelKill = GLUILabel.Create();
			// Captions anchor on their left edge, so text grows rightward from x 170 for the left
			// column and x 500 for the right column.
			m_labelKill.SetAnchor( 0.0f, 0.5f );
			m_labelKill.SetPosition( 170.0f, 144.0f );
			m_labelKill.fontSize = 30;
			m_labelKill.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_information_value_1");
			m_labelKill.color = DGUTIL.ToColor("ffedd6");
			m_labelKill.isOutline = true;
			m_labelKill.outlineColor = DGUTIL.ToColor("794623");
			m_labelKill.outlineOffset = 2.0f;
			AddChild( m_labelKill );
		}

		if ( null == m_labelAssist ) {

			m_labelAssist = GLUILabel.Create();
			m_labelAssist.SetAnchor( 0.0f, 0.5f );
			m_labelAssist.SetPosition( 500, 144.0f );
			m_labelAssist.fontSize = 30;
			m_labelAssist.color = DGUTIL.ToColor("ffedd6");
			m_labelAssist.isOutline = true;
			m_labelAssist.outlineColor = DGUTIL.ToColor("794623");
			m_labelAssist.outlineOffset = 2.0f;
			m_labelAssist.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_information_value_2");
			AddChild( m_labelAssist );
		}

		if ( null == m_labelDeal ) {

			m_labelDeal = GLUILabel.Create();
			m_labelDeal.SetAnchor( 0.0f, 0.5f );
			m_labelDeal.SetPosition( 170.0f, 90.0f );
			m_labelDeal.fontSize = 30;
			m_labelDeal.color = DGUTIL.ToColor("ffedd6");
			m_labelDeal.isOutline = true;
			m_labelDeal.outlineColor = DGUTIL.ToColor("794623");
			m_labelDeal.outlineOffset = 2.0f;
			m_labelDeal.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_information_value_3");
			AddChild( m_labelDeal );
		}

		if ( null == m_labelBeHit ) {

			m_labelBeHit = GLUILabel.Create();
			m_labelBeHit.SetAnchor( 0.0f, 0.5f );
			m_labelBeHit.SetPosition( 500.0f, 90.0f );
			m_labelBeHit.fontSize = 30;
			m_labelBeHit.color = DGUTIL.ToColor("ffedd6");
			m_labelBeHit.isOutline = true;
			m_labelBeHit.outlineColor = DGUTIL.ToColor("794623");
			m_labelBeHit.outlineOffset = 2.0f;
			m_labelBeHit.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_information_value_4");
			AddChild( m_labelBeHit );
		}

		if ( null == m_labelHeal ) {

			m_labelHeal = GLUILabel.Create();
			m_labelHeal.SetAnchor( 0.0f, 0.5f );
			m_labelHeal.SetPosition( 170.0f, 36.0f );
			m_labelHeal.fontSize = 30;
			m_labelHeal.color = DGUTIL.ToColor("ffedd6");
			m_labelHeal.isOutline = true;
			m_labelHeal.outlineColor = DGUTIL.ToColor("794623");
			m_labelHeal.outlineOffset = 2.0f;
			m_labelHeal.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_information_value_5");
			AddChild( m_labelHeal );
		}

		if ( null == m_labelKillValue ) {

			m_labelKillValue = GLUILabel.Create();
			// Values anchor on their right edge, so numbers of any length end flush at x 440 for
			// the left column and x 770 for the right column, on the same row as their caption.
			m_labelKillValue.SetAnchor( 1.0f, 0.5f );
			m_labelKillValue.SetPosition( 440.0f, 144.0f );
			m_labelKillValue.fontSize = 30;			
			m_labelKillValue.color = DGUTIL.ToColor("ffffff");
			AddChild( m_labelKillValue );
		}

		if ( null == m_labelAssistValue ) {

			m_labelAssistValue = GLUILabel.Create();
			m_labelAssistValue.SetAnchor( 1.0f, 0.5f );
			m_labelAssistValue.SetPosition( 770.0f, 144.0f );
			m_labelAssistValue.fontSize = 30;			
			m_labelAssistValue.color = DGUTIL.ToColor("ffffff");
			AddChild( m_labelAssistValue );
		}

		if ( null == m_labelDealValue ) {

			m_labelDealValue = GLUILabel.Create();
			m_labelDealValue.SetAnchor( 1.0f, 0.5f );
			m_labelDealValue.SetPosition( 440.0f, 90.0f );
			m_labelDealValue.fontSize = 30;			
			m_labelDealValue.color = DGUTIL.ToColor("ffffff");
			AddChild( m_labelDealValue );
		}

		if ( null == m_labelBeHitValue ) {

			m_labelBeHitValue = GLUILabel.Create();
			m_labelBeHitValue.SetAnchor( 1.0f, 0.5f );
			m_labelBeHitValue.SetPosition( 770.0f, 90.0f );
			m_labelBeHitValue.fontSize = 30;			
			m_labelBeHitValue.color = DGUTIL.ToColor("ffffff");
			AddChild( m_labelBeHitValue );
		}

		if ( null == m_labelHealValue ) {

			m_labelHealValue = GLUILabel.Create();
			m_labelHealValue.SetAnchor( 1.0f, 0.5f );
			m_labelHealValue.SetPosition( 440.0f, 36.0f );
			m_labelHealValue.fontSize = 30;			
			m_labelHealValue.color = DGUTIL.ToColor("ffffff");
			AddChild( m_labelHealValue );
		}

		if ( null == m_HeroImage) {

			m_HeroImage = UIlayerHeroThumbnail.Create();
			AddChild( m_HeroImage );
		}

		if( null == m_sprMVP ) {
			m_sprMVP = GLUISprite.Create();
			// No frame is assigned here, so the badge stays blank until SetMVP gives it one.
			m_sprMVP.SetPosition(38.0f,160.0f);
			AddChild( m_sprMVP );
		}

		m_sprNoneHero = GLUISprite.Create();
		m_sprNoneHero.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( "SCshop" ), "sprite_shop_hero_0" );
		// Sized to 140x180, the same box the hero thumbnail is scaled to later, so it fills that
		// area while no hero is shown.
		m_sprNoneHero.SetScale(140.0f/m_sprNoneHero.contentSize.x, 180.0f/m_sprNoneHero.contentSize.y);
		AddChild( m_sprNoneHero );
	}

	public void InitLayer_BattleResult(UILayerHero layerHero) {
		// A missing hero, missing battle data or nMaxHP of zero all count as "no data". Only the
		// five values change to "-". The thumbnail, placeholder and tint are left as they were.
		if ( null == layerHero || layerHero.GetBattleData() == null || layerHero.GetBattleData().nMaxHP == 0 ) {
			m_labelKillValue.text = "-";
			m_labelAssistValue.text = "-";
			m_labelDealValue.text = "-";
			m_labelBeHitValue.text = "-";
			m_labelHealValue.text = "-";
			return;
		}

		m_labelKillValue.text = layerHero.GetBattleData().nKillPoint.ToString();
		
		// The assist figure is the number of entries in listAssistPoint, not a stored counter.
		m_labelAssistValue.text = layerHero.GetBattleData().listAssistPoint.Count.ToString();
		
		m_labelDealValue.text = layerHero.GetBattleData().nAttackPoint.ToString();
		
		m_labelBeHitValue.text = layerHero.GetBattleData().nDefensePoint.ToString();
		
		m_labelHealValue.text = layerHero.GetBattleData().nHealValue.ToString();
		
		// The thumbnail is filled before its scale is computed below, because that scale divides
		// by the thumbnail's contentSize.
		m_HeroImage.initLayer_HeroThumbnail( layerHero.tCardData, false, 0, 98);
		m_sprNoneHero.visible = false;

		// Only a value of exactly 1 tints the thumbnail red. Other values do not reset the tint,
		// so a panel that is filled again keeps any earlier red.
		if ( layerHero.GetBattleData().nDeadValue == 1 ) {

			m_HeroImage.nodeColorRGB = DGUTIL.ToColor("ff0000");
		}
		m_HeroImage.SetScale(140.0f/m_HeroImage.contentSize.x, 180.0f/m_HeroImage.contentSize.y);
	}

	public void SetMVP() {

		m_sprMVP.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( "SCInplay" ), "sprite_result_mvp" );
		// The scale is set after the frame, since it divides by the new frame's size to fit a
		// 74x30 box.
		m_sprMVP.SetScale(74.0f/m_sprMVP.contentSize.x, 30.0f/m_sprMVP.contentSize.y);
	}

	/// <summary>
	/// Instances are made through GLUtil.CreateComponent. The `new` hides the base Create so
	/// callers get this type back.
	/// </summary>
	public static new UILayerBattleDetail Create() {
        return GLUtil.CreateComponent<UILayerBattleDetail>();
    }

}
