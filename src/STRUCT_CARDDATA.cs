/// <summary>
/// Represents one hero card with its grade, compose count, six item slots, hero and skill specs and
/// a buff, and computes the card's stats. SetHero attaches the hero spec and looks up its skill.
/// InitBaseInfo then derives HP, speed and attack from the hero stats, spec-table rates, equipped
/// items and the player's own bonuses, so it must run after the hero and items are set. Each Item
/// getter sums one stat over the slots whose item ID is nonzero.
/// </summary>
public class STRUCT_CARDDATA
{
	public int nUserUID;

	public int nCardUID;

	public int nCardShareID;

	public int nCardGrade;

	public int nCardComposeCount;

	public int nCardState;

	public int[] nItemID;

	public int nNPCCardLevel;

	public int nCardHP;

	public int nCardAttack;

	public int nCardSpeed;

	private SPEC_HERO m_specHero;

	public SPEC_ITEM[] specItem;

	public SPEC_SKILL specSkill;

	public STRUCT_BUFF tBuff;

	public SPEC_HERO specHero
	{
		get
		{
			return this.m_specHero;
		}
	}

	/// <summary>
	/// nItemID and specItem are both sized 6 because ClearData indexes nItemID using specItem's
	/// length.
	/// </summary>
	public STRUCT_CARDDATA()
	{
		this.m_specHero = new SPEC_HERO();
		this.specSkill = new SPEC_SKILL();
		this.nItemID = new int[6];
		this.specItem = new SPEC_ITEM[6];
		this.tBuff = new STRUCT_BUFF();
		for (int i = 0; i < this.specItem.Length; i++)
		{
			this.specItem[i] = new SPEC_ITEM();
		}
		this.ClearData();
	}

	public void SetHero(SPEC_HERO specHero)
	{
		// A null hero is ignored. The skill is replaced only when the hero's skill ID is positive;
		// otherwise the previous skill stays.
		if (specHero != null)
		{
			this.m_specHero = specHero;
			if (specHero.nSkillID > 0)
			{
				this.specSkill = Singleton<SpecManager>.Instance.GetSpec_Skill(specHero.nSkillID);
			}
		}
	}

	public void ClearData()
	{
		this.nNPCCardLevel = 0;
		this.nUserUID = 0;
		this.nCardUID = 0;
		this.nCardShareID = 0;
		this.nCardGrade = 0;
		this.nCardState = 0;
		this.m_specHero.ClearData();
		this.specSkill.ClearData();
		this.tBuff.ClearData();
		for (int i = 0; i < this.specItem.Length; i++)
		{
			this.specItem[i].ClearData();
			this.nItemID[i] = 0;
		}
		this.nCardHP = 0;
		this.nCardAttack = 0;
		this.nCardSpeed = 0;
	}

	public void InitBaseInfo()
	{
		// The enhance rate acts as a percentage: stat HP 1000 at rate 120 gives 1000 * 120 / 100 =
		// 1200. Item HP and the player's HP bonus are then added.
		this.nCardHP = this.specHero.nStatHP * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(this.specHero.nHeroGrade, this.nCardGrade) / 100 + this.GetItemHP() + MainApp.instance.GamePlayer.GetUserHP();
		// The compose rate is divided by 10000, so attack speed 2000 at rate 10500 gives 2100.
		this.nCardSpeed = this.specHero.nStatAttackSpeed * Singleton<SpecManager>.Instance.GetSpec_ComposeSpeedRate(this.nCardComposeCount) / 10000;
		this.nCardAttack = this.specHero.nStatAttack * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(this.specHero.nHeroGrade, this.nCardGrade) / 100 + this.GetItemAttack() + MainApp.instance.GamePlayer.GetUserAttack();
	}

	/// <summary>
	/// Uses the same formula as nCardSpeed in InitBaseInfo but computes it on demand; returns 0
	/// when specHero is null.
	/// </summary>
	public int GetAttackSpeed()
	{
		int result = 0;
		if (this.specHero != null)
		{
			result = this.specHero.nStatAttackSpeed * Singleton<SpecManager>.Instance.GetSpec_ComposeSpeedRate(this.nCardComposeCount) / 10000;
		}
		return result;
	}

	public int GetItemAttack()
	{
		int nSum = 0;
		for (int i = 0; i < this.specItem.Length; i++)
		{
			if (this.specItem[i] != null)
			{
				// Slots whose item ID is 0 count as empty and are skipped, as in every Item getter
				// here.
				if (this.specItem[i].nItemID != 0)
				{
					nSum += this.specItem[i].nStatAttack;
				}
			}
		}
		return nSum;
	}

	public int GetItemHP()
	{
		int nSum = 0;
		for (int i = 0; i < this.specItem.Length; i++)
		{
			if (this.specItem[i] != null)
			{
				if (this.specItem[i].nItemID != 0)
				{
					nSum += this.specItem[i].nStatHP;
				}
			}
		}
		return nSum;
	}

	public int GetItemElementAttack()
	{
		int nSum = 0;
		for (int i = 0; i < this.specItem.Length; i++)
		{
			if (this.specItem[i] != null)
			{
				if (this.specItem[i].nItemID != 0)
				{
					nSum += this.specItem[i].nStatElementalAttack;
				}
			}
		}
		return nSum;
	}

	public int GetItemElementDefense()
	{
		int nSum = 0;
		for (int i = 0; i < this.specItem.Length; i++)
		{
			if (this.specItem[i] != null)
			{
				if (this.specItem[i].nItemID != 0)
				{
					nSum += this.specItem[i].nStatElementalDefense;
				}
			}
		}
		return nSum;
	}

	public int GetItemFightAttack()
	{
		int nSum = 0;
		for (int i = 0; i < this.specItem.Length; i++)
		{
			if (this.specItem[i] != null)
			{
				if (this.specItem[i].nItemID != 0)
				{
					nSum += this.specItem[i].nStatFightTypeAttack;
				}
			}
		}
		return nSum;
	}

	public int GetItemFightDefense()
	{
		int nSum = 0;
		for (int i = 0; i < this.specItem.Length; i++)
		{
			if (this.specItem[i] != null)
			{
				if (this.specItem[i].nItemID != 0)
				{
					nSum += this.specItem[i].nStatFightTypeDefense;
				}
			}
		}
		return nSum;
	}

	/// <summary>
	/// Returns 0 while no hero is set, i.e. while the hero ID is 0.
	/// </summary>
	public int GetHeroGrade()
	{
		int result = 0;
		if (this.specHero != null)
		{
			if (this.specHero.nHeroID != 0)
			{
				result = this.specHero.nHeroGrade;
			}
		}
		return result;
	}

	public int GetCardGrade()
	{
		return this.nCardGrade;
	}

	public int GetComposeCount()
	{
		return this.nCardComposeCount;
	}
}
