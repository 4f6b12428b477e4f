/*
 * Builds and drives one hero card slot used both in formation screens and in battle. OnAwake
 * creates every child sprite, label, gauge and animation once, with the battle widgets hidden.
 * initHeroLayer then binds card data and loads the idle and attack frames, and InitBattleData
 * derives the combat stats and switches the layer into its in-game look via SetIngameLayer. During
 * battle the caller polls IsAbleAttack and IsAbleSkill, resets timers after each action, and
 * applies damage through the BeHit methods, which share GetBeHitDamage and update HP, the gauge
 * and floating labels. Update runs the hit tint countdown and forwards drag-highlight touches to a
 * UIBattleMain parent.
 */
using UnityEngine;



public class UILayerHero : GLUILayer
{
	/// <summary>
	/// Layout box in layer units; child positions, the background scale and the damage label
	/// position are all derived from these two values, so changing them moves everything.
	/// </summary>
	public const int kContentWidth = 220;
	public const int kContentHeight = 240;

	/// <summary>
	/// Created hidden in OnAwake and never shown or filled anywhere in this class.
	/// </summary>
	public GLUILabel m_labelDebug;

	private GLUISprite m_sprBG;
	private GLUISprite m_sprNameBar;
	private GLUISprite m_sprAttribute;
	private GLUISprite m_sprFightType;
	private GLUISprite m_sprFightCode;
	private GLUISprite m_sprSkillCoolTime;

	private GLUISprite m_sprHPGagueBG;
	private GLUISprite m_sprHPGague;
	private GLUISprite m_sprAttackGagueBG;
	private GLUISprite m_sprAttackGague;

	private UILayerHeroStar m_layerStars;
	private GLUIButton m_btnEvent;
	private GLUILabel m_labelHeroName;

	/// <summary>
	/// Null when the slot is empty; InitBattleData, GetFightCode and the skill reset methods read
	/// it without a null check of their own, so they depend on initHeroLayer having bound a card.
	/// </summary>
	private STRUCT_CARDDATA	m_tCardData;
	/// <summary>
	/// Current mirror state; SetReverse compares against it so each real change flips the sprites
	/// exactly once.
	/// </summary>
	private bool	m_bReverse	= false;

	/// <summary>
	/// Combat stats for this hero, created empty in OnAwake and filled by InitBattleData; nMaxHP
	/// staying 0 is how the click handlers tell a formation slot from a battle slot.
	/// </summary>
	private STRUCT_BATTLEDATA	m_tBattleData;

	/// <summary>
	/// Idle animation pair: the frame list, the action that plays it and the sprite it draws on.
	/// Frames are replaced in initHeroLayer each time a card is bound.
	/// </summary>
	private GLSpriteAnimation	m_animationIdle = null;
	private	GLSpriteAnimate		m_aniIdle = null;
	private GLUISprite			m_sprIdleAnimateTarget = null;

	/// <summary>
	/// Attack animation pair; its Finished event drives the switch back to idle through
	/// OnAttackFinished.
	/// </summary>
	private GLSpriteAnimation	m_animationAttack = null;
	private GLSpriteAnimate		m_aniAttack = null;
	private GLUISprite			m_sprAttackAnimateTarget = null;

	/// <summary>
	/// Both must be non-zero for the slot to swap its pressed background in Update and to open the
	/// formation screen on click.
	/// </summary>
	private int	m_nFormationIndex = 0;
	private int	m_nSlotIndex = 0;
	private GLUILabel	m_labelSkillCoolTime;

	/// <summary>
	/// OnRunAnimation plays the attack animation for state 2 and the idle animation for every other
	/// value; OnAttackFinished sets 3.
	/// </summary>
	private int m_nHeroState = 0;				// 히어로 상태

	/// <summary>
	/// Countdown in Update calls for the red hit tint; BeHitHero sets it to 30 and the idle sprite
	/// color is restored when it reaches 0.
	/// </summary>
	private int	m_nBeHitTime = 0;

	/// <summary>
	/// True while the caller reports a drag; it blocks ButtonClicked and enables the highlight
	/// forwarding in Update.
	/// </summary>
	private bool	m_bMoveFlag		= false;
	/// <summary>
	/// Set through SetAutoSkill; a skill hero with this on lets IsAbleSkill return true at zero
	/// cooldown instead of waiting for a manual click.
	/// </summary>
	private bool	m_bAutoSkill	= false;
	/// <summary>
	/// Set only by SetHeroBattle; marks heroes whose skill can be triggered by the player.
	/// </summary>
	private bool	m_bSkillHero	= false;

	/// <summary>
	/// Front skill-ready animation; hidden until the skill cooldown counts down to 0 in
	/// OnAttackCoolTimeReset.
	/// </summary>
	private GLSpriteAnimation	m_animationSkill = null;
	private	GLSpriteAnimate		m_aniSkill = null;
	private GLUISprite			m_sprSkillAnimateTarget = null;

	/// <summary>
	/// Back skill-ready animation drawn behind the hero; its visibility is the flag the skill
	/// methods test before hiding both skill sprites.
	/// </summary>
	private GLSpriteAnimation	m_animationSkillBack = null;
	private	GLSpriteAnimate		m_aniSkillBack = null;
	private GLUISprite			m_sprSkillAnimateTargetBack = null;

	/// <summary>
	/// Index passed to UIBattleMain.SkillHero when the player taps a ready skill hero.
	/// </summary>
	private int m_nHeroIndex = 0;

	/// <summary>
	/// Returns the bound card, or null for an empty slot.
	/// </summary>
	public STRUCT_CARDDATA tCardData
	{
		get { return m_tCardData; }
	}
	
	/// <summary>
	/// Each child is created only when its field is still null, so existing children and their
	/// settings are kept if this runs again; the fixed state fields are reset every time.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		
		// 레이어 사이즈 설정
		SetContentSize(kContentWidth, kContentHeight);

		m_nHeroIndex = 0;

		// 포메이션 인덱스 기본값 설정
		m_nFormationIndex = 0;
		m_nSlotIndex = 0;

		// 히어로 상태 기본값 설정
		m_nHeroState = 0;

		// 배틀 데이터 초기화
		m_tBattleData = new STRUCT_BATTLEDATA();

		// 반전 여부 초기화
		m_bReverse = false;

		// 카드 슬롯 꾸미기
		if(m_sprBG == null)
		{
			// Background is stretched to the full 220-unit width but only 30 units tall, for
			// example a 110x60 frame gets scale (2, 0.5).
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_prop_normal" );

			m_sprBG.SetScale( (float)kContentWidth / (float)m_sprBG.contentSize.x, (float)30 / (float)m_sprBG.contentSize.y );
			AddChild(m_sprBG);
		}

		// Added before the hero sprites so the back skill effect is drawn behind them.
		if(m_sprSkillAnimateTargetBack == null)
		{
			m_sprSkillAnimateTargetBack = GLUISprite.Create();
			m_sprSkillAnimateTargetBack.SetPosition(-30, -10);
			m_sprSkillAnimateTargetBack.visible = false;

			AddChild(m_sprSkillAnimateTargetBack);
		}

		// Four frames at 5 fps, so one pass takes 0.8 seconds; the action is started right away
		// but stays invisible until the skill is ready.
		if(m_animationSkillBack == null)
		{
			m_animationSkillBack = new GLSpriteAnimation();
			m_animationSkillBack.fps = 5.0f;
			m_animationSkillBack.loopCount = 0;

			m_animationSkillBack.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type1_{0}", 1) ) );
			m_animationSkillBack.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type1_{0}", 2) ) );
			m_animationSkillBack.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type1_{0}", 3) ) );
			m_animationSkillBack.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type1_{0}", 4) ) );
		}

