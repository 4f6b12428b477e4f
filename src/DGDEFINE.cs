/*
 * Holds the game's shared constants and the helpers that turn them into resource names, colours
 * and text keys, plus converters from LitJson server replies into the game's data structs. The
 * numeric codes for states, goods, grades, skills and formations are the values the rest of the
 * program compares against, and several helpers use the MIN/MAX pairs as their valid ranges. Each
 * JsonToStruct/JsonToHero converter comes as a pair: one reads a single object under a fixed key,
 * the other reads element nIndex of an array under the same key. Converters that attach specs ask
 * Singleton<SpecManager> for them, so spec data must already be loaded. GetLocalDeviceKey builds a
 * numeric key from the device's unique identifier.
 */
using UnityEngine;
using LitJson;

public static class DGDEFINE
{
	public const bool	RELEASE_MODE = true;
	public const bool	KAKAO_CLIENT = false;

	public const string	GAME_VERSION = "0.015";
	
	public const string TEST_TOKEN = "YOUR_TEST_TOKEN";
	/// <summary>
	/// Passed as the key to DGUTIL.Decrypt256 when the single-user login block is parsed; the list
	/// parser for other users does not use it.
	/// </summary>
	public const string KEY = "YOUR_32_CHARACTER_DECRYPTION_KEY";

	public const int BUY_LEAGUE_POINT_COUNT				= 3;	// 리그 회차별 무료 SP 보충횟수

	public const int MAX_FRIEND_COUNT 					= 30;	// 최대 친구수
	public const int MAX_VIP_VALUE						= 15;	// Vip 최대 값 
	public const int MIN_VIP_VALUE						= 0;   	// Vip 최소값
	/// <summary>
	/// Value 1 for the default NPC user UID.
	/// </summary>
	public const int NPC_DEFAULT_UID 					= 1;
	public const int MAX_FORMATION_COUNT				= 9;	// 최대 진형수
	public const int MAX_FRIEND_FORMATION_COUNT			= 3;
	
	/// <summary>
	/// Seconds per stamina charge: 180 s = 3 × 60.
	/// </summary>
	public const int STAMINA_CHARGE_SECOND				= 180; // 3분
  
	public const int MAX_USER_SUBJECT_COUNT 			= 6;
	public const int MAX_SUBJECT_USER_COUNT 			= 13;
	public const int MAX_MESSAGE_GROUP_COUNT 			= 100;
	public const int MAX_MESSAGE_GROUP_USER_COUNT		= 30;

	/// <summary>
	/// MIN_HERO_GRADE and MAX_HERO_GRADE bound GetHeroThumbCardGradeFileName; an out-of-range grade
	/// falls back to MIN_HERO_GRADE.
	/// </summary>
	public const int MIN_HERO_GRADE 					= 1;	// 최소 영웅 등급
	public const int MAX_HERO_GRADE 					= 5;	// 최대 영웅 등급

	/// <summary>
	/// MIN_ITEM_GRADE and MAX_ITEM_GRADE bound GetItemGradeFileName in the same way, with
	/// MIN_ITEM_GRADE as the fallback.
	/// </summary>
	public const int MIN_ITEM_GRADE 					= 1;	// 최소 아이템 등급
	public const int MAX_ITEM_GRADE 					= 5;	// 최대 아이템 등급
		
	/// <summary>
	/// MIN_ELEMENTAL_TYPE and MAX_ELEMENTAL_TYPE are the accepted range in
	/// GetHeroThumbElementalFileName, and MIN is its fallback. The range runs to 4 even though only
	/// three ELEMENTAL_TYPE_ constants are declared below.
	/// </summary>
	public const int MIN_ELEMENTAL_TYPE 				= 1;	// 최소 원소타입 넘버
	public const int MAX_ELEMENTAL_TYPE 				= 4;	// 최대 원소타입 넘버
	
	/// <summary>
	/// MIN_FIGHT_TYPE and MAX_FIGHT_TYPE are the accepted range in GetHeroThumbFightTypeFileName,
	/// and MIN is its fallback.
	/// </summary>
	public const int MIN_FIGHT_TYPE 					= 1;	// 최소 격투타입 넘버
	public const int MAX_FIGHT_TYPE 					= 3;	// 최대 격투타입 넘버
	
	public const int MIN_STAR_COUNT 					= 0;	// 최소 별개수
	public const int MAX_STAR_COUNT 					= 5;	// 최대 별개수
	
	public const int MAX_STAGE_CLEAR_LEVEL 				= 3;	// 스테이지 최대 난이도
	
	/// <summary>
	/// Bounds the spec lookup loop in both card parsers, which fill nItemID[0..5] from item_id_1 to
	/// item_id_6. Changing this count without changing those six reads would leave slots unread or
	/// index past them.
	/// </summary>
	public const int MAX_HERO_ITEM_COUNT 				= 6;	// 장비 최대 장착 수량
	
	public const int MAX_SHOP_CATEGORY_NUMBER			= 3;

	/// <summary>
	/// Matches the three nUserHeroUID slots (user_hero_uid_1 to user_hero_uid_3) that both user
	/// parsers fill.
	/// </summary>
	public const int MAX_USER_HERO_COUNT				= 3;

	public const int MAX_BATTLE_FRIEND_COUNT			= 3;

	public const int MAX_START_HERO_SET_COUNT			= 4;	// 시작할 수 있는 스타트팩 수

	public const int MAX_HERO_ENHANCE_LEVEL				= 5;			
	public const int MAX_ENHANCE_MATERIAL_COUNT			= 3;

	/// <summary>
	/// Codes that tell a simple-info record whether it describes a hero (1) or an item (2).
	/// </summary>
	public const int SIMPLEINFO_DATA_TYPE_HERO			= 1;
	public const int SIMPLEINFO_DATA_TYPE_ITEM 			= 2;

	/// <summary>
	/// Stage type codes 1 to 3. CHALLENGE_SCENARIO_ID and LEAGUE_STAGE_ID are fixed IDs, not type
	/// codes.
	/// </summary>
	public const int STAGE_TYPE_SCENARIO 				= 1;
	public const int STAGE_TYPE_ADVENT 					= 2;
	public const int STAGE_TYPE_CHALLENGE 				= 3;
	public const int CHALLENGE_SCENARIO_ID 				= 1000;
	public const int LEAGUE_STAGE_ID					= 2001;
	
	/// <summary>
	/// FRIENDBAR_TYPE_ values 0 to 3 select which variant of the friend bar is shown.
	/// </summary>
	public const int FRIENDBAR_TYPE_NONE				= 0;	// 친구바 아무것도 없는 타입
	public const int FRIENDBAR_TYPE_CONFIRM				= 1;	// 친구바 친구 허락 타입
	public const int FRIENDBAR_TYPE_FINDUSER			= 2;	// 친구바 유저 찾기 타입
	public const int FRIENDBAR_TYPE_USERLIST			= 3;	// 친구바 내 친구리스트 타입

