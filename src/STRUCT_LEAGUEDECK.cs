/// <summary>
/// Describes one card placed at a league deck position, with its grade, compose count and six item
/// IDs.
/// </summary>
public class STRUCT_LEAGUEDECK
{
	public int nUserUID;

	public int nPositionIndex;

	public int nCardUID;

	public int nCardShareID;

	public int nCardGrade;

	public int nCardComposeCount;

	public int[] nItemID;

	public STRUCT_LEAGUEDECK()
	{
		// Allocated before ClearData because ClearData loops over this array.
		this.nItemID = new int[6];
		this.ClearData();
	}

	public void ClearData()
	{
		this.nUserUID = 0;
		this.nPositionIndex = 0;
		this.nCardUID = 0;
		this.nCardShareID = 0;
		this.nCardGrade = 0;
		for (int i = 0; i < this.nItemID.Length; i++)
		{
			this.nItemID[i] = 0;
		}
	}
}