		if(m_aniSkillBack == null)
		{
			m_aniSkillBack = GLSpriteAnimate.Create(m_sprSkillAnimateTargetBack, m_animationSkillBack);
			RunAction(m_aniSkillBack);
		}

		// 맞은 시간 기본값  설정
		m_nBeHitTime = 0;

		// Idle and attack sprites share the same bottom-centre anchor at (110, 6) so switching
		// between them does not shift the hero.
		if(m_sprIdleAnimateTarget == null)
		{
			m_sprIdleAnimateTarget = GLUISprite.Create();
			m_sprIdleAnimateTarget.SetPosition(kContentWidth / 2, 6);
			m_sprIdleAnimateTarget.SetAnchor(0.5f, 0);

			AddChild(m_sprIdleAnimateTarget);
		}
		// Frames and fps are filled in later by initHeroLayer because they depend on the card.
		if(m_animationIdle == null)
		{
			m_animationIdle = new GLSpriteAnimation();
			m_animationIdle.loopCount = 0;
		}

		// Loop count 1 differs from the idle loop count 0; the Finished event subscribed in
		// initHeroLayer relies on the attack animation ending.
		if(m_animationAttack == null)
		{
			m_animationAttack = new GLSpriteAnimation();
			m_animationAttack.loopCount = 1;
		}

		if(m_sprAttackAnimateTarget == null)
		{
			m_sprAttackAnimateTarget = GLUISprite.Create();
			m_sprAttackAnimateTarget.SetPosition(kContentWidth / 2, 6);
			m_sprAttackAnimateTarget.SetAnchor(0.5f, 0);

			AddChild(m_sprAttackAnimateTarget);
		}

		// 네임바 생성
		if(m_sprNameBar == null)
		{
			m_sprNameBar = GLUISprite.Create();
			m_sprNameBar.SetPosition(kContentWidth / 2 , 0 );
			m_sprNameBar.SetAnchor( 0.5f, 0 );
			AddChild(m_sprNameBar);
		}

		// 영웅 별
		if(m_layerStars == null)
		{
			m_layerStars = UILayerHeroStar.Create();
			m_layerStars.SetScale(0.5f, 0.5f);
			AddChild(m_layerStars);
		}

		// 영웅 이름
		if(m_labelHeroName == null)
		{
			m_labelHeroName = GLUILabel.Create();
			m_labelHeroName.fontSize = 24;
			AddChild(m_labelHeroName);
		}

		// 디버그 라벨
		if(m_labelDebug == null)
		{
			m_labelDebug = GLUILabel.Create();
			m_labelDebug.alignment = TextAlignment.Center;
			m_labelDebug.SetAnchor( 0.5f , 0 );
			m_labelDebug.fontSize = 24;
			m_labelDebug.SetPosition( kContentWidth / 2 , kContentHeight );
			m_labelDebug.color = Color.black;
			AddChild(m_labelDebug);
			m_labelDebug.visible = false;
		}

		// 배틀 이벤트 버튼
		if(m_btnEvent == null)
		{
			// Transparent frame with a 190x250 hit area, so the whole card is clickable without
			// drawing anything.
			m_btnEvent = GLUIButton.Create();
			m_btnEvent.SetSelectedSpriteFrame( GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency" );
			m_btnEvent.SetContentSize( 190 , 250 );
			m_btnEvent.Clicked += ButtonClicked;
			m_btnEvent.SetSound( "btn_hero_1" );
			AddChild(m_btnEvent);
		}

		// 속성
		if(m_sprAttribute == null)
		{
			m_sprAttribute = GLUISprite.Create();
			m_sprAttribute.SetPosition(0 , 20);
			AddChild(m_sprAttribute);
		}

		// 전투타입
		if(m_sprFightType == null)
		{
			m_sprFightType = GLUISprite.Create();
			m_sprFightType.SetPosition(0 , 20);
			AddChild(m_sprFightType);
		}

		// 공격 범위
		if(m_sprFightCode == null)
		{
			m_sprFightCode = GLUISprite.Create();
			// Placed 58 units from the right edge, which fits the 50x50 scale applied in
			// initHeroLayer.
			m_sprFightCode.SetPosition((float)kContentWidth - (float)58, 25);
			AddChild(m_sprFightCode);
		}

		if(m_sprSkillCoolTime == null)
		{
			m_sprSkillCoolTime = GLUISprite.Create();
			m_sprSkillCoolTime.SetPosition(0 , 30);
		
			m_sprSkillCoolTime.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_inplay_skillBG" );
			// Scaled to 60x60 regardless of the source frame size.
			m_sprSkillCoolTime.SetScale( (float)60 / (float)m_sprSkillCoolTime.contentSize.x, (float)60 / (float)m_sprSkillCoolTime.contentSize.y );
		
			AddChild(m_sprSkillCoolTime);
		}
		
		if(m_sprHPGagueBG == null)
		{
			m_sprHPGagueBG = GLUISprite.Create();
			m_sprHPGagueBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_HPbar_1_drained" );
			m_sprHPGagueBG.SetPosition(58 , 50);
			m_sprHPGagueBG.SetAnchor(0 , 1);
			// Gauges are 120 wide and 10 tall, anchored at their left edge so shrinking the x
			// scale empties them from the right.
			m_sprHPGagueBG.SetScale( (float)120 / (float)m_sprHPGagueBG.contentSize.x, (float)10 / (float)m_sprHPGagueBG.contentSize.y );
		
			AddChild(m_sprHPGagueBG);
		}
		
		if(m_sprHPGague == null)
		{
			m_sprHPGague = GLUISprite.Create();
			m_sprHPGague.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_HPbar_2_full" );
			m_sprHPGague.SetPosition(58 , 50);
			m_sprHPGague.SetAnchor(0 ,1);
			m_sprHPGague.SetScale( (float)120 / (float)m_sprHPGague.contentSize.x, (float)10 / (float)m_sprHPGague.contentSize.y );
		
			AddChild(m_sprHPGague);
		}
		
		if(m_sprAttackGagueBG == null)
		{
			m_sprAttackGagueBG = GLUISprite.Create();
			m_sprAttackGagueBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_HPbar_1_drained" );
			m_sprAttackGagueBG.SetPosition(58 , 40);
			m_sprAttackGagueBG.SetAnchor(0 , 1);
			m_sprAttackGagueBG.SetScale( (float)120 / (float)m_sprHPGagueBG.contentSize.x, (float)10 / (float)m_sprHPGagueBG.contentSize.y );
		
			AddChild(m_sprAttackGagueBG);
		}
		
		if(m_sprAttackGague == null)
		{
			m_sprAttackGague = GLUISprite.Create();
			m_sprAttackGague.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_HPbar_3_full" );
			m_sprAttackGague.SetPosition(58 , 40);
			m_sprAttackGague.SetAnchor(0 ,1);
			m_sprAttackGague.SetScale( (float)120 / (float)m_sprHPGague.contentSize.x, (float)10 / (float)m_sprHPGague.contentSize.y );
			AddChild(m_sprAttackGague);
		}
		
		if(m_labelSkillCoolTime == null)
		{
			m_labelSkillCoolTime = GLUILabel.Create();
		
			// Offset by 30 on each axis, half the 60-unit cooldown sprite, with a centred anchor
			// so the number sits in the sprite's middle.
			m_labelSkillCoolTime.SetPosition(m_sprSkillCoolTime.position.x + 30 , m_sprSkillCoolTime.position.y + 30);
			m_labelSkillCoolTime.SetAnchor( 0.5f , 0.5f );
			m_labelSkillCoolTime.fontSize = 24;
		
			AddChild(m_labelSkillCoolTime);
		}

		// Positioned further out than the back effect so the front skill animation frames the
		// hero.
		if(m_sprSkillAnimateTarget == null)
		{
			m_sprSkillAnimateTarget = GLUISprite.Create();
			m_sprSkillAnimateTarget.SetPosition(-56, -28);
			m_sprSkillAnimateTarget.visible = false;

			AddChild(m_sprSkillAnimateTarget);
		}

		if(m_animationSkill == null)
		{
			m_animationSkill = new GLSpriteAnimation();
			m_animationSkill.fps = 5.0f;
			m_animationSkill.loopCount = 0;
			
			m_animationSkill.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type2_{0}", 1) ) );
			m_animationSkill.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type2_{0}", 2) ) );
			m_animationSkill.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type2_{0}", 3) ) );
			m_animationSkill.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_skill_ani_type2_{0}", 4) ) );
		}

		if(m_aniSkill == null)
		{
			m_aniSkill = GLSpriteAnimate.Create(m_sprSkillAnimateTarget, m_animationSkill);
			RunAction(m_aniSkill);
		}

		// In-game widgets start hidden; SetIngameLayer shows them once battle stats exist.
		m_sprSkillCoolTime.visible		= false;
		m_sprHPGagueBG.visible			= false;
		m_sprHPGague.visible			= false;
		m_sprAttackGagueBG.visible		= false;
		m_sprAttackGague.visible		= false;
		m_labelSkillCoolTime.visible	= false;
	}