	public const int MAX_LEAGUE_REWARD_COUNT			= 3;					// 보상받기 횟수
	
	public const int MAX_EVENT_STAMINA_BUY_COUNT		= 2;
	public const int MAX_EVENT_SWEEP_GET_COUNT			= 1;

	public const int CHANGE_NICKNAME_NEED_PRICE			= 100;

	/// <summary>
	/// REVIEW_ values are compared against the user's nReviewFlag, which JsonToStructHeroUser reads
	/// from review_flag.
	/// </summary>
	public const int REVIEW_EVER_CLOSE					= 99;	// 닫아버렸다.
	public const int REVIEW_DAILY_CLOSE					= 1;	// 이미 닫았다..

	/// <summary>
	/// Player state codes run from 0 to 16 with no gaps, so a table indexed by state needs
	/// PLAYERSTATE_MAX entries.
	/// </summary>
	public const short PLAYERSTATE_LOGIN				= 0;  // 로그인 State
	public const short PLAYERSTATE_LOBBYMAIN			= 1;  // 로비메인 State
	public const short PLAYERSTATE_SCENARIOMAIN			= 2;  // 시나리오메인 State
	public const short PLAYERSTATE_ADVENTMAIN			= 3;  // 어드벤트 메인 State
	public const short PLAYERSTATE_HEROMAIN				= 4;  // 영웅메인 State
	public const short PLAYERSTATE_QUESTMAIN			= 5;  // 퀘스트메인 State
	public const short PLAYERSTATE_CHALLENGEMAIN		= 6;  // 챌린지 State
	public const short PLAYERSTATE_LEAGUEMAIN			= 7;  // 리그 State
	public const short PLAYERSTATE_STOREMAIN			= 8;  // 스토어 State
	public const short PLAYERSTATE_ETCMAIN				= 9;  // 기타 State
	public const short PLAYERSTATE_FORMATION			= 10; // 포메이션 State
	public const short PLAYERSTATE_FORMATION_SETTING	= 11; // 포메이션 State
	public const short PLAYERSTATE_STAGEMAIN			= 12; // 스테이지 Stage
	public const short PLAYERSTATE_BATTLEMAIN			= 13; // 배틀 State
	public const short PLAYERSTATE_DATALOADER			= 14; // 데이터 로딩 State
	public const short PLAYERSTATE_COMBATMAIN			= 15; // 격투장 State
	public const short PLAYERSTATE_DUNGEONMAIN			= 16; // 던전 State
    /// <summary>
    /// One past the last real state (16), so it serves as both the count of states and a default
    /// value outside the valid range.
    /// </summary>
    public const short PLAYERSTATE_MAX					= 17; // Default State
	
	//-------------------------------------------------------
	// 다국어 처리 관련 define
	
	public const int LANGUAGE_KOREAN 				= 0;
	public const int LANGUAGE_ENGLISH 				= 1;
	//---------------------------------------------------------
	
	public const int ELEMENTAL_TYPE_FIRE 			= 1;
	public const int ELEMENTAL_TYPE_WATER 			= 2;
	public const int ELEMENTAL_TYPE_TREE 			= 3;	// Not use

	/// <summary>
	/// Goods type codes: item kinds use small numbers and currencies sit at 50 to 55. The icon and
	/// text helpers below map these codes to sprite names and text keys.
	/// </summary>
	public const int GOODS_TYPE_HEROCARD			= 1;		//영웅 카드
	public const int GOODS_TYPE_ITEM				= 2;		//아이템


	public const int GOODS_TYPE_GOLD				= 50;		//골드 
	public const int GOODS_TYPE_EXP					= 51;		//경험치
	public const int GOODS_TYPE_FRIENDSHOP			= 52;		//우정 포인트	
	public const int GOODS_TYPE_STAMINA				= 53;		//스테미너
	public const int GOODS_TYPE_RUBY				= 54;		//루비
	public const int GOODS_TYPE_MONEY				= 55;		//현금
	

	public const int GOODS_TYPE_STAGE_SWEEP			= 97;		// 스테이지 소탕
	public const int GOODS_TYPE_STAGE_POINT			= 99;		// 스테이지 포인트
	

	//-------------------------------------- 영웅 등급
	public const int HERO_GRADE_HIGHGRADE			= 2;
	public const int HERO_GRADE_RARE				= 3;
	public const int HERO_GRADE_LEGEND				= 4;
	public const int HERO_GRADE_MYTH				= 5;

	//-------------------------------------- Actor State
	public const int ACTOR_STATE_IDLE				= 0;
	public const int ACTOR_STATE_MOVE				= 1;
	public const int ACTOR_STATE_ATTACK				= 2;		// 전투딜레이가 있으면 ATTACK_IN, ATTACK_OUT 으로 분리한다
	public const int ACTOR_STATE_HIT				= 3;		// 상대의 공격을 당했다
	public const int ACTOR_STATE_SKILL				= 4;
	public const int ACTOR_STATE_DIE				= 5;		// Hp가 0 이하라서 죽은거	
	public const int ACTOR_STATE_APPEAR				= 6;
	public const int ACTOR_STATE_GETITEM			= 7;
	public const int ACTOR_STATE_MISS				= 8;
	public const int ACTOR_STATE_DELETE				= 9;		// 할 일을 다 했으니 씬에서 지우자..
	public const int ACTOR_STATE_KNOCKBACK			= 10;		// Knock Back 스킬이 발동해서 날라간다
	public const int ACTOR_STATE_SUMMON_COMPLETE	= 11;      // 소환 마쳤음
	public const int ACTOR_STATE_DROP				= 12;
	public const int ACTOR_STATE_NO_ATTACK_MOVE 	= 13;		// 공격하지 않는 State
	
	public const int ACTOR_STATE_GOD				= 15; 		// 일정 시간 동안 무적	
	public const int ACTOR_STATE_SPECIAL_END		= 16;		// 특수 엔딩인경우
	
	public const int ACTOR_STATE_MOVE_SKILL_ATTACK	= 31;  	// Move Skill Attack으로 날라간 dummy
	public const int ACTOR_STATE_SKILL_MOVE			= 30;  	// 스킬 PreSummon이 끝나며 이동을 하고 다시 Summon
	


	//-------------------------------------- 아이템 등급
	public const int ITEM_GRADE_HIGHGRADE			= 2;
	public const int ITEM_GRADE_RARE				= 3;
	public const int ITEM_GRADE_LEGEND				= 4;
	public const int ITEM_GRADE_MYTH				= 5;

