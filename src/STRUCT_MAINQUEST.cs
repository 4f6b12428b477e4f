/// <summary>
/// Tracks a main quest's ID, clear flag, progress value and tutorial flag alongside its spec, which
/// ClearData replaces with a new instance.
/// </summary>
public class STRUCT_MAINQUEST
{
	public int nQuestID;

	public int nClearFlag;

	public int nQuestValue;

	public int nTutorialFlag;

	public SPEC_MAINQUEST specMainQuest;

	public STRUCT_MAINQUEST()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nQuestID = 0;
		this.nClearFlag = 0;
		this.nQuestValue = 0;
		this.nTutorialFlag = 0;
		this.specMainQuest = new SPEC_MAINQUEST();
	}
}