	/// <summary>
	/// Read by IsAbleSkill, OnAttackCoolTimeReset and ButtonClicked.
	/// </summary>
	public void SetAutoSkill(bool bAuto)
	{
		m_bAutoSkill = bAuto;
	}

	public void SetDragFlag(bool bDrag)
	{
		m_bMoveFlag = bDrag;
	}
	
	/// <summary>
	/// Runs once per frame. The background swap and hit tint countdown run every call; the
	/// highlight forwarding runs only while dragging.
	/// </summary>
	public void Update()
	{
		// Formation slots only: shows the pressed background while the button is not in its normal
		// state.
		if( m_nFormationIndex != 0 && m_nSlotIndex != 0 )
		{
			if( m_btnEvent.state == GLUIButton.kState_Normal )
			{
				m_sprBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_prop_normal" );
			}
			else
			{
				m_sprBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_prop_press" );
			}
		}

		// Counts down the hit tint; after BeHitHero sets 30 the color returns to the base color on
		// the 30th call.
		if(m_nBeHitTime > 0)
		{
			m_nBeHitTime--;

			if(m_nBeHitTime == 0)
				m_sprIdleAnimateTarget.color = DGUTIL.ToColor("FFFFFF");
		}

		// Without the drag flag, button highlight is left to normal click handling.
		if(m_bMoveFlag == false)
			return;

		if(m_btnEvent.state == GLUIButton.kState_HightLight)
		{
			// While the finger is dragged over this card and the battle screen accepts clicks, it
			// is notified on every frame the highlight lasts.
			if( parent is UIBattleMain && (parent as UIBattleMain).OnClickedAble() )
				( parent as UIBattleMain ).OnClickedObject(this);
		}

	}

	/// <summary>
	/// Converts a summed defense into a log-base-1.2 value, truncated; any input of 1 or less gives
	/// 1. Examples: 10 gives 12 and 100 gives 25, so large sums grow slowly.
	/// </summary>
	public int GetDefenseLogValue(int nValue)
	{
		if(nValue <= 1)
		{
			return 1;
		}

		return (int)System.Math.Log(nValue, 1.2);
	}

	/// <summary>
	/// Does nothing for an empty slot or a card with UID 0. Otherwise it fills m_tBattleData and
	/// then shows the in-game widgets.
	/// </summary>
	public void InitBattleData( long n64StartTick, int nSlotIndex, int nNPCLevel, STRUCT_TEAMBUFFDATA tTeamBuffData = null, STRUCT_CHALLENGE tChallengeData = null )
	{
		if( m_tCardData == null || m_tCardData.nCardUID == 0 )
			return;

		// The plain branch is taken for NPCs or whenever either bonus record is missing, so both
		// records are needed for the buffed branch.
		if(nNPCLevel > 0 || tTeamBuffData == null || tChallengeData == null)
		{
			m_tBattleData.nSlotIndex		= nSlotIndex;
			// NPC level acts as a percent bonus on base stats, for example 1000 HP at level 20
			// gives 1000*120/100 = 1200 plus item HP.
			m_tBattleData.nMaxHP			= m_tCardData.specHero.nStatHP * (100 + nNPCLevel)/100  + m_tCardData.GetItemHP();
			m_tBattleData.nCurrentHP		= m_tBattleData.nMaxHP;
			// Attack interval is the inverse of attack speed, for example speed 500 gives 2000; it
			// is compared with elapsed ticks divided by 10000 in IsAbleAttack.
			m_tBattleData.nAttackCoolTime	= 1000000/m_tCardData.GetAttackSpeed();
			m_tBattleData.nSkillCoolTime	= m_tCardData.specSkill.nSkillCoolTime;
			m_tBattleData.nAttackValue		= m_tCardData.specHero.nStatAttack *(100 + nNPCLevel) /100   + m_tCardData.GetItemAttack();
			// Attack timer starts at the given tick; IsAbleAttack never allows an attack while
			// this stays 0.
			m_tBattleData.n64AttackTick		= n64StartTick;
			m_tBattleData.n64SkillTick		= 0;

			m_tBattleData.nElementType		= m_tCardData.specHero.nElementalType;
			m_tBattleData.nElementAttack	= m_tCardData.GetItemElementAttack();
			m_tBattleData.nElementDefenseSum	= m_tCardData.GetItemElementDefense();
			
			// Only the log value is used in damage unless a defense buff is active; the sum is
			// kept so GetBeHitDamage can add buffs and recompute.
			m_tBattleData.nElementDefense = GetDefenseLogValue(m_tBattleData.nElementDefenseSum);

			m_tBattleData.nFightType		= m_tCardData.specHero.nFightType;
			m_tBattleData.nFightAttack		= m_tCardData.GetItemFightAttack();
			m_tBattleData.nFightDefenseSum	= m_tCardData.GetItemFightDefense();

			m_tBattleData.nFightDefense = GetDefenseLogValue(m_tBattleData.nFightDefenseSum);
		}
		else
		{
			m_tBattleData.nSlotIndex		= nSlotIndex;
			// Base stats are scaled by the grade-based enhance rate, then item and challenge
			// bonuses are added before the team buff percentage is applied to the total.
			m_tBattleData.nMaxHP			= m_tCardData.specHero.nStatHP * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(m_tCardData.specHero.nHeroGrade, m_tCardData.nCardGrade) / 100 + m_tCardData.GetItemHP() + tChallengeData.nHPUP;
			// Team HP buff is a percent on top, for example 2000 HP with nHPUP 10 gives 2200.
			m_tBattleData.nMaxHP			= m_tBattleData.nMaxHP * ( 100 + tTeamBuffData.nHPUP ) / 100 ;
			m_tBattleData.nCurrentHP		= m_tBattleData.nMaxHP;
			m_tBattleData.nAttackCoolTime	= 1000000/m_tCardData.GetAttackSpeed();
			m_tBattleData.nSkillCoolTime	= m_tCardData.specSkill.nSkillCoolTime;
			m_tBattleData.nAttackValue		= m_tCardData.specHero.nStatAttack * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(m_tCardData.specHero.nHeroGrade, m_tCardData.nCardGrade) / 100 + m_tCardData.GetItemAttack() + tChallengeData.nAttackUP;
			m_tBattleData.nAttackValue		= m_tBattleData.nAttackValue * ( 100 + tTeamBuffData.nAttackUP ) / 100 ;
			m_tBattleData.n64AttackTick		= n64StartTick;
			m_tBattleData.n64SkillTick		= 0;
			
			m_tBattleData.nElementType		= m_tCardData.specHero.nElementalType;
			// Team and challenge bonuses add flat points to element attack and defense before the
			// defense log is taken.
			m_tBattleData.nElementAttack	= m_tCardData.GetItemElementAttack() + tTeamBuffData.nElementAttackUP + tChallengeData.nElementAttackUP;
			m_tBattleData.nElementDefenseSum	= m_tCardData.GetItemElementDefense() + tTeamBuffData.nElementDefenseUP + tChallengeData.nElementDefenseUP;
			
			m_tBattleData.nElementDefense = GetDefenseLogValue(m_tBattleData.nElementDefenseSum);

			m_tBattleData.nFightType		= m_tCardData.specHero.nFightType;
			m_tBattleData.nFightAttack		= m_tCardData.GetItemFightAttack() + tTeamBuffData.nFightTypeAttackUP + tChallengeData.nFightTypeAttackUP;
			m_tBattleData.nFightDefenseSum	= m_tCardData.GetItemFightDefense() + tTeamBuffData.nFightTypeDefenseUP + tChallengeData.nFightTypeDefenseUP;
			m_tBattleData.nFightDefense = GetDefenseLogValue(m_tBattleData.nFightDefenseSum);
		}

		SetIngameLayer();
	}