	//-------------------------------------- SKILL_TYPE  일단 임시로 정의
	public const int SKILL_TYPE_DAMEGE_REDUCE		= 1;		// 스킬 받는 데미지 감소
	public const int SKILL_TYPE_AGGRO				= 2;		// 어그로 타입 스킬
	public const int SKILL_TYPE_SKILL_TURN_ADD		= 3;		// 필살기 턴 차는 타입
	public const int SKILL_TYPE_ATTACK_PERCENT_CENTER_EFFECT	= 4;		//  작은 넘버 순으로 받아서 width 단위로 줄어드는 범위 공격 스킬
	public const int SKILL_TYPE_TARGET_HEAL			= 5;		// 한명에게 치료
	public const int SKILL_TYPE_ALL_HEAL			= 6;		// 타겟 수만큼 치료
	public const int SKILL_TYPE_ELEMENTAL_ATTACK_BUFF = 7;		// 원소타입 공격력 버프
	public const int SKILL_TYPE_ELEMENTAL_DEFENCE_BUFF = 8;		// 원소타입 방어력 버프
	public const int SKILL_TYPE_ATTACK				= 9;		// 일반 공격 값의 백분율에 따라 찔러주는 형태의 스킬
	public const int SKILL_TYPE_ATTACK_PERCENT		= 10;		// 무조건 값의 퍼센트값 이상을 주는 형태의 스킬 
	public const int SKILL_TYPE_FIGHT_TYPE_ATTACK_BUFF = 11;		// 격투타입 공격력 버프
	public const int SKILL_TYPE_FIGHT_TYPE_DEFENCE_BUFF = 12;		// 격투타입 방어력 버프
	public const int SKILL_TYPE_ATTACK_PERCENT_EFFECT_CENTER	= 13;		//  작은 넘버 순으로 받아서 width 단위로 줄어드는 범위 공격 스킬  한명에게 보호막 씌우기
	public const int SKILL_TPYE_BERSERKER_BUFF		= 14;		// 광전사 타입 버프
	public const int SKILL_TPYE_REFLECTION_DAMEGE_BUFF = 15;	// 받은 데미지 반사 타입
	public const int SKILL_TYPE_HP_STILL			= 16;		// Hp만큼 unit의 체력을 없애거나 반대로 없앰


	//-------------------------------------- SKILL_EFFECT_TYPE  일단 임시로 정의
	public const int SKILL_EFFECT_TYPE_SELF			= 1;  	//- 자기 자신
	public const int SKILL_EFFECT_TYPE_TEAM_TARGET	= 2;  	//- 자기 팀의 타겟 1명
	public const int SKILL_EFFECT_TYPE_TEAM_ALL		= 3;  	//- 자기 팀 전체
	public const int SKILL_EFFECT_TYPE_TEAM_CENTER	= 4;  	//- 자기 팀의 중앙 한명을 중심으로 큰거
	public const int SKILL_EFFECT_TYPE_ENEMY_TARGET	= 5;  	//- 적팀의 타겟 1명
	public const int SKILL_EFFECT_TYPE_ENEMY_ALL	= 6;  	//- 적팀 전체
	public const int SKILL_EFFECT_TYPE_ENEMY_CENTER	= 7;  	//- 적팀의 중앙 한명을 중심으로 큰거

	//-------------------------------------- END_BATTLE  상태
	public const int END_BATTLE_NO					= 0;	// 전투 종료 상태 아님
	public const int END_BATTLE_STAGE_CLEAR			= 1;	// 스테이지 클리어
	public const int END_BATTLE_STAGE_FAIL			= 2;	// 스테이지 실패
	public const int END_BATTLE_STAGE_END			= 3;	// 스테이지 끝까지 밀었다.
	public const int END_BATTLE_LEAGUE_WIN_END		= 4;	// 리그 배틀 승리
	public const int END_BATTLE_LEAGUE_LOSE_END		= 5;	// 리그 배틀 패배

	//---------------------------------------
	public static UnityEngine.Color GetHeroGradeColor(int nHeroGrade)
	{
		if (nHeroGrade == HERO_GRADE_HIGHGRADE)	return DGUTIL.ToColor("c3ff4c");
		if (nHeroGrade == HERO_GRADE_RARE)		return DGUTIL.ToColor("4ce1ff");
		if (nHeroGrade == HERO_GRADE_LEGEND)	return DGUTIL.ToColor("FF00AA");
		if (nHeroGrade == HERO_GRADE_MYTH)		return DGUTIL.ToColor("ffbb33");
		
		return DGUTIL.ToColor("FFFFFF");
	}

	/// <summary>
	/// A formation normally holds 6 cards, while MAX_FORMATION_CARD_FULL_COUNT allows up to 9.
	/// </summary>
	public const int MAX_FORMATION_CARD_COUNT	= 6;
	public const int MAX_FORMATION_CARD_FULL_COUNT	= 9;
	/// <summary>
	/// -1 marks an empty slot. It sits outside the valid slot range 1 to 12, so it can never be
	/// mistaken for a real slot.
	/// </summary>
	public const int FORMATION_EMPTY_SLOT_NUMBER= -1;			//[-] 진형 슬롯이 비어있는 경우
	public const int FORMATION_MIN_SLOT_NUMBER	= 1;			//[-] 진형 슬롯으로 사용할 수 있는 최소 값
	public const int FORMATION_MAX_SLOT_NUMBER	= 12;			//[-] 진형 슬롯으로 사용할 수 있는 최대 값

	/// <summary>
	/// Formation IDs 98 and 99 are reserved for the lobby and battle formations. They sit far above
	/// MAX_FORMATION_COUNT (9), so they cannot collide with ordinary formation numbers.
	/// </summary>
	public const int	FORMATION_BATTLE_MAIN	= 99;				//[-] 전투상에서에 사용하는 진형
	public const int	FORMATION_LOBBY_MAIN	= 98;				//[-] 로비에서 메인으로 사용하는 진형

	/// <summary>
	/// FORMATION_TYPE_ALL = 0 is a filter covering both the normal (1) and league (2) types.
	/// </summary>
	public const int	FORMATION_TYPE_NORMAL	= 1;
	public const int	FORMATION_TYPE_LEAGUE	= 2;
	public const int	FORMATION_TYPE_ALL		= 0;

		// 원소타입에 의해 영향 계수
	public static int GetElementalTypeRate(int nAttackerElemental, int nElementalAttack, int nTargetElemental, int nElementalDefense)
	{
		return 100;
	}

	// 격투타입에 의해 영향 계수
	public static int GetFightTypeRate(int nAttackerFight, int nFightAttack, int nFightElemental, int nFightDefense)
	{
		return 100;
	}


