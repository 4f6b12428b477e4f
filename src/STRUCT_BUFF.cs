/// <summary>
/// Describes one buff as a skill ID, type, value and remaining count, all zeroed on construction
/// and by ClearData.
/// </summary>
public class STRUCT_BUFF
{
	public int nBuffSkillID;

	public int nBuffSkillType;

	public int nBuffSkillValue;

	public int nBuffSkillCount;

	public STRUCT_BUFF()
	{
		ClearData();
	}

	public void ClearData()
	{
		this.nBuffSkillID = 0;
		this.nBuffSkillType = 0;
		this.nBuffSkillValue = 0;
		this.nBuffSkillCount = 0;
	}
}
