/*
 * Tracks one combatant's battle state: HP, cooldowns, tick stamps, score points and a list of
 * timed buffs. Buffs enter through AddBuff or AddOverLapBuff. MinusBuffCount ages most buff types
 * by one count and drops expired ones. The damage-reduction, aggro and reflection queries spend
 * counts of their own types as they are read. Calling one of those queries twice therefore
 * consumes twice, so each call should match one game event.
 */
using System.Collections.Generic;
using UnityEngine;

public class STRUCT_BATTLEDATA
{
	public int nSlotIndex;

	public int nMaxHP;

	public int nCurrentHP;

	public int nAttackCoolTime;

	public int nSkillCoolTime;

	public int nAttackValue;

	public long n64AttackTick;

	public long n64SkillTick;

	public int nElementType;

	public int nElementAttack;

	public int nElementDefense;

	public int nElementDefenseSum;

	public int nFightType;

	public int nFightAttack;

	public int nFightDefense;

	public int nFightDefenseSum;

	public int nKillPoint;

	public int nAttackPoint;

	public int nDefensePoint;

	public int nSkillValue;

	public int nHealValue;

	public int nDeadValue;

	public SPEC_HERO specHero;

	/// <summary>
	/// Both lists get their values from field initializers, which run before the constructor body,
	/// so the constructor's ClearData can call Clear on them.
	/// </summary>
	public List<int> listAssistPoint = new List<int>();

	public List<STRUCT_BUFF> listBuff = new List<STRUCT_BUFF>();

	public STRUCT_BATTLEDATA()
	{
		ClearData();
	}

	/// <summary>
	/// The MVP score is attack points plus defense points plus heal value, e.g. 300 + 120 + 80 =
	/// 380.
	/// </summary>
	public int GetMvpPoint()
	{
		return this.nAttackPoint + this.nDefensePoint + this.nHealValue;
	}

	public void ClearData()
	{
		this.nSlotIndex = 0;
		this.nMaxHP = 0;
		this.nCurrentHP = 0;
		this.nAttackCoolTime = 0;
		this.nSkillCoolTime = 0;
		this.nAttackValue = 0;
		this.n64AttackTick = 0L;
		this.n64SkillTick = 0L;
		this.nKillPoint = 0;
		this.nAttackPoint = 0;
		this.nDefensePoint = 0;
		this.listBuff.Clear();
		this.listAssistPoint.Clear();
		this.specHero = new SPEC_HERO();
	}

	/// <summary>
	/// Always appends a new entry, even when that type is already present; a type of 0 or below is
	/// ignored. The queries below sum over duplicate entries.
	/// </summary>
	public void AddBuff(int nBuffType, int nBuffCount, int nBuffValue)
	{
		if (nBuffType > 0)
		{
			STRUCT_BUFF sTRUCT_BUFF = new STRUCT_BUFF();
			sTRUCT_BUFF.nBuffSkillType = nBuffType;
			sTRUCT_BUFF.nBuffSkillCount = nBuffCount;
			sTRUCT_BUFF.nBuffSkillValue = nBuffValue;
			this.listBuff.Add(sTRUCT_BUFF);
		}
	}

	/// <summary>
	/// Merges into the first entry of the same type by adding count and value: count 2 value 10
	/// plus count 3 value 5 gives count 5 value 15. A new entry is appended only when no entry of
	/// that type exists.
	/// </summary>
	public void AddOverLapBuff(int nBuffType, int nBuffCount, int nBuffValue)
	{
		if (nBuffType > 0)
		{
			for (int i = 0; i < this.listBuff.Count; i++)
			{
				if (this.listBuff[i].nBuffSkillType == nBuffType)
				{
					this.listBuff[i].nBuffSkillCount = nBuffCount + this.listBuff[i].nBuffSkillCount;
					this.listBuff[i].nBuffSkillValue = nBuffValue + this.listBuff[i].nBuffSkillValue;
					return;
				}
			}
			STRUCT_BUFF sTRUCT_BUFF = new STRUCT_BUFF();
			sTRUCT_BUFF.nBuffSkillType = nBuffType;
			sTRUCT_BUFF.nBuffSkillCount = nBuffCount;
			sTRUCT_BUFF.nBuffSkillValue = nBuffValue;
			this.listBuff.Add(sTRUCT_BUFF);
		}
	}

