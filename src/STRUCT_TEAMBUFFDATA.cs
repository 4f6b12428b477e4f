/// <summary>
/// Team buff bonuses summed for one formation slot.
/// </summary>
public class STRUCT_TEAMBUFFDATA
{
	public int nAttackUP;

	public int nHPUP;

	public int nFightTypeAttackUP;

	public int nFightTypeDefenseUP;

	public int nElementAttackUP;

	public int nElementDefenseUP;

	public STRUCT_TEAMBUFFDATA()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nAttackUP = 0;
		this.nHPUP = 0;
		this.nFightTypeAttackUP = 0;
		this.nFightTypeDefenseUP = 0;
		this.nElementAttackUP = 0;
		this.nElementDefenseUP = 0;
	}
}
