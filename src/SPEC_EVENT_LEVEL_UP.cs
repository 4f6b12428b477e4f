/// <summary>
/// Holds a level reward row with five-entry reward arrays. ClearData replaces the arrays with new
/// zeroed ones, so references taken earlier keep their old contents.
/// </summary>
public class SPEC_EVENT_LEVEL_UP
{
	public int nLevel;
	public int nIndex;
	public int[] nRewardType;
	public int[] nRewardValue1;
	public int[] nRewardvalue2;

	public SPEC_EVENT_LEVEL_UP()
	{
	    this.nRewardType        = null;
	    this.nRewardValue1      = null;
	    this.nRewardvalue2      = null;
		ClearData();
	}

	public void ClearData()
	{
		nLevel = 0;
		nIndex = 0;
		nRewardType = new int[5];
		nRewardValue1 = new int[5];
		nRewardvalue2 = new int[5];
	}
}