	/// <summary>
	/// Used by the battle logic to look up this hero's attack range.
	/// </summary>
	public int GetFightCode()
	{
		return m_tCardData.specHero.nFightCode;
	}

	// 공격이 가능한가를 체크한다
	public bool IsAbleAttack()
	{
		// A start tick of 0 or less means the timer is not running, so the method returns false
		// without touching the gauge.
		if(m_tBattleData.n64AttackTick > 0)
		{
			long n64CurrentTick	= MainApp.instance.GamePlayer.GetTickTime();

			// Elapsed ticks are divided by 10000 before comparing with nAttackCoolTime; for
			// example 15,000,000 elapsed ticks against a 2000 cooldown gives 1500.
			long n64StackTick	= ( n64CurrentTick - m_tBattleData.n64AttackTick ) / 10000;

			if(n64StackTick > m_tBattleData.nAttackCoolTime)
			{
				// Ready: the gauge is drawn full at 120 units.
				m_sprAttackGague.SetScale( (float)120 / (float)m_sprAttackGague.contentSize.x, (float)10 / (float)m_sprAttackGague.contentSize.y );

				return true;
			}
			else
			{	
				// Not ready: the x scale is 120 times the elapsed fraction, for example 1500 of
				// 2000 gives 90.
				m_sprAttackGague.SetScale( 120 * ( (float)n64StackTick / (float)m_tBattleData.nAttackCoolTime ), (float)10 / (float)m_sprAttackGague.contentSize.y );
			}
		}

		return false;
	}

	//캐스팅 타임을 넣어주거나
	public void AddAttackTick(long n64AddTick)
	{
		// Moves the start tick later, so the next attack is delayed by the added amount.
		m_tBattleData.n64AttackTick = n64AddTick + m_tBattleData.n64AttackTick;
	}

	/// <summary>
	/// Skill cooldown counts attacks, not time. At 0 a player-controlled skill hero is ready only
	/// with auto skill on, while any other hero is always ready.
	/// </summary>
	public bool IsAbleSkill()
	{
		if(m_tBattleData.nSkillCoolTime == 0)
		{
			if(m_bSkillHero == true)
			{
				if(m_bAutoSkill == true)
					return true;
				else
					return false;
			}
			else
				return true;
		}
		else
		{
			// While the cooldown is still running, any skill-ready animation left showing is
			// hidden.
			if( m_sprSkillAnimateTargetBack.visible == true)
			{
				m_sprSkillAnimateTargetBack.visible = false;
				m_sprSkillAnimateTarget.visible = false;
			}
		}

		return false;
	}

	/// <summary>
	/// Called after a manual skill is used: restarts the attack timer, ticks buffs down, hides the
	/// ready animation and puts the full cooldown back on the label.
	/// </summary>
	public void OnHeroUserSkillClickReset()
	{
		m_tBattleData.n64AttackTick = MainApp.instance.GamePlayer.GetTickTime();
		
		m_tBattleData.MinusBuffCount();

		if( m_sprSkillAnimateTargetBack.visible == true)
		{
			m_sprSkillAnimateTargetBack.visible = false;
			m_sprSkillAnimateTarget.visible = false;
		}

		m_tBattleData.nSkillCoolTime = m_tCardData.specSkill.nSkillCoolTime;
		m_labelSkillCoolTime.text = m_tBattleData.nSkillCoolTime.ToString();
	}

	/// <summary>
	/// Called after each normal attack. It restarts the attack timer, ticks buffs down once and
	/// lowers the skill cooldown by one attack.
	/// </summary>
	public void OnAttackCoolTimeReset()
	{
		m_tBattleData.n64AttackTick = MainApp.instance.GamePlayer.GetTickTime();

		m_tBattleData.MinusBuffCount();

		if(m_tBattleData.nSkillCoolTime > 0)
		{
			m_tBattleData.nSkillCoolTime--;
		
			// Reaching 0 here is the moment the skill becomes ready, so both skill animations are
			// shown.
			if(m_tBattleData.nSkillCoolTime == 0)
			{
				m_sprSkillAnimateTargetBack.visible = true;
				m_sprSkillAnimateTarget.visible = true;		
			}
			m_labelSkillCoolTime.text = m_tBattleData.nSkillCoolTime.ToString();
		}
		else
		{
			// Already at 0: a manual skill hero keeps waiting for a click, and an auto skill hero
			// is reset only while its ready animation is showing.
			if(m_bSkillHero == true)
			{
				if(m_bAutoSkill == true)
				{
					if( m_sprSkillAnimateTargetBack.visible == true)
					{
						m_sprSkillAnimateTargetBack.visible = false;
						m_sprSkillAnimateTarget.visible = false;
						m_tBattleData.nSkillCoolTime = m_tCardData.specSkill.nSkillCoolTime;
					}
				}
			}
			else
			{
				// Heroes that are not player-controlled restart their cooldown right away.
				if( m_sprSkillAnimateTargetBack.visible == true)
				{
					m_sprSkillAnimateTargetBack.visible = false;
					m_sprSkillAnimateTarget.visible = false;
				}
				m_tBattleData.nSkillCoolTime = m_tCardData.specSkill.nSkillCoolTime;
			}
			m_labelSkillCoolTime.text = m_tBattleData.nSkillCoolTime.ToString();
		}

	}