	// 카드 등급에 따른 리소스 명칭
	public static string GetHeroThumbCardGradeFileName(int nGrade)
	{
		// Example: grade 3 gives "sprite_enhance_3"; grade 0 or 6 fails this check.
		if (1 <= nGrade && MAX_HERO_GRADE >= nGrade)
		{
			return string.Format("sprite_enhance_{0}", nGrade);
		}

		// Out-of-range input only logs; the caller still gets a usable name, "sprite_enhance_1",
		// so a bad grade never leaves the sprite unresolved.
		Debug.Log("GetHeroThumbCardGradeFileName // nGrade Value Error");
		return string.Format("sprite_enhance_{0}", MIN_HERO_GRADE);
	}

	// 원소타입에 따른 리소스 명칭
	public static string GetHeroThumbElementalFileName(int nGrade)
	{
		if (1 <= nGrade && MAX_ELEMENTAL_TYPE >= nGrade)
		{
			return string.Format("sprite_elemental_type_{0}", nGrade);
		}

		Debug.Log("GetHeroThumbElementalFileName // nGrade Value Error");
		return string.Format("sprite_elemental_type_{0}", MIN_ELEMENTAL_TYPE);
	}

	// 격투타입에 따른 리소스 명칭
	public static string GetHeroThumbFightTypeFileName(int nGrade)
	{
		if (1 <= nGrade && MAX_FIGHT_TYPE >= nGrade)
		{
			return string.Format("sprite_fight_type_{0}", nGrade);
		}

		Debug.Log("GetHeroThumbFightTypeFileName // nGrade Value Error");
		return string.Format("sprite_fight_type_{0}", MIN_FIGHT_TYPE);
	}

	// 영웅 시나리오 마크
	public static string GetHeroThumbScenarioMarkFileName(int nScenarioID)
	{
		if (Singleton<SpecManager>.Instance.IsValidScenarioID(nScenarioID))
		{
			return string.Format("sprite_emblem_type_{0}", nScenarioID);
		}

		Debug.Log("GetHeroThumbScenarioMarkFileName // nGrade Value Error");
		return string.Format("sprite_emblem_type_{0}", "101");
	}

	// 영웅 fight_list 마크
	public static string GetHeroThumbFightCodeFileName(int nFightCode)
	{
		return string.Format("fight_code_image_{0}", nFightCode);
	}

	// 아이템 등급에 따른 이름 표시
	public static string GetItemGradeFileName(int nGrade)
	{
		if (1 <= nGrade && MAX_ITEM_GRADE >= nGrade)
		{
			return string.Format("sprite_thumb_grade_{0}", nGrade);
		}

		Debug.Log("GetItemThumbGradeFileName // nGrade Value Error");

		return string.Format("sprite_thumb_grade_{0}", MIN_ITEM_GRADE);
	}
	
	// 아이템 등급에 따른 폰트 색상
	public static UnityEngine.Color GetItemGradeColor(int nItemGrade)
	{
		if (nItemGrade == ITEM_GRADE_HIGHGRADE)		return DGUTIL.ToColor("c3ff4c");
		if (nItemGrade == ITEM_GRADE_RARE)			return DGUTIL.ToColor("4ce1ff");
		if (nItemGrade == ITEM_GRADE_LEGEND)		return DGUTIL.ToColor("FF00AA");
		if (nItemGrade == ITEM_GRADE_MYTH)			return DGUTIL.ToColor("FFBB33");

		return DGUTIL.ToColor("FFFFFF");
	}

	
	

	// 보상 UI 기획서 확인
	public static string GetGoodsTypeIconString(int nGoodsType)
	{
		if (nGoodsType == GOODS_TYPE_EXP)			return "sprite_exp";
		if (nGoodsType == GOODS_TYPE_FRIENDSHOP)	return "sprite_friendship";
		if (nGoodsType == GOODS_TYPE_RUBY)			return "sprite_ruby";
		if (nGoodsType == GOODS_TYPE_GOLD)			return "sprite_gold";
		if (nGoodsType == GOODS_TYPE_STAMINA)		return "sprite_stamina";
		if (nGoodsType == GOODS_TYPE_MONEY)			return "sprite_cash";
		if (nGoodsType == GOODS_TYPE_STAGE_SWEEP)	return "sprite_sweep";
		// Codes from 5000 to 10000 inclusive get a generated name; for example, 5001 gives
		// "goods_type_5001".
		if (nGoodsType >= 5000 && nGoodsType <= 10000)
			return string.Format("goods_type_{0}", nGoodsType);

		return "sprite_star_disable";
	}
	// 보상대상 리소스명칭
	public static string GetGoodsTypeRewardIconString(int nGoodsType)
	{	
		if (nGoodsType >= 1 && nGoodsType <= 10000)
			return string.Format ("goods_type_{0}",nGoodsType);

		return "sprite_star_disable";
	}
	
	// 보상 UI 기획서 확인
	public static string GetGoodsTypeString(int nGoodsType)
	{
		if (nGoodsType == GOODS_TYPE_EXP)			return "text_goods_type_exp";
		if (nGoodsType == GOODS_TYPE_FRIENDSHOP)	return "text_goods_type_friendship";
		if (nGoodsType == GOODS_TYPE_RUBY)			return "text_GOODS_TYPE_RUBY";
		if (nGoodsType == GOODS_TYPE_GOLD)			return "text_GOODS_TYPE_GOLD";
		if (nGoodsType == GOODS_TYPE_STAMINA)		return "text_goods_type_stamina";
		if (nGoodsType == GOODS_TYPE_STAGE_POINT)	return "text_goods_type_stagepoint";

		return "unknown goods";
	}







	// 로그인 할 때 사용하는 유니크 디바이스 키 값을 생성한다.
	public static long GetLocalDeviceKey()
	{
		long nReturn = 0;
		string strUniqueID = SystemInfo.deviceUniqueIdentifier;
		int nBlockSize = 4;
		// nLocalValue starts as the number of blocks, ceil(length / 4), and is used as the power
		// of ten for each block. Example: 5 characters make 2 blocks.
		int nLocalValue = strUniqueID.Length / nBlockSize;
		if(strUniqueID.Length % nBlockSize != 0)
		   nLocalValue ++;
		
		int nAppValue = 0;
		// An empty identifier skips the loop and returns 0.
		for(int nIndex = 0 ; nIndex < strUniqueID.Length ; ++nIndex)
		{
			nAppValue += strUniqueID[nIndex];
			// A block ends after every 4th character or at the last character, so a short final
			// block still produces its digit.
			if((nIndex + 1) % nBlockSize == 0 || nIndex == strUniqueID.Length - 1)
			{
				// Decrementing once per block takes the exponent down to 0 at the last block; the
				// check stops it from going below 0.
				if(nLocalValue != 0)
				   nLocalValue --;
				// Worked example for "ABCDE": A to D sum to 65+66+67+68 = 266, giving exponent 1
				// and digit 6, which adds 60. E = 69 gives exponent 0 and digit 9, which adds 9.
				// The result is 69.
				nAppValue %=10;
				// The power of ten is computed in float and then cast to long before the
				// multiplication.
				nReturn += nAppValue * ((long)Mathf.Pow(10.0f, (float)nLocalValue)); 
				nAppValue = 0;
			}
		}	
		
		return nReturn;	
	}
	

	
	// LOG용 함수
	public static void LOG(object objMessage)
	{
	}	

