/// <summary>
/// Holds one main quest spec row: title texts, a shortcut ID, two tutorial IDs, a type with two
/// subtypes, a target value and one reward. ClearData allocates new two-entry arrays on every call,
/// so references taken earlier keep their values.
/// </summary>
public class SPEC_MAINQUEST
{
	public int nID;
	public string strTitle;
	public string strSubTitle;
	public int nShortCutID;
	public int[] nTutorialID;
	public int nMainQuestType;
	public int[] nMainQuestSubType;
	public int nMainQuestValue;
	public int nMainQuestRewardType;
	public int nMainQuestRewardValue;
	public int nMainQuestRewardCount;
	public string strGoogle;

	public SPEC_MAINQUEST()
	{
		ClearData();
	}

    public void ClearData()
    {
        nID = 0;
        strTitle = string.Empty;
        strSubTitle = string.Empty;
		nShortCutID = 0;
		nTutorialID = new int[2];
        nMainQuestType = 0;
		nMainQuestSubType = new int[2];
        nMainQuestValue = 0;
        nMainQuestRewardType = 0;
        nMainQuestRewardValue = 0;
        nMainQuestRewardCount = 0;
        strGoogle = string.Empty;
    }
}
