/// <summary>
/// Holds one attack-range spec row: a fight code, text and image keys, and a 25-entry value array
/// that ClearData zeroes with a fixed bound of 25.
/// </summary>
public class SPEC_ATTACKRANGE
{
	public int nFightCode;
	public string strFightCodeTextID;
	public string strImageName;
	public int[] nAttackValue;

	public SPEC_ATTACKRANGE()
	{
		nAttackValue = new int[25];
		ClearData();
	}

    public void ClearData()
    {
        nFightCode = 0;
        strFightCodeTextID = string.Empty;
        strImageName = string.Empty;
        for (int i = 0; i < 25; ++i)
        {
            nAttackValue[i] = 0;
        }
    }
}
