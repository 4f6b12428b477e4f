/*
 * Aggregates a nine-slot lineup into team totals for HP, attack and defense, each split into
 * fight-type and element parts. CalcStateData checks both input arrays, clears the totals, then
 * adds each occupied slot's contribution. Player cards combine hero stats, enhancement rate,
 * items, challenge bonuses and the slot's team buff. Cards with a nonzero UID of 1 or below use
 * only their NPC level and items.
 */
using UnityEngine;

public class STRUCT_FORMATION_STATE
{
	public int nHP;

	public int nAttack;

	public int nFTypeAttack;

	public int nElementAttack;

	public int nDefense;

	public int nFTypeDefense;

	public int nElementDefense;

	public STRUCT_FORMATION_STATE()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nHP = 0;
		this.nAttack = 0;
		this.nFTypeAttack = 0;
		this.nElementAttack = 0;
		this.nDefense = 0;
		this.nFTypeDefense = 0;
		this.nElementDefense = 0;
	}

	/// <summary>
	/// Both arrays must hold exactly 9 entries. Otherwise a message is logged and the totals keep
	/// their previous values, because ClearData is not reached. tChallengeData is read for every
	/// player card, so it must be non-null whenever one is present.
	/// </summary>
	public void CalcStateData(STRUCT_CARDDATA[] tCardList, STRUCT_TEAMBUFFDATA[] tTeamBuffList, STRUCT_CHALLENGE tChallengeData)
	{
		if (tCardList.Length != 9)
		{
			Debug.Log("CARDDATA SIZE NOT 9.");
		}
		else if (tTeamBuffList.Length != 9)
		{
			Debug.Log("TEAMBUFFDATA SIZE NOT 9.");
		}
		else
		{
			this.ClearData();
			for (int i = 0; i < 9; i++)
			{
				if (tCardList[i] != null)
				{
					// Null slots and slots with UID 0 are treated as empty and add nothing.
					if (tCardList[i].nCardUID != 0)
					{
						if (tCardList[i].nCardUID > 1)
						{
							// The team buff applies after the additive sum. Stat 1000 at rate 120
							// gives 1200, items 50 and challenge 30 bring it to 1280, and a 10
							// percent team buff yields 1280 * 110 / 100 = 1408.
							this.nHP += (tCardList[i].specHero.nStatHP * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(tCardList[i].specHero.nHeroGrade, tCardList[i].nCardGrade) / 100 + tCardList[i].GetItemHP() + tChallengeData.nHPUP) * (100 + tTeamBuffList[i].nHPUP) / 100;
							int nCardAttack = (tCardList[i].specHero.nStatAttack * Singleton<SpecManager>.Instance.GetSpec_EnhanceStatAddRate(tCardList[i].specHero.nHeroGrade, tCardList[i].nCardGrade) / 100 + tCardList[i].GetItemAttack() + tChallengeData.nAttackUP) * (100 + tTeamBuffList[i].nAttackUP) / 100;
							// Attack is scaled by speed. With speed 2000, nAttackInterval = 500
							// and attack 300 becomes 300*1000/500 = 600. A speed of 0 would make
							// this division throw.
							int nAttackInterval = 1000000 / tCardList[i].GetAttackSpeed();
							// Both divisions truncate: speed 3000 gives an interval of 333, so
							// attack 300 becomes 300 * 1000 / 333 = 900.
							nCardAttack = nCardAttack * 1000 / nAttackInterval;
							// The rates are percentages added on top of the scaled attack. Attack
							// 600 with fight rate 20 and element rate 10 adds 720 to nFTypeAttack,
							// 660 to nElementAttack and 1380 to nAttack.
							int nFightTypeRate = tCardList[i].GetItemFightAttack() + tTeamBuffList[i].nFightTypeAttackUP + tChallengeData.nFightTypeAttackUP;
							int nElementRate = tCardList[i].GetItemElementAttack() + tTeamBuffList[i].nElementAttackUP + tChallengeData.nElementAttackUP;
							this.nFTypeAttack += nCardAttack + nCardAttack * nFightTypeRate / 100;
							this.nElementAttack += nCardAttack + nCardAttack * nElementRate / 100;
							this.nAttack += nCardAttack + nCardAttack * nFightTypeRate / 100 + (nCardAttack + nCardAttack * nElementRate / 100);
							this.nFTypeDefense += tCardList[i].GetItemFightDefense() + tTeamBuffList[i].nFightTypeDefenseUP + tChallengeData.nFightTypeDefenseUP;
							this.nElementDefense += tCardList[i].GetItemElementDefense() + tTeamBuffList[i].nElementDefenseUP + tChallengeData.nElementDefenseUP;
							// Defense is purely additive with no stat base; nDefense is the
							// fight-type part plus the element part.
							this.nDefense += tCardList[i].GetItemFightDefense() + tTeamBuffList[i].nFightTypeDefenseUP + tChallengeData.nFightTypeDefenseUP + (tCardList[i].GetItemElementDefense() + tTeamBuffList[i].nElementDefenseUP + tChallengeData.nElementDefenseUP);
						}
						else
						{
							// On the NPC path the level acts as a percentage bonus, so level 20
							// turns 500 HP into 500 * 120 / 100 = 600. Team buffs and challenge
							// bonuses are ignored here.
							this.nHP += tCardList[i].specHero.nStatHP * (100 + tCardList[i].nNPCCardLevel) / 100 + tCardList[i].GetItemHP();
							int nCardAttack = tCardList[i].specHero.nStatAttack * (100 + tCardList[i].nNPCCardLevel) / 100 + tCardList[i].GetItemAttack();
							int nAttackInterval = 1000000 / tCardList[i].GetAttackSpeed();
							nCardAttack = nCardAttack * 1000 / nAttackInterval;
							int nFightTypeRate = tCardList[i].GetItemFightAttack();
							int nElementRate = tCardList[i].GetItemElementAttack();
							this.nFTypeAttack += nCardAttack + nCardAttack * nFightTypeRate / 100;
							this.nElementAttack += nCardAttack + nCardAttack * nElementRate / 100;
							this.nAttack += nCardAttack + nCardAttack * nFightTypeRate / 100 + (nCardAttack + nCardAttack * nElementRate / 100);
							this.nFTypeDefense += tCardList[i].GetItemFightDefense();
							this.nElementDefense += tCardList[i].GetItemElementDefense();
							this.nDefense += tCardList[i].GetItemFightDefense() + tCardList[i].GetItemElementDefense();
						}
					}
				}
			}
		}
	}
}