	/// <summary>
	/// Returns a percent rate starting at 100. Type 4 only interacts with type 4, as 100 plus
	/// attack minus defense. Other types use CheckType: advantage adds the attack bonus and
	/// disadvantage subtracts the defense.
	/// </summary>
	public int	GetElementalTypeRate(int nAttackerElemental, int nElementalAttack, int nDefenseElemental, int nElementalDefense)
	{
		int nBaseRate = 100;
		if(nAttackerElemental == 4)
		{
			if(nDefenseElemental == 4)
				nBaseRate = 100 + nElementalAttack - nElementalDefense;
		}
		else
		{
			int nCheckResult = CheckType(nAttackerElemental,nDefenseElemental);
			if(nCheckResult == 1)
				nBaseRate = 100 + nElementalAttack;
			else if(nCheckResult == -1)
				nBaseRate = 100 - nElementalDefense;
		}

		return nBaseRate;
	}

	/// <summary>
	/// Same percent rule as the elemental rate, without the type 4 special case beyond what
	/// CheckType does.
	/// </summary>
	public int GetFightTypeRate(int nAttackerFightType, int nAttackValue, int nDefenseFightType, int nDefenseValue)
	{
		int nBaseRate = 100;

			int nCheckResult = CheckType(nAttackerFightType, nDefenseFightType);
			if(nCheckResult == 1)
				nBaseRate = 100 + nAttackValue;
			else if(nCheckResult == -1)
				nBaseRate = 100 - nDefenseValue;

		return nBaseRate;
	}

	/// <summary>
	/// Returns 1 when nAttack beats nDefense (1 over 3, 2 over 1, 3 over 2), 0 for equal values or
	/// when either side is 4, and -1 for every other pair, including values outside 1 to 4. For
	/// example CheckType(3, 1) is -1.
	/// </summary>
	public int CheckType(int nAttack, int nDefense)
	{
		if(nAttack == nDefense || nAttack == 4 || nDefense == 4) {// 동속성은 서로 데미지를 주지 않는다
			return 0;
		} else if(nAttack == 1 && nDefense == 3)	{
			return 1;
		} else if(nAttack == 2 && nDefense == 1)	{
			return 1;
		} else if(nAttack == 3 && nDefense == 2)	{
			return 1;
		} else {
			return -1;
		}
	}

	/// <summary>
	/// Takes a percent of the current HP, not of max, for example 800 HP at rate 25 removes 200 and
	/// leaves 600.
	/// </summary>
	public int BeCurrentHpPercentDamegeSkill(int nPercentRate)
	{
		int nAutalDamege = m_tBattleData.nCurrentHP * nPercentRate / 100 ;
		// A kill is only possible when the rate is 100 or more; then the hero is hidden and marked
		// dead without changing HP or showing a label.
		if(nAutalDamege >= m_tBattleData.nCurrentHP)
		{
			visible = false;
			GetBattleData().nDeadValue = 1;
			nAutalDamege = m_tBattleData.nCurrentHP;
		}
		else
		{
			m_tBattleData.nCurrentHP -= nAutalDamege;
		
			m_sprHPGague.SetScale( 120 * ( (float)m_tBattleData.nCurrentHP / (float)m_tBattleData.nMaxHP ), (float)10 / (float)m_sprHPGague.contentSize.y );

			GetBattleData().nDefensePoint += nAutalDamege;
			CreateDamegeLabel(nAutalDamege, "FF0000");
		}

		return nAutalDamege;
	}

	/// <summary>
	/// Skill hit whose extra damage is the flat first skill value, passed through the normal damage
	/// formula. Does nothing if either side is already at 0 HP or any input is null.
	/// </summary>
	public void BeAddDamageSkillHitHero(STRUCT_BATTLEDATA tAttackerBattleData, int nDamageRate, SPEC_SKILL tAttackerSkillData)
	{
		if( m_tBattleData == null || tAttackerBattleData == null || tAttackerBattleData.nCurrentHP == 0 || m_tBattleData.nCurrentHP == 0 || tAttackerSkillData == null )
		{
			return;
		}

		int nAddDamege = GetBeHitDamage(tAttackerBattleData, nDamageRate, tAttackerSkillData.nSkillValue[0]);

		// 데미지보다 현재 HP가 낮을경우
		if(nAddDamege >= m_tBattleData.nCurrentHP)
		{
			visible = false;
			GetBattleData().nDeadValue = 1;

			return;
		}

		m_tBattleData.nCurrentHP -= nAddDamege;

		m_sprHPGague.SetScale( 120 * ( (float)m_tBattleData.nCurrentHP / (float)m_tBattleData.nMaxHP ), (float)10 / (float)m_sprHPGague.contentSize.y );

		GetBattleData().nDefensePoint += nAddDamege;
		
		CreateDamegeLabel(nAddDamege, "FF0000");
	}

	public void BePercentDamageAddSkillHitHero(STRUCT_BATTLEDATA tAttackerBattleData, int nDamageRate, SPEC_SKILL tAttackerSkillData)
	{
		if( m_tBattleData == null || tAttackerBattleData == null || tAttackerBattleData.nCurrentHP == 0 || m_tBattleData.nCurrentHP == 0 || tAttackerSkillData == null )
		{
			return;
		}

		// Like the flat version, but the extra damage is a percent of the attacker's attack, for
		// example 500 attack with skill value 40 adds 200.
		int nAddDamege = GetBeHitDamage(tAttackerBattleData, nDamageRate, tAttackerBattleData.nAttackValue * tAttackerSkillData.nSkillValue[0] / 100);

		// 데미지보다 현재 HP가 낮을경우
		if(nAddDamege >= m_tBattleData.nCurrentHP)
		{
			visible = false;
			GetBattleData().nDeadValue = 1;
			
			return;
		}

		m_tBattleData.nCurrentHP -= nAddDamege;

		m_sprHPGague.SetScale( 120 * ( (float)m_tBattleData.nCurrentHP / (float)m_tBattleData.nMaxHP ), (float)10 / (float)m_sprHPGague.contentSize.y );

		GetBattleData().nDefensePoint += nAddDamege;
		
		CreateDamegeLabel(nAddDamege, "FF0000");
	}

	/// <summary>
	/// Lengthens this hero's skill cooldown by a number of attacks; zero or negative values are
	/// ignored.
	/// </summary>
	public void BeDeBuffSkillTurnHero(int nAddTurnValue)
	{
		if(nAddTurnValue > 0)
		{
			m_tBattleData.nSkillCoolTime += nAddTurnValue;
			m_labelSkillCoolTime.text = string.Format( "{0}", m_tBattleData.nSkillCoolTime );
		}

		return;
	}

	/// <summary>
	/// Skips an empty effect name. Offsets are measured from the layer position, with y starting at
	/// half the content height.
	/// </summary>
	public void PlayFX(string strEffect = "", int nEffectPositionX = 0, int nEffectPositionY = 0, bool bRotate = false)
	{
		if( strEffect != string.Empty)
			Singleton<DGFXManager>.Instance.PlayFX(strEffect, new Vector2(position.x + nEffectPositionX, position.y + contentSize.y / 2 + nEffectPositionY), bRotate);

	}

