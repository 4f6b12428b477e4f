/// <summary>
/// Holds the element stones for one hero grade, element and enhance level as two parallel
/// three-entry arrays of stone ID and count. ClearData zeroes each array over its own length.
/// </summary>
public class SPEC_ENHANCEMATERIAL
{
	public int nHeroGrade;
	public int nHeroElement;
	public int nEnhanceLevel;
	public int[] nElementStoneID;
	public int[] nElementStoneCount;

	public SPEC_ENHANCEMATERIAL()
	{
		nElementStoneID = new int[3];
		nElementStoneCount = new int[3];
		ClearData();
	}

    public void ClearData()
    {
        nHeroGrade = 0;
        nHeroElement = 0;
        nEnhanceLevel = 0;

        for (int i = 0; i < nElementStoneID.Length; ++i)
        {
            nElementStoneID[i] = 0;
        }

        for (int i = 0; i < nElementStoneCount.Length; ++i)
        {
            nElementStoneCount[i] = 0;
        }
    }
}
