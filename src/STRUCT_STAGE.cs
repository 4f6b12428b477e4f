/// <summary>
/// One stage's clear record for the player, as the server sends it in "stage_data".
/// </summary>
public class STRUCT_STAGE
{
	public int nStageID;

	public int nScenarioID;

	public int nClearCount;

	public int nClearGrade;

	public int nNextResetTime;

	public int nRefillCount;
}
