/// <summary>
/// Pairs a friend UUID with its next reset time, both cleared by ClearData.
/// </summary>
public class STRUCT_KAKAO_GIVE_FRIEND
{
	public string strUUID = string.Empty;

	public int nNextResetTime;

	public STRUCT_KAKAO_GIVE_FRIEND()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.strUUID = string.Empty;
		this.nNextResetTime = 0;
	}
}
