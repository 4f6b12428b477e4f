/// <summary>
/// The player's progress on one quest, as the server sends it in "quest_data".
/// </summary>
public class STRUCT_QUEST
{
	public int nQuestID;

	public int nDailyFlag;

	public int nClearGrade;

	public int nRewardGrade;

	public int nQuestValue;

	public int nResetTime;
}