	// [-] Login을 통해서 받아낸 Json으로 부터 생성할지, DataLoad때 데이터 생성할지 여부
	public static STRUCT_USERDATA JsonToStructHeroUser(JsonData xJson)
	{
		STRUCT_USERDATA buff = new STRUCT_USERDATA();
		// Every numeric field goes through int.Parse on the JSON value's text, so a non-numeric or
		// missing value throws instead of defaulting.
		if(xJson != null)
		{
			if( xJson["hero_user_data"] != null )
			{
				buff.nUserUID				= int.Parse(xJson["hero_user_data"]["user_uid"].ToString());
				// The ID and image URL arrive encrypted and are decrypted with KEY here. The list
				// version of this parser reads them as plain strings.
				buff.strGoogleID			= DGUTIL.Decrypt256(xJson["hero_user_data"]["google_id"].ToString(),KEY);
				buff.strGoogleNickname		= xJson["hero_user_data"]["google_nickname"].ToString();
				buff.strGameNickName		= xJson["hero_user_data"]["game_nickname"].ToString();
				// The decrypted URL is also passed through DGUTIL.MakeCommandRecvString before it
				// is stored.
				buff.strGoogleImageURL		= DGUTIL.MakeCommandRecvString(DGUTIL.Decrypt256(xJson["hero_user_data"]["google_imageurl"].ToString(),KEY));
				buff.strSessionID			= xJson["hero_user_data"]["session_id"].ToString();	
				buff.strDeviceID			= xJson["hero_user_data"]["device_id"].ToString();
				buff.strUserPushID			= xJson["hero_user_data"]["user_pushid"].ToString();	
				buff.nLoginDate				= int.Parse(xJson["hero_user_data"]["login_date"].ToString());
				buff.nLogoutDate			= int.Parse(xJson["hero_user_data"]["logout_date"].ToString());
				buff.nRegisterDate			= int.Parse(xJson["hero_user_data"]["register_date"].ToString());
				buff.nFormationIndex		= int.Parse(xJson["hero_user_data"]["formation_index"].ToString());
				buff.nStartHeroSetID		= int.Parse(xJson["hero_user_data"]["start_hero_set_id"].ToString());
				
				// The three hero UID fields fill fixed indexes 0 to 2, matching
				// MAX_USER_HERO_COUNT.
				buff.nUserHeroUID[0]		= int.Parse(xJson["hero_user_data"]["user_hero_uid_1"].ToString());
				buff.nUserHeroUID[1]		= int.Parse(xJson["hero_user_data"]["user_hero_uid_2"].ToString());
				buff.nUserHeroUID[2]		= int.Parse(xJson["hero_user_data"]["user_hero_uid_3"].ToString());
				buff.nExp					= int.Parse(xJson["hero_user_data"]["user_exp"].ToString());
				buff.nLevel					= int.Parse(xJson["hero_user_data"]["user_level"].ToString());
				buff.nStamina				= int.Parse(xJson["hero_user_data"]["user_stamina"].ToString());
				buff.nLastStaminaTime		= int.Parse(xJson["hero_user_data"]["last_stamina_charge_time"].ToString());
				buff.nGold					= int.Parse(xJson["hero_user_data"]["user_gold"].ToString());
				buff.nFriendShip			= int.Parse(xJson["hero_user_data"]["user_friendship"].ToString());
				buff.nUserRuby				= int.Parse(xJson["hero_user_data"]["user_ruby"].ToString());
				buff.nVipLevel				= int.Parse(xJson["hero_user_data"]["vip_level"].ToString());
				
				buff.nVipExp				= int.Parse(xJson["hero_user_data"]["vip_exp"].ToString());
				buff.nNextVipRewardGetTime	= int.Parse(xJson["hero_user_data"]["next_vip_get_item_time"].ToString());
				buff.nDailyBuyAddboxCount	= int.Parse(xJson["hero_user_data"]["daily_buy_addbox_count"].ToString());
				buff.nDailyBuyStaminaCount	= int.Parse(xJson["hero_user_data"]["daily_buy_stamina_count"].ToString());
				buff.nNextBuyItemResetTime	= int.Parse(xJson["hero_user_data"]["next_buy_item_reset_time"].ToString());
				
			    buff.nHeroInventoryCount	= int.Parse(xJson["hero_user_data"]["hero_inventory"].ToString());
				buff.nChallengeClearNumber	= int.Parse(xJson["hero_user_data"]["challenge_clear_number"].ToString());
				
				buff.nLeagueRanking			= int.Parse(xJson["hero_user_data"]["league_ranking"].ToString());

				buff.nDailyID				= int.Parse(xJson["hero_user_data"]["daily_id"].ToString());
				buff.nDailyCheckCount		= int.Parse(xJson["hero_user_data"]["daily_check_count"].ToString());
				buff.nDailyNextResetTime	= int.Parse(xJson["hero_user_data"]["daily_next_reset_time"].ToString());

                buff.nTutorial              = int.Parse(xJson["hero_user_data"]["tutorial_flag"].ToString());
				
				buff.nShopFirstBuyItem		= int.Parse(xJson["hero_user_data"]["shop_first_buy"].ToString());

				buff.nReadyFriendUserUID	= int.Parse(xJson["hero_user_data"]["ready_friend_user_uid"].ToString());
				buff.strMail				= xJson["hero_user_data"]["user_mail"].ToString();
				
				buff.nReviewFlag			= int.Parse(xJson["hero_user_data"]["review_flag"].ToString());
				buff.nDailyStageClearCount	= int.Parse(xJson["hero_user_data"]["daily_stage_clear_count"].ToString());
				// nNextStageClearCount is filled from the "next_review_popup" key, not from a key
				// of the same name.
				buff.nNextStageClearCount	= int.Parse(xJson["hero_user_data"]["next_review_popup"].ToString());
				
				buff.nShareKakaoImage		= int.Parse(xJson["hero_user_data"]["share_kakaoimage"].ToString());

				buff.nKakaoGiveRewardFlag	= int.Parse(xJson["hero_user_data"]["kakao_give_reward_flag"].ToString());
				buff.nKakaoInviteRewardFlag	= int.Parse(xJson["hero_user_data"]["kakao_invite_reward_flag"].ToString());
				buff.nKakaoRewardResetTime	= int.Parse(xJson["hero_user_data"]["kakao_reward_reset_time"].ToString());
			}
		}
		else
		{
			return null;	
		}
		
		return buff;
	}

