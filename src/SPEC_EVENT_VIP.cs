/// <summary>
/// Holds the reward arrays for one VIP grade, with five entries each. ClearData allocates fresh
/// arrays instead of zeroing the old ones, so earlier references keep their former values.
/// </summary>
public class SPEC_EVENT_VIP
{
    public int nVipGrade;
    public int[] nRewardType;
    public int[] nRewardValue1;
    public int[] nRewardvalue2;

    public SPEC_EVENT_VIP()
    {
        this.nRewardType = null;
        this.nRewardValue1 = null;
        this.nRewardvalue2 = null;
        ClearData();
    }

    public void ClearData()
    {
        nVipGrade = 0;
        nRewardType = new int[5];
        nRewardValue1 = new int[5];
        nRewardvalue2 = new int[5];
    }
}