	/// <summary>
	/// Computes the damage this hero takes and credits the attacker's nAttackPoint, capped at this
	/// hero's current HP; it changes no HP itself. Attack is base attack plus skill extra plus the
	/// attacker's damage buff.
	/// </summary>
	public int GetBeHitDamage(STRUCT_BATTLEDATA tAttackerBattleData, int nDamageRate, int nSkillAddDamege = 0)
	{
		int nSkillAttack = tAttackerBattleData.nAttackValue + nSkillAddDamege + tAttackerBattleData.GetAddDamegeBuffValue();

		int nElementalDamege = nSkillAttack;
		int nFightTypeDamege = nSkillAttack;

		int nElementAtk = tAttackerBattleData.nElementAttack + tAttackerBattleData.GetElementBuffAttackDamgeRate();
		int nElementDef = 0;

		// An active defense buff is added to the stored sum and the log is recomputed; otherwise
		// the precomputed log value is used.
		if(m_tBattleData.GetElementBuffDefenceDamgeRate() > 0)
		{
			nElementDef = GetDefenseLogValue(m_tBattleData.nElementDefenseSum + m_tBattleData.GetElementBuffDefenceDamgeRate());
		}
		else
		{
			nElementDef = m_tBattleData.nElementDefense;
		}

		int nCheckEemetalResult = CheckType(tAttackerBattleData.nElementType, m_tBattleData.nElementType);
		if(nCheckEemetalResult == 1) 
		{
			// Advantage example: skill attack 1000, element attack 30 and defense 10 give 1000 +
			// 1000*20*90/10000 = 1180.
			nElementalDamege = (nSkillAttack + (nSkillAttack * (nElementAtk - nElementDef) * (100 - nElementDef)) / 10000);
		}
		else if(nCheckEemetalResult == -1)
		{
			// Disadvantage uses only the defense, for example 1000*(100-10)/100 = 900.
			nElementalDamege = (nSkillAttack * (100 - nElementDef)) / 100;
		}
		else
		{
			// Neutral averages the two formulas, for example (1180 + 900) / 2 = 1040.
			nElementalDamege = (nSkillAttack + (nSkillAttack * (nElementAtk - nElementDef) * (100 - nElementDef)) / 10000 + (nSkillAttack * (100 - nElementDef)) / 100) / 2;
		}

		int nFightAtk = tAttackerBattleData.nFightAttack + tAttackerBattleData.GetFightTypeBuffAttackDamgeRate();
		int nFightDef = 0;
		
		if(m_tBattleData.GetFightTypeBuffDefenceDamgeRate() > 0)
		{
			nFightDef = GetDefenseLogValue(m_tBattleData.nFightDefenseSum + m_tBattleData.GetFightTypeBuffDefenceDamgeRate());
		}
		else
		{
			nFightDef = m_tBattleData.nFightDefense;
		}
		
		int nCheckFightTypeResult = CheckType(tAttackerBattleData.nFightType, m_tBattleData.nFightType);
		if(nCheckFightTypeResult == 1) 
		{
			nFightTypeDamege = (nSkillAttack + (nSkillAttack * (nFightAtk - nFightDef) * (100 - nFightDef)) / 10000);
		}
		else if(nCheckFightTypeResult == -1)
		{
			nFightTypeDamege = (nSkillAttack * (100 - nFightDef)) / 100;
		}
		else
		{
			nFightTypeDamege = (nSkillAttack + (nSkillAttack * (nFightAtk - nFightDef) * (100 - nFightDef)) / 10000 + (nSkillAttack * (100 - nFightDef)) / 100) / 2;
		}

		int nActualDamege = 0;

		// The element and fight-type results are averaged, scaled by nDamageRate as a percent,
		// then passed through the target's damage reduction buffs.
		nActualDamege = (nFightTypeDamege + nElementalDamege) / 2;

		nActualDamege = nActualDamege * nDamageRate / 100;

		nActualDamege = m_tBattleData.GetDamageReduceBuffRate(nActualDamege);

		// Every hit deals at least 1 damage, even when defenses or reductions drive it to 0 or
		// below.
		if(nActualDamege <= 0)
		{
			nActualDamege = 1;
		}

		// 만약 데미지가 현재 HP보다 크다면
		if(nActualDamege > GetBattleData().nCurrentHP)
		{
			tAttackerBattleData.nAttackPoint += GetBattleData().nCurrentHP;
			
		}
		else
		{
			tAttackerBattleData.nAttackPoint += nActualDamege;
		}

		return nActualDamege;
	}

	/// <summary>
	/// Direct damage that skips the formula and does not credit any attacker. It uses a different
	/// label color from normal hits.
	/// </summary>
	public void BeHitHeroAbsoluteValue(int nDamege)
	{	
		// 데미지보다 현재 HP가 낮을경우
		if(nDamege >= m_tBattleData.nCurrentHP)
		{
			visible = false;
			GetBattleData().nDeadValue = 1;

			return;
		}
		else
		{
			m_tBattleData.nCurrentHP -= nDamege;

			m_sprHPGague.SetScale( 120 * ( (float)m_tBattleData.nCurrentHP / (float)m_tBattleData.nMaxHP ), (float)10 / (float)m_sprHPGague.contentSize.y );
			
			GetBattleData().nDefensePoint += nDamege;

			CreateDamegeLabel(nDamege, "8041D9");
		}
	}

	/// <summary>
	/// The red tint and 30-frame timer are set before the validity check, so even an ignored hit
	/// flashes the hero.
	/// </summary>
	public int BeHitHero(STRUCT_BATTLEDATA tAttackerBattleData, int nDamageRate, string strEffectName, int nEffectPositionX, int nEffectPositionY, bool bRotate = false)
	{
		m_sprIdleAnimateTarget.color = DGUTIL.ToColor("AA0000");
		m_nBeHitTime = 30;
		
		if( m_tBattleData == null || tAttackerBattleData == null || tAttackerBattleData.nCurrentHP == 0 || m_tBattleData.nCurrentHP == 0 )
		{
			return 0;
		}

		int nActualDamege = GetBeHitDamage(tAttackerBattleData, nDamageRate);
		
		// 데미지보다 현재 HP가 낮을경우
		if(nActualDamege >= m_tBattleData.nCurrentHP)
		{
			visible = false;
			GetBattleData().nDeadValue = 1;

			GetBattleData().nDefensePoint += m_tBattleData.nCurrentHP;
		}
		else
		{
			m_tBattleData.nCurrentHP -= nActualDamege;

			m_sprHPGague.SetScale( 120 * ( (float)m_tBattleData.nCurrentHP / (float)m_tBattleData.nMaxHP ), (float)10 / (float)m_sprHPGague.contentSize.y );
			
			GetBattleData().nDefensePoint += nActualDamege;
		}

		// The label shows the full computed damage, which can exceed the HP actually lost on a
		// kill.
		CreateDamegeLabel(nActualDamege, "ffffff");
		Singleton<DGFXManager>.Instance.PlayFX(strEffectName, new Vector2(position.x + nEffectPositionX, position.y + contentSize.y / 2 + nEffectPositionY), bRotate);
		
		return nActualDamege;
	}

	// 데미지 라벨 올려주기
	private void CreateDamegeLabel(int nDamege, string strColor)
	{
		UIHideMovingText damegeLabel = UIHideMovingText.Create();
		damegeLabel.InitTypingText(nDamege.ToString(), 1000, true);
		damegeLabel.SetPosition(kContentWidth / 2 , kContentHeight - 30);

		damegeLabel.fontSize = 30;
		damegeLabel.SetAnchor( 0.5f , 0 );
		damegeLabel.isOutline = true;
		damegeLabel.outlineColor = DGUTIL.ToColor("000000");
		damegeLabel.outlineOffset = 1;
		damegeLabel.color = DGUTIL.ToColor(strColor);
		
		AddChild(damegeLabel);
	}