	public void MinusBuffCount()
	{
		// Walks backward so that RemoveAt does not shift entries that have not been visited yet.
		for (int i = this.listBuff.Count - 1; i >= 0; i--)
		{
			// Types 1, 2, 8, 12, 14 and 15 are skipped here, and entries of those types are never
			// removed by this method. Types 1, 2, 8, 12 and 15 lose counts in the queries below
			// instead; 14 is not decremented in this class.
			if (this.listBuff[i].nBuffSkillCount > 0 && this.listBuff[i].nBuffSkillType != 8 && this.listBuff[i].nBuffSkillType != 12 && this.listBuff[i].nBuffSkillType != 1 && this.listBuff[i].nBuffSkillType != 2 && this.listBuff[i].nBuffSkillType != 14 && this.listBuff[i].nBuffSkillType != 15)
			{
				this.listBuff[i].nBuffSkillCount = this.listBuff[i].nBuffSkillCount - 1;
				if (this.listBuff[i].nBuffSkillCount == 0)
				{
					this.listBuff.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// Adds up the values of all type-15 buffs that still have counts and spends one count from
	/// each. A null list yields 0.
	/// </summary>
	public int GetReflectionRate()
	{
		int result;

		if (this.listBuff == null)
		{
			result = 0;
		}
		else
		{
			int nRate = 0;
			for (int i = 0; i < this.listBuff.Count; i++)
			{
				if (this.listBuff[i].nBuffSkillType == 15 && this.listBuff[i].nBuffSkillCount > 0)
				{
					nRate += this.listBuff[i].nBuffSkillValue;
					this.listBuff[i].nBuffSkillCount = this.listBuff[i].nBuffSkillCount - 1;
					Debug.Log("리플렉스 남은 카운트 : " + this.listBuff[i].nBuffSkillCount);
				}
			}
			result = nRate;
		}
		return result;
	}

	/// <summary>
	/// Sums the values of type-7 buffs with a positive count without spending any counts.
	/// </summary>
	public int GetElementBuffAttackDamgeRate()
	{
		int result;

		if (this.listBuff == null)
		{
			result = 0;
		}
		else
		{
			int nRate = 0;
			for (int i = 0; i < this.listBuff.Count; i++)
			{
				if (this.listBuff[i].nBuffSkillType == 7 && this.listBuff[i].nBuffSkillCount > 0)
				{
					nRate += this.listBuff[i].nBuffSkillValue;
				}
			}
			result = nRate;
		}
		return result;
	}

	public int GetElementBuffDefenceDamgeRate()
	{
		return 0;
	}

	/// <summary>
	/// Sums the values of type-11 buffs with a positive count without spending any counts.
	/// </summary>
	public int GetFightTypeBuffAttackDamgeRate()
	{
		int result;

		if (this.listBuff == null)
		{
			result = 0;
		}
		else
		{
			int nRate = 0;
			for (int i = 0; i < this.listBuff.Count; i++)
			{
				if (this.listBuff[i].nBuffSkillType == 11 && this.listBuff[i].nBuffSkillCount > 0)
				{
					nRate += this.listBuff[i].nBuffSkillValue;
				}
			}
			result = nRate;
		}
		return result;
	}

	public int GetFightTypeBuffDefenceDamgeRate()
	{
		return 0;
	}

	/// <summary>
	/// Sums type-14 values whatever their count and consumes nothing; entries of 10 and 5 give 15.
	/// </summary>
	public int GetAddDamegeBuffValue()
	{
		int result;

		if (this.listBuff == null)
		{
			result = 0;
		}
		else
		{
			bool bFound = false;
			int nValue = 0;
			for (int i = 0; i < this.listBuff.Count; i++)
			{
				if (this.listBuff[i].nBuffSkillType == 14)
				{
					nValue += this.listBuff[i].nBuffSkillValue;
					bFound = true;
				}
			}
			if (bFound)
			{
				Debug.Log("추가데미지 = " + nValue);
				result = nValue;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Each active type 1, 8 or 12 buff cuts the damage by its percent in list order and spends one
	/// count. For example, 200 damage with buffs of 50 and 20 gives 200 - 100 = 100, then 100 - 20
	/// = 80.
	/// </summary>
	public int GetDamageReduceBuffRate(int nDamege)
	{
		int result;

		if (this.listBuff == null)
		{
			result = nDamege;
		}
		else
		{
			bool bReduced = false;
			int nReduced = nDamege;
			for (int i = 0; i < this.listBuff.Count; i++)
			{
				if (this.listBuff[i].nBuffSkillType == 1 || this.listBuff[i].nBuffSkillType == 12 || this.listBuff[i].nBuffSkillType == 8)
				{
					if (this.listBuff[i].nBuffSkillCount > 0)
					{
						this.listBuff[i].nBuffSkillCount = this.listBuff[i].nBuffSkillCount - 1;
						// Truncates toward zero, so 99 damage at 30 percent removes 99 * 30 / 100
						// = 29, leaving 70.
						nReduced -= nReduced * this.listBuff[i].nBuffSkillValue / 100;
						bReduced = true;
					}
				}
			}
			if (bReduced)
			{
				Debug.Log(string.Concat(new object[]
				{
					"리듀스 전 : ",
					nDamege,
					"리듀스 후 : ",
					nReduced
				}));
				// A reduced result is floored at 1. When no buff applied, the original damage is
				// returned unchanged, even if it is 0.
				if (nReduced < 1)
				{
					result = 1;
				}
				else
				{
					result = nReduced;
				}
			}
			else
			{
				result = nDamege;
			}
		}
		return result;
	}

	/// <summary>
	/// Only the first active type-2 buff is spent, and only one count of it, even if several such
	/// buffs exist.
	/// </summary>
	public bool IsAggroSkill()
	{
		bool result;

		if (this.listBuff == null)
		{
			result = false;
		}
		else
		{
			for (int i = 0; i < this.listBuff.Count; i++)
			{
				if (this.listBuff[i].nBuffSkillType == 2 && this.listBuff[i].nBuffSkillCount > 0)
				{
					this.listBuff[i].nBuffSkillCount = this.listBuff[i].nBuffSkillCount - 1;
					return true;
				}
			}
			result = false;
		}
		return result;
	}
}