	/// <summary>
	/// Reads element nIndex of the "hero_user_data_list" array, for example another user's entry.
	/// Only identity, the hero UIDs, level, challenge clear number, league ranking and the
	/// share-image flag are filled; currency, stamina and the daily fields stay at their defaults.
	/// An out-of-range nIndex is not checked here.
	/// </summary>
	public static STRUCT_USERDATA JsonToStructHeroUser(JsonData xJson, int nIndex)
	{
		STRUCT_USERDATA buff = new STRUCT_USERDATA();
		if(xJson != null)
		{
			if( xJson["hero_user_data_list"] != null )
			{
				buff.nUserUID				= int.Parse(xJson["hero_user_data_list"][nIndex]["user_uid"].ToString());
				// Unlike the single-user parser, the ID and image URL are not run through
				// Decrypt256. The URL is still passed through MakeCommandRecvString.
				buff.strGoogleID			= xJson["hero_user_data_list"][nIndex]["google_id"].ToString();
				buff.strGoogleNickname		= xJson["hero_user_data_list"][nIndex]["google_nickname"].ToString();
				buff.strGameNickName		= xJson["hero_user_data_list"][nIndex]["game_nickname"].ToString();
				buff.strGoogleImageURL		= DGUTIL.MakeCommandRecvString(xJson["hero_user_data_list"][nIndex]["google_imageurl"].ToString());
				buff.strSessionID			= xJson["hero_user_data_list"][nIndex]["session_id"].ToString();	
				buff.strDeviceID			= xJson["hero_user_data_list"][nIndex]["device_id"].ToString();
				buff.strUserPushID			= xJson["hero_user_data_list"][nIndex]["user_pushid"].ToString();	
				buff.nLoginDate				= int.Parse(xJson["hero_user_data_list"][nIndex]["login_date"].ToString());
				buff.nLogoutDate			= int.Parse(xJson["hero_user_data_list"][nIndex]["logout_date"].ToString());
				buff.nRegisterDate			= int.Parse(xJson["hero_user_data_list"][nIndex]["register_date"].ToString());
				buff.nFormationIndex		= int.Parse(xJson["hero_user_data_list"][nIndex]["formation_index"].ToString());
				buff.nStartHeroSetID		= int.Parse(xJson["hero_user_data_list"][nIndex]["start_hero_set_id"].ToString());
				
				buff.nUserHeroUID[0]		= int.Parse(xJson["hero_user_data_list"][nIndex]["user_hero_uid_1"].ToString());
				buff.nUserHeroUID[1]		= int.Parse(xJson["hero_user_data_list"][nIndex]["user_hero_uid_2"].ToString());
				buff.nUserHeroUID[2]		= int.Parse(xJson["hero_user_data_list"][nIndex]["user_hero_uid_3"].ToString());
				buff.nLevel					= int.Parse(xJson["hero_user_data_list"][nIndex]["user_level"].ToString());
				buff.nChallengeClearNumber	= int.Parse(xJson["hero_user_data_list"][nIndex]["challenge_clear_number"].ToString());
				buff.nLeagueRanking			= int.Parse(xJson["hero_user_data_list"][nIndex]["league_ranking"].ToString());
				buff.nShareKakaoImage		= int.Parse(xJson["hero_user_data_list"][nIndex]["share_kakaoimage"].ToString());
			}
		}
		else
		{
			return null;	
		}
		
		return buff;
	}
	
	// [-] Login을 통해서 받아낸 Json으로 부터 생성할지, DataLoad때 데이터 생성할지 여부
	public static STRUCT_CARDDATA JsonToStructCardDAta(JsonData xJson, int nIndex)
	{
		STRUCT_CARDDATA buff = new STRUCT_CARDDATA();
		if(xJson != null)
		{
			if( xJson["hero_card_data"] != null )
			{
				buff.nUserUID				= int.Parse(xJson["hero_card_data"][nIndex]["user_uid"].ToString());
				buff.nCardUID				= int.Parse(xJson["hero_card_data"][nIndex]["card_uid"].ToString());
				buff.nCardShareID			= int.Parse(xJson["hero_card_data"][nIndex]["card_share_id"].ToString());
				buff.nCardGrade				= int.Parse(xJson["hero_card_data"][nIndex]["card_grade"].ToString());
				buff.nCardComposeCount		= int.Parse(xJson["hero_card_data"][nIndex]["card_compose_count"].ToString());
				buff.nCardState				= int.Parse(xJson["hero_card_data"][nIndex]["card_state"].ToString());

				buff.nItemID[0] 			= int.Parse(xJson["hero_card_data"][nIndex]["item_id_1"].ToString());
				buff.nItemID[1] 			= int.Parse(xJson["hero_card_data"][nIndex]["item_id_2"].ToString());
				buff.nItemID[2] 			= int.Parse(xJson["hero_card_data"][nIndex]["item_id_3"].ToString());
				buff.nItemID[3] 			= int.Parse(xJson["hero_card_data"][nIndex]["item_id_4"].ToString());
				buff.nItemID[4] 			= int.Parse(xJson["hero_card_data"][nIndex]["item_id_5"].ToString());
				buff.nItemID[5] 			= int.Parse(xJson["hero_card_data"][nIndex]["item_id_6"].ToString());
				
				// The hero spec is looked up from nCardShareID, so that field must be parsed
				// before this call.
				buff.SetHero(Singleton<SpecManager>.Instance.GetSpec_Hero(buff.nCardShareID));
				// All six slots get a lookup, including slots whose item ID is empty; what comes
				// back for such an ID depends on SpecManager.
				for(int i = 0 ; i < MAX_HERO_ITEM_COUNT ; i++)
				{	
					buff.specItem[i] = Singleton<SpecManager>.Instance.GetSpec_Item(buff.nItemID[i]);
				}

				// Called last, after the IDs, hero spec and item specs are all in place on the
				// struct.
				buff.InitBaseInfo();
			}
		}
		else
		{
			return null;	
		}
		
		return buff;
	}
	/// <summary>
	/// The same steps as the indexed card parser, but "hero_card_data" is read as a single object,
	/// for replies that carry one card.
	/// </summary>
	public static STRUCT_CARDDATA JsonToStructCardDAta(JsonData xJson)
	{
		STRUCT_CARDDATA buff = new STRUCT_CARDDATA();
		if(xJson != null)
		{
			if( xJson["hero_card_data"] != null )
			{
				buff.nUserUID				= int.Parse(xJson["hero_card_data"]["user_uid"].ToString());
				buff.nCardUID				= int.Parse(xJson["hero_card_data"]["card_uid"].ToString());
				buff.nCardShareID			= int.Parse(xJson["hero_card_data"]["card_share_id"].ToString());
				buff.nCardGrade				= int.Parse(xJson["hero_card_data"]["card_grade"].ToString());
				buff.nCardComposeCount		= int.Parse(xJson["hero_card_data"]["card_compose_count"].ToString());
				buff.nCardState				= int.Parse(xJson["hero_card_data"]["card_state"].ToString());
				
				buff.nItemID[0] 			= int.Parse(xJson["hero_card_data"]["item_id_1"].ToString());
				buff.nItemID[1] 			= int.Parse(xJson["hero_card_data"]["item_id_2"].ToString());
				buff.nItemID[2] 			= int.Parse(xJson["hero_card_data"]["item_id_3"].ToString());
				buff.nItemID[3] 			= int.Parse(xJson["hero_card_data"]["item_id_4"].ToString());
				buff.nItemID[4] 			= int.Parse(xJson["hero_card_data"]["item_id_5"].ToString());
				buff.nItemID[5] 			= int.Parse(xJson["hero_card_data"]["item_id_6"].ToString());
				
				buff.SetHero(Singleton<SpecManager>.Instance.GetSpec_Hero(buff.nCardShareID));
				for(int i = 0 ; i < MAX_HERO_ITEM_COUNT ; i++)
				{	
					buff.specItem[i] = Singleton<SpecManager>.Instance.GetSpec_Item(buff.nItemID[i]);
				}

				buff.InitBaseInfo();
			}
		}
		else
		{
			return null;	
		}
		
		return buff;
	}
	