	/// <summary>
	/// bRevision picks alignment for long text over 250 units wide: 1 pins it to the left edge and
	/// 2 ends it at the right edge at 220 minus width. Otherwise and for shorter text it is
	/// centred, for example width 100 starts at 110 - 50 = 60.
	/// </summary>
	public void CreateUserSKillLabel(string strText, string strColor, int bRevision = 0)
	{
		UISkillText skillLabel = UISkillText.Create();
		skillLabel.InitSkillText(strText, 2000);
		AddChild(skillLabel);

		if( bRevision == 1 )
		{
			if( skillLabel.m_labelSkill.contentSize.x > 250 )
			{
				skillLabel.SetAnchor( 0 , 0 );
				skillLabel.SetPosition(0, kContentHeight +  10);
			}
			else
			{
				skillLabel.SetPosition(kContentWidth / 2 - skillLabel.m_labelSkill.contentSize.x / 2, kContentHeight + 10);
				skillLabel.SetAnchor( 0.5f , 0 );
			}
		}
		else if( bRevision == 2 )
		{
			if( skillLabel.m_labelSkill.contentSize.x > 250 )
			{
				skillLabel.SetPosition(kContentWidth - skillLabel.m_labelSkill.contentSize.x, kContentHeight + 10);
			}
			else
			{
				skillLabel.SetPosition(kContentWidth / 2 - skillLabel.m_labelSkill.contentSize.x / 2, kContentHeight + 10);
				skillLabel.SetAnchor( 0.5f , 0 );
			}
		}
		else
		{
			skillLabel.SetPosition(kContentWidth / 2 - skillLabel.m_labelSkill.contentSize.x / 2, kContentHeight + 10);
			skillLabel.SetAnchor( 0.5f , 0 );
		}
	}
	
	public void SetTestName(string strValue)
	{
		m_labelHeroName.text = strValue.ToString();
	}

	public STRUCT_BATTLEDATA GetBattleData()
	{
		return m_tBattleData;
	}

