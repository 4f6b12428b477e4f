/// <summary>
/// Holds one advent entry's ID, open and close day and hour, and remaining hours and minutes; the
/// constructor zeroes every field through ClearData.
/// </summary>
public class STRUCT_ADVENT_LIST
{
    public int nAdventID;

    public int nOpenDay;

    public int nOpenHour;

    public int nCloseDay;

    public int nCloseHour;

    public int nRemainHour;

    public int nRemainMinute;

    public STRUCT_ADVENT_LIST()
    {
        ClearData();
    }

    public void ClearData()
    {
        nAdventID = 0;
        nOpenDay = 0;
        nOpenHour = 0;
        nCloseDay = 0;
        nCloseHour = 0;
        nRemainHour = 0;
        nRemainMinute = 0;
    }
}