	/// <summary>
	/// Reads one item from the "hero_item_data" object. The share ID is only used to look up
	/// specItem and is not stored on the struct.
	/// </summary>
	public static STRUCT_ITEM JsonToStructItemData(JsonData xJson)
	{
		STRUCT_ITEM buff = new STRUCT_ITEM();
		if(xJson != null)
		{
			if( xJson["hero_item_data"] != null )
			{
				buff.nItemUID 				= int.Parse(xJson["hero_item_data"]["item_uid"].ToString());
				buff.nItemCount 			= int.Parse(xJson["hero_item_data"]["item_count"].ToString());
				int nItemShareID 			= int.Parse(xJson["hero_item_data"]["item_share_id"].ToString());
					
				// The result depends on SpecManager already holding item specs for this share ID.
				buff.specItem				= Singleton<SpecManager>.Instance.GetSpec_Item(nItemShareID);
			}
		}
		else
		{							
			return null;	
		}
		
		return buff;
	}

	/// <summary>
	/// The array form of the item parser: reads element nIndex of "hero_item_data" and attaches its
	/// spec the same way.
	/// </summary>
	public static STRUCT_ITEM JsonToStructItemData(JsonData xJson, int nIndex)
	{
		STRUCT_ITEM buff = new STRUCT_ITEM();
		if(xJson != null)
		{
			if( xJson["hero_item_data"] != null )
			{
				buff.nItemUID 				= int.Parse(xJson["hero_item_data"][nIndex]["item_uid"].ToString());
				buff.nItemCount 			= int.Parse(xJson["hero_item_data"][nIndex]["item_count"].ToString());
				int nItemShareID 			= int.Parse(xJson["hero_item_data"][nIndex]["item_share_id"].ToString());
					
				buff.specItem				= Singleton<SpecManager>.Instance.GetSpec_Item(nItemShareID);
			}
		}
		else
		{							
			return null;	
		}
		
		return buff;
	}
	
	/// <summary>
	/// Reads stage entry nIndex of "stage_data" into a STRUCT_STAGE. No specs are attached, so spec
	/// data does not need to be loaded for this call.
	/// </summary>
	public static STRUCT_STAGE JsonToStructStageData(JsonData xJson, int nIndex)
	{
		STRUCT_STAGE buff = new STRUCT_STAGE();
		if(xJson != null)
		{
			if( xJson["stage_data"] != null )
			{
				buff.nStageID 				= int.Parse(xJson["stage_data"][nIndex]["stage_id"].ToString());
				buff.nScenarioID 			= int.Parse(xJson["stage_data"][nIndex]["scenario_id"].ToString());	
				buff.nClearCount 			= int.Parse(xJson["stage_data"][nIndex]["clear_count"].ToString());
				buff.nClearGrade 			= int.Parse(xJson["stage_data"][nIndex]["clear_grade"].ToString());		
				// The JSON key is next_reset_date, but the value is stored in nNextResetTime.
				buff.nNextResetTime			= int.Parse(xJson["stage_data"][nIndex]["next_reset_date"].ToString());	
				buff.nRefillCount			= int.Parse(xJson["stage_data"][nIndex]["stage_point_refill_count"].ToString());
			}
		}
		else
		{							
			return null;	
		}
		
		return buff;
	}
	/// <summary>
	/// The single-object form of the stage parser, with the same keys read from "stage_data"
	/// directly.
	/// </summary>
	public static STRUCT_STAGE JsonToStructStageData(JsonData xJson)
	{
		STRUCT_STAGE buff = new STRUCT_STAGE();
		if(xJson != null)
		{
			if( xJson["stage_data"] != null )
			{
				buff.nStageID 				= int.Parse(xJson["stage_data"]["stage_id"].ToString());
				buff.nScenarioID 			= int.Parse(xJson["stage_data"]["scenario_id"].ToString());	
				buff.nClearCount 			= int.Parse(xJson["stage_data"]["clear_count"].ToString());
				buff.nClearGrade 			= int.Parse(xJson["stage_data"]["clear_grade"].ToString());		
				buff.nNextResetTime = int.Parse(xJson["stage_data"]["next_reset_date"].ToString());	
				buff.nRefillCount			= int.Parse(xJson["stage_data"]["stage_point_refill_count"].ToString());
			}
		}
		else
		{							
			return null;	
		}
		
		return buff;
	}

