/// <summary>
/// Stores a user's league formation as nine card UID slots; ClearData fills each slot with -1
/// instead of 0.
/// </summary>
public class STRUCT_LEAGUE_FORMATION
{
	public int nUserUID;

	public int nFormationIndex;

	public int[] nFormationCardUID = new int[9];

	public STRUCT_LEAGUE_FORMATION()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nUserUID = 0;
		this.nFormationIndex = 0;
		for (int i = 0; i < this.nFormationCardUID.Length; i++)
		{
			this.nFormationCardUID[i] = -1;
		}
	}
}
