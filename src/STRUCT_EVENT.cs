/// <summary>
/// Holds one event's ID, text and icon references, reward grade, timing fields and an always-open
/// flag; both strings start as empty rather than null.
/// </summary>
public class STRUCT_EVENT
{
	public int nUserUID;

	public int nEventID;

	public string strTexitID = string.Empty;

	public string strIcon = string.Empty;

	public int nRewardGrade;

	public int nNextRewardTime;

	public int nOpenTime;

	public int nCloseTime;

	public int nAlwaysOpenFlag;

	public STRUCT_EVENT()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nUserUID = 0;
		this.nEventID = 0;
		this.nRewardGrade = 0;
		this.nNextRewardTime = 0;
		this.nOpenTime = 0;
		this.nCloseTime = 0;
		this.strTexitID = string.Empty;
		this.strIcon = string.Empty;
	}
}