	/// <summary>
	/// Reads event nIndex of "event_data". The title and icon fields are kept as strings, while the
	/// open, close and reward times are parsed as ints.
	/// </summary>
	public static STRUCT_EVENT JsonToHeroEventData(JsonData xJson, int nIndex)
	{
		STRUCT_EVENT buff = new STRUCT_EVENT();

		if( xJson != null )
		{
			if( xJson["event_data"] != null )
			{	
				buff.nUserUID				= int.Parse(xJson["event_data"][nIndex]["user_uid"].ToString());
				buff.nEventID				= int.Parse(xJson["event_data"][nIndex]["event_id"].ToString());
				buff.strTexitID				= xJson["event_data"][nIndex]["event_title_text"].ToString();
				buff.nOpenTime				= int.Parse(xJson["event_data"][nIndex]["event_open_date"].ToString());
				buff.nCloseTime				= int.Parse(xJson["event_data"][nIndex]["event_close_date"].ToString());
				// The JSON key is spelled "event_allways_flag", and any lookup must match that
				// spelling exactly.
				buff.nAlwaysOpenFlag		= int.Parse(xJson["event_data"][nIndex]["event_allways_flag"].ToString());
				buff.nRewardGrade			= int.Parse(xJson["event_data"][nIndex]["reward_grade"].ToString());
				buff.nNextRewardTime		= int.Parse(xJson["event_data"][nIndex]["next_reward_time"].ToString());
				
				buff.strIcon				= xJson["event_data"][nIndex]["event_icon_1"].ToString();
			}
		}
		else
		{
			return null;
		}

		return buff;
	}

	/// <summary>
	/// The single-object form of the event parser, with the same keys read from "event_data"
	/// directly.
	/// </summary>
	public static STRUCT_EVENT JsonToHeroEventData(JsonData xJson)
	{
		STRUCT_EVENT buff = new STRUCT_EVENT();
		
		if( xJson != null )
		{
			if( xJson["event_data"] != null )
			{	
				buff.nUserUID				= int.Parse(xJson["event_data"]["user_uid"].ToString());
				buff.nEventID				= int.Parse(xJson["event_data"]["event_id"].ToString());
				buff.strTexitID				= xJson["event_data"]["event_title_text"].ToString();
				buff.nOpenTime				= int.Parse(xJson["event_data"]["event_open_date"].ToString());
				buff.nCloseTime				= int.Parse(xJson["event_data"]["event_close_date"].ToString());
				buff.nAlwaysOpenFlag		= int.Parse(xJson["event_data"]["event_allways_flag"].ToString());
				buff.nRewardGrade			= int.Parse(xJson["event_data"]["reward_grade"].ToString());
				buff.nNextRewardTime		= int.Parse(xJson["event_data"]["next_reward_time"].ToString());
				
				buff.strIcon				= xJson["event_data"]["event_icon_1"].ToString();
			}
		}
		else
		{
			return null;
		}
		
		return buff;
	}

	/// <summary>
	/// Reads the main quest object only; there is no indexed form. After parsing, the quest spec is
	/// attached by quest ID.
	/// </summary>
	public static STRUCT_MAINQUEST JsonToHeroMainQuestData(JsonData xJson)
	{
		STRUCT_MAINQUEST buff = new STRUCT_MAINQUEST();

		if( xJson != null )
		{
			if( xJson["main_quest_data"] != null )
			{	
				buff.nQuestID 				= int.Parse(xJson["main_quest_data"]["quest_id"].ToString());
				buff.nQuestValue 			= int.Parse(xJson["main_quest_data"]["quest_value"].ToString());
				buff.nClearFlag 			= int.Parse(xJson["main_quest_data"]["clear_flag"].ToString());
                buff.nTutorialFlag			= int.Parse(xJson["main_quest_data"]["tutorial_view_flag"].ToString());

				// The spec lookup uses nQuestID, so that field must be parsed first.
				buff.specMainQuest =  Singleton<SpecManager>.Instance.GetSpec_MainQuest(buff.nQuestID);
			}
		}
		else
		{
			return null;
		}
		
		return buff;
	}

	/// <summary>
	/// Reads message nIndex of "message_data". The sender is kept as a string even though its key
	/// names a UID.
	/// </summary>
	public static STRUCT_SERVERMESSAGE JsonToHeroMessageData(JsonData xJson, int nIndex)
	{
		STRUCT_SERVERMESSAGE buff = new STRUCT_SERVERMESSAGE();

		if( xJson != null )
		{
			if( xJson["message_data"] != null )
			{	
				buff.nMessageUID 			= int.Parse(xJson["message_data"][nIndex]["message_uid"].ToString());
				buff.nUserUID 				= int.Parse(xJson["message_data"][nIndex]["user_uid"].ToString());
				buff.strSendUser 			= xJson["message_data"][nIndex]["send_user_uid"].ToString();
				buff.strMessage 			= xJson["message_data"][nIndex]["message"].ToString();
				buff.strMessageDes 			= xJson["message_data"][nIndex]["message_des"].ToString();
				buff.nAddGoodsType 			= int.Parse(xJson["message_data"][nIndex]["add_goods_type"].ToString());
				buff.nAddGoodsValue 		= int.Parse(xJson["message_data"][nIndex]["add_goods_value"].ToString());
				buff.nAddGoodsCount 		= int.Parse(xJson["message_data"][nIndex]["add_goods_count"].ToString());
				buff.nReadFlag 				= int.Parse(xJson["message_data"][nIndex]["add_goods_count"].ToString());
				buff.nCreateTime 			= int.Parse(xJson["message_data"][nIndex]["create_time"].ToString());
				buff.nDeleteTime 			= int.Parse(xJson["message_data"][nIndex]["delete_time"].ToString());
			}
		}
		else
		{
			return null;
		}
		
		return buff;
	}

	/// <summary>
	/// The single-object form of the message parser, with the same keys read from "message_data"
	/// directly.
	/// </summary>
	public static STRUCT_SERVERMESSAGE JsonToHeroMessageData(JsonData xJson)
	{
		STRUCT_SERVERMESSAGE buff = new STRUCT_SERVERMESSAGE();

		if( xJson != null )
		{
			if( xJson["message_data"] != null )
			{	
				buff.nMessageUID 			= int.Parse(xJson["message_data"]["message_uid"].ToString());
				buff.nUserUID 				= int.Parse(xJson["message_data"]["user_uid"].ToString());
				buff.strSendUser 			= xJson["message_data"]["send_user_uid"].ToString();
				buff.strMessage 			= xJson["message_data"]["message"].ToString();
				buff.strMessageDes 			= xJson["message_data"]["message_des"].ToString();
				buff.nAddGoodsType 			= int.Parse(xJson["message_data"]["add_goods_type"].ToString());
				buff.nAddGoodsValue 		= int.Parse(xJson["message_data"]["add_goods_value"].ToString());
				buff.nAddGoodsCount 		= int.Parse(xJson["message_data"]["add_goods_count"].ToString());
				buff.nReadFlag 				= int.Parse(xJson["message_data"]["add_goods_count"].ToString());
				buff.nCreateTime 			= int.Parse(xJson["message_data"]["create_time"].ToString());
				buff.nDeleteTime 			= int.Parse(xJson["message_data"]["delete_time"].ToString());
			}
		}
		else
		{
			return null;
		}
		
		return buff;
	}
}
