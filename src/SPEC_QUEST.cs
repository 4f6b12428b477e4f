/// <summary>
/// Holds one quest spec row: ID, number, type, main type, two subtypes, target value, reward type
/// and value, title, description and icon keys, and a shortcut ID. The constructor calls ClearData,
/// which zeroes every number and empties every string.
/// </summary>
public class SPEC_QUEST
{
	public int nQuestID;
	public int nQuestNumber;
	public int nQuestType;
	public int nQuestMainType;
	public int nQuestSubType;
	public int nQuestSubType2;
	public int nQuestValue;
	public int nQuestRewardType;
	public int nQuestRewardValue;
	public int nQuestGoogle;
	public string strQuestTitle;
	public string strQuestDes;
	public string strQuestIcon;
	public int nShortCutID;

	public SPEC_QUEST()
	{
		ClearData();
	}

    public void ClearData()
    {
        nQuestID = 0;
        nQuestNumber = 0;
        nQuestType = 0;
	    nQuestMainType = 0;
        nQuestSubType = 0;
	    nQuestSubType2 = 0;
        nQuestValue = 0;
        nQuestRewardType = 0;
        nQuestRewardValue = 0;
        nQuestGoogle = 0;
        strQuestTitle = string.Empty;
        strQuestDes = string.Empty;
        strQuestIcon = string.Empty;
		nShortCutID = 0;
    }
}
