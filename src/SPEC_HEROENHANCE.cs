/// <summary>
/// Holds per-grade enhance data: a six-entry stat add rate array, five-entry soul stone and silver
/// cost arrays, and a six-entry decompose array. It also holds a compose silver cost and a soul
/// stone ID. ClearData zeroes each array over its own length, so it still works if a public array
/// is replaced with one of another length.
/// </summary>
public class SPEC_HEROENHANCE
{
	public int nHeroGrade;
	public int[] nStatAddRate;
	public int[] nEnhanceSoulStoneCount;
	public int[] nEnhanceSilver;
	public int[] nDecomposeSoulStoneCount;
	public int nComposeSilver;
	public int nSoulStoneID;

	public SPEC_HEROENHANCE()
	{
		nStatAddRate = new int[6];
		nEnhanceSoulStoneCount = new int[5];
		nEnhanceSilver = new int[5];
		nDecomposeSoulStoneCount = new int[6];
		ClearData();
	}

    public void ClearData()
    {
        nHeroGrade = 0;

        for (int i = 0; i < nStatAddRate.Length; ++i)
        {
            nStatAddRate[i] = 0;
        }

        for (int i = 0; i < nEnhanceSoulStoneCount.Length; ++i)
        {
            nEnhanceSoulStoneCount[i] = 0;
        }

        for (int i = 0; i < nEnhanceSilver.Length; ++i)
        {
            nEnhanceSilver[i] = 0;
        }

        for (int i = 0; i < nDecomposeSoulStoneCount.Length; ++i)
        {
            nDecomposeSoulStoneCount[i] = 0;
        }

        nComposeSilver = 0;
        nSoulStoneID = 0;
    }
}