	/// <summary>
	/// Adds a kill and removes the first matching entry from the assist list, so the killing
	/// position is not also counted as an assist.
	/// </summary>
	public void AddKillPoint(int nPositionIndex)
	{
		m_tBattleData.nKillPoint ++;
		
		for(int i = 0; i < m_tBattleData.listAssistPoint.Count; i++)
		{
			if( m_tBattleData.listAssistPoint[i] == nPositionIndex)
			{
				m_tBattleData.listAssistPoint.RemoveAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// Records a position as an assist at most once; duplicates are ignored.
	/// </summary>
	public void AddAssistPoint(int nPositionIndex)
	{
		for(int i = 0; i < m_tBattleData.listAssistPoint.Count; i++)
		{
			if( m_tBattleData.listAssistPoint[i] == nPositionIndex)
			{
				return;
			}
		}
		
		m_tBattleData.listAssistPoint.Add(nPositionIndex);
	}

	/// <summary>
	/// Buff type 14 goes through the overlapping path; every other type goes through the normal
	/// buff path.
	/// </summary>
	public void AddBuff(int nBuffType, int nBuffCount, int nBuffValue)
	{
		if(nBuffType == 14)
		{
			m_tBattleData.AddOverLapBuff(nBuffType, nBuffCount, nBuffValue);
		}
		else
		{
			m_tBattleData.AddBuff(nBuffType, nBuffCount, nBuffValue);
		}
	}

	/// <summary>
	/// Heals up to max HP and returns the amount actually applied, for example 900 of 1000 HP
	/// healed by 300 applies and shows 100.
	/// </summary>
	public int AddHeal(int nHealValue)
	{	
		if(m_tBattleData.nCurrentHP + nHealValue > m_tBattleData.nMaxHP)
		{
			nHealValue = m_tBattleData.nMaxHP - m_tBattleData.nCurrentHP;
			m_tBattleData.nCurrentHP = m_tBattleData.nMaxHP;
		}
		else
		{
			m_tBattleData.nCurrentHP += nHealValue;
		}
		
		m_sprHPGague.SetScale( 120 * ( (float)m_tBattleData.nCurrentHP / (float)m_tBattleData.nMaxHP ), (float)10 / (float)m_sprHPGague.contentSize.y );
		
		CreateDamegeLabel(nHealValue, "47C83E");

		return nHealValue;
	}

	/// <summary>
	/// Binds a card or clears the slot. A non-null card whose hero ID is 0 matches neither branch
	/// and leaves the display unchanged, but the formation and slot indexes are still stored.
	/// </summary>
	public void initHeroLayer(STRUCT_CARDDATA tCardData, int nFormationIndex = 0, int nSlotIndex = 0)
	{
		m_nBeHitTime = 0;

		if( tCardData != null && tCardData.specHero.nHeroID != 0 )
                {
			m_tCardData = tCardData;
			
			m_layerStars.initLayer(m_tCardData.nCardGrade);
			m_layerStars.SetPosition(kContentWidth / 2 - 2 , 52  );
			m_layerStars.SetAnchor(0.5f, 0.5f);
			
			// 네임바 이미지
			m_sprNameBar.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_namebar_1" );
			m_sprNameBar.SetScale( (float)150 / (float)m_sprNameBar.contentSize.x, (float)30 / (float)m_sprNameBar.contentSize.y );
			
			// 속성
			m_sprAttribute.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbElementalFileName( m_tCardData.specHero.nElementalType ) );
			m_sprFightType.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbFightTypeFileName( m_tCardData.specHero.nFightType ) );

			// 전술 타입
			m_sprAttribute.SetScale( (float)60 / (float)m_sprAttribute.contentSize.x, (float)60 / (float)m_sprAttribute.contentSize.y );
			m_sprFightType.SetScale( (float)60 / (float)m_sprFightType.contentSize.x, (float)60 / (float)m_sprFightType.contentSize.y );
			
			SPEC_ATTACKRANGE specAttackRange = Singleton<SpecManager>.Instance.GetSpec_AttackRange(tCardData.specHero.nFightCode);
			
			// 공격 범위
			if( specAttackRange != null && specAttackRange.nFightCode != 0)
			{
				m_sprFightCode.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),  specAttackRange.strImageName );
				m_sprFightCode.SetScale( (float)50 / (float)m_sprFightCode.contentSize.x, (float)50 / (float)m_sprFightCode.contentSize.y );
			}
			
			// 네임바
			m_labelHeroName.text = DGUTIL.StringResize( Singleton<SpecManager>.Instance.GetText_Value( m_tCardData.specHero.strHeroTextID ), 20 );
			m_labelHeroName.color = DGDEFINE.GetHeroGradeColor( m_tCardData.specHero.nHeroGrade );
			// Centres the name by offsetting its width, so it must run after the text is set.
			m_labelHeroName.SetPosition(kContentWidth / 2   - m_labelHeroName.contentSize.x / 2 , 0);

			//히어로 공격 이미지 팩토리
			m_animationAttack.fps = tCardData.specHero.nHeroAttackFps;

			// Frames are rebuilt from the card's image folder and base name with 1-based suffixes,
			// so a count of 3 loads _1, _2 and _3.
			m_animationAttack.ClearFrames();
			for(int i = 0; i < tCardData.specHero.nHeroAttackCount; i++)
			{ 
				m_animationAttack.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( string.Format( "SC{0}", tCardData.specHero.strHeroImageFolder ) ), string.Format( "{0}_{1}", tCardData.specHero.strHeroAttackImage, i + 1 ) ) );
			}

			// The action and its Finished handler are created only once, so rebinding a card
			// reuses them without subscribing twice.
			if(m_aniAttack == null)
			{
				m_aniAttack = GLSpriteAnimate.Create(m_sprAttackAnimateTarget, m_animationAttack);
				m_nHeroState = 0;
				m_aniAttack.Finished += OnAttackFinished;
			}


			//히어로 대기 이미지 팩토리
			m_animationIdle.fps = tCardData.specHero.nHeroImageFps;

			m_animationIdle.ClearFrames();
			for(int i = 0; i < tCardData.specHero.nHeroImageCount; i++)
			{ 
				m_animationIdle.AddFrame( new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( string.Format( "SC{0}", tCardData.specHero.strHeroImageFolder ) ), string.Format( "{0}_{1}", tCardData.specHero.strHeroImage, i + 1 ) ) );
			}
			
			m_nHeroState = 0;
			// The idle action is started once here; later cards only swap its frames.
			if(m_aniIdle == null)
			{
				m_aniIdle = GLSpriteAnimate.Create(m_sprIdleAnimateTarget, m_animationIdle);

				RunAction(m_aniIdle);
			}
			
			// Needs both animate actions to exist, which is only guaranteed after the first valid
			// card has been bound.
			OnRunAnimation();
		}
		else if( tCardData == null )
		{
			// Empty slot: hides the hero, shows zero stars and replaces icons with a transparent
			// frame.
			m_tCardData = null;

			m_sprIdleAnimateTarget.visible = false;

			m_layerStars.initLayer(0);
			m_layerStars.SetPosition(kContentWidth / 2 - 2 , 52  );
			m_layerStars.SetAnchor(0.5f, 0.5f);

			// 네임바 이미지
			m_sprNameBar.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency" );
			
			// 속성
			m_sprAttribute.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency" );
			m_sprFightType.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency" );
			
			m_sprFightCode.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency" );

			// 네임바
			m_labelHeroName.text = string.Empty;
			m_labelHeroName.SetPosition(kContentWidth / 2   - m_labelHeroName.contentSize.x / 2 , 0);
		}

		m_nFormationIndex	= nFormationIndex;
		m_nSlotIndex		= nSlotIndex;

	}

	/// <summary>
	/// When the attack animation finishes, the state is set to 3, which falls into the idle case in
	/// OnRunAnimation.
	/// </summary>
	public void OnAttackFinished(object sender, System.EventArgs e)
	{
		m_nHeroState = 3;
		OnRunAnimation();
	}

	/// <summary>
	/// Sets the state and restarts the matching animation. Both animate actions must already exist.
	/// </summary>
	public void OnPlayAnimation(int nHeroState)
	{
		m_nHeroState = nHeroState;

		OnRunAnimation();
	}

	/// <summary>
	/// Stops and hides both animations first so only one hero sprite shows at a time.
	/// </summary>
	private void OnRunAnimation()
	{
		OnAllStopHeroAnimation();

		if(m_nHeroState == 5)
		{
			m_sprIdleAnimateTarget.visible = true;
			RunAction(m_aniIdle);
		}
		else if(m_nHeroState == 2)
		{
			m_sprAttackAnimateTarget.visible = true;
			RunAction(m_aniAttack);
		}
		else
		{
			m_sprIdleAnimateTarget.visible = true;
			RunAction(m_aniIdle);
		}
	}

	private void OnAllStopHeroAnimation()
	{
		m_sprIdleAnimateTarget.visible = false;
		if(m_aniIdle.running == true)
			m_aniIdle.Stop();

		m_sprAttackAnimateTarget.visible = false;
		if(m_aniAttack.running == true)
			m_aniAttack.Stop();
	}

	/// <summary>
	/// Switches from formation view to battle view: shows gauges and the cooldown number and hides
	/// stars and type icons.
	/// </summary>
	public void SetIngameLayer()
	{
       		m_sprSkillCoolTime.visible		= true;
		m_sprHPGagueBG.visible			= true;
		m_sprHPGague.visible			= true;
		m_sprAttackGagueBG.visible		= true;
		m_sprAttackGague.visible		= true;
		m_labelSkillCoolTime.visible		= true;

		m_labelSkillCoolTime.text = string.Format( "{0}", m_tBattleData.nSkillCoolTime );
		
		m_sprAttackGague.SetScale( 1, m_sprAttackGague.contentSize.y );

		m_layerStars.visible		= false;
		m_sprFightCode.visible		= false;
		m_sprAttribute.visible		= false;
		m_sprFightType.visible		= false;
	}	

	/// <summary>
	/// Mirrors the hero sprites and range icon by a 180-degree Y rotation; it only acts on a
	/// change, since rotating twice would undo it.
	/// </summary>
	public void SetReverse( bool bReverse )
	{
		if( m_bReverse != bReverse )
		{
			m_bReverse = bReverse;

			m_sprIdleAnimateTarget.transform.Rotate( new Vector3( 0, 180, 0));
			m_sprAttackAnimateTarget.transform.Rotate( new Vector3( 0, 180, 0));

			m_sprFightCode.transform.Rotate( new Vector3( 0 , 180, 0));
		}
	}

	/// <summary>
	/// State 2 hides the button and background and disables touch; any other value restores them.
	/// </summary>
	public void SetButtonState(int nButtonState)
	{
		if( nButtonState == 2 )
		{
			m_btnEvent.touchEnabled =	false;
			m_btnEvent.visible		=	false;

			m_sprBG.visible = false;
		}
		else
		{
			m_btnEvent.touchEnabled =	true;
			m_btnEvent.visible		=	true;

			m_sprBG.visible = true;
		}
	}

	/// <summary>
	/// Marks this hero as player-controlled for skills and stores the index sent to SkillHero.
	/// </summary>
	public void SetHeroBattle(int nIndex)
	{
		m_nHeroIndex	=	nIndex;
		m_bSkillHero	=	true;
	}

	/// <summary>
	/// Ignored while dragging. In battle, a manual skill hero with a ready skill triggers SkillHero
	/// on every sibling named battle_main under the grandparent layer.
	/// </summary>
	private	void	ButtonClicked(object sender, System.EventArgs e)
	{
		if(m_bMoveFlag == true)
			return;


		if ( visible && m_bSkillHero == true && m_tBattleData.nMaxHP != 0 && m_bAutoSkill == false && m_tBattleData.nSkillCoolTime == 0 && parent.parent is GLUIColorLayer)
		{
			GLUIColorLayer parentLayer = parent.parent as GLUIColorLayer;

			for(int i=0; i<parentLayer.childrenCount; i++ )
			{
				if( parentLayer.ChildAt(i).name == "battle_main" )
				{
					( parentLayer.ChildAt(i) as UIBattleMain ).SkillHero( m_nHeroIndex );
				}
			}
		}

		// With no battle stats, for example in a formation screen, the click opens formation
		// editing for this slot.
		if( m_tBattleData == null || m_tBattleData.nMaxHP == 0)
		{
			if(m_nFormationIndex != 0 && m_nSlotIndex != 0)
			{
				MainApp.instance.GamePlayer.OpenFormation(1, m_nFormationIndex, m_nSlotIndex, m_tCardData);
			}
		}
	}

	/// <summary>
	/// Same formation-opening rule as the click handler, for when the battle screen forwards the
	/// click.
	/// </summary>
	public void	OnBattleMainClickedEvent()
	{
		if( m_tBattleData == null || m_tBattleData.nMaxHP == 0)
		{
			if(m_nFormationIndex != 0 && m_nSlotIndex != 0)
			{
				MainApp.instance.GamePlayer.OpenFormation(1, m_nFormationIndex, m_nSlotIndex, m_tCardData);
			}
		}
	}

	/// <summary>
	/// Creates the layer as a component; OnAwake builds its children.
	/// </summary>
	public static UILayerHero Create()
	{
		return GLUtil.CreateComponent<UILayerHero>();
	}
}
