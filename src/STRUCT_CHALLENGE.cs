/// <summary>
/// Stores a player's challenge progress and ranking together with six stat bonuses derived from
/// that progress.
/// </summary>
public class STRUCT_CHALLENGE
{
	public int nUserUID;

	public int nClearNumber;

	public int nChallengeRanking;

	public int nUserLevel;

	public int nRegDate;

	public int nAttackUP;

	public int nHPUP;

	public int nFightTypeAttackUP;

	public int nFightTypeDefenseUP;

	public int nElementAttackUP;

	public int nElementDefenseUP;

	public STRUCT_CHALLENGE()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nUserUID = 0;
		this.nClearNumber = 0;
		this.nChallengeRanking = 0;
		this.nUserLevel = 0;
		this.nRegDate = 0;
		this.nAttackUP = 0;
		this.nHPUP = 0;
		this.nFightTypeAttackUP = 0;
		this.nFightTypeDefenseUP = 0;
		this.nElementAttackUP = 0;
		this.nElementDefenseUP = 0;
	}

	/// <summary>
	/// Rebuilds the bonuses from zero by summing six stats over every stage from 0 through
	/// nClearNumber inclusive. Each stage is fetched with the fixed first argument 1000, and stages
	/// the lookup returns null for are skipped. For example, nClearNumber 2 adds stages 0, 1 and 2.
	/// </summary>
	public void InitChallengeStat()
	{
		this.nAttackUP = 0;
		this.nHPUP = 0;
		this.nFightTypeAttackUP = 0;
		this.nFightTypeDefenseUP = 0;
		this.nElementAttackUP = 0;
		this.nElementDefenseUP = 0;
		for (int i = 0; i <= this.nClearNumber; i++)
		{
			SPEC_STAGE spec_ScenarioStage = Singleton<SpecManager>.Instance.GetSpec_ScenarioStage(1000, i);
			if (spec_ScenarioStage != null)
			{
				this.nAttackUP += spec_ScenarioStage.nStatAttack;
				this.nHPUP += spec_ScenarioStage.nStatHP;
				this.nFightTypeAttackUP += spec_ScenarioStage.nStatFightTypeAttack;
				this.nFightTypeDefenseUP += spec_ScenarioStage.nStatFightTypeDefense;
				this.nElementAttackUP += spec_ScenarioStage.nStatElementalAttack;
				this.nElementDefenseUP += spec_ScenarioStage.nStatElementalDefense;
			}
		}
	}
}
