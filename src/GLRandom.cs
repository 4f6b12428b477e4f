/// <summary>
/// One shared random source.
/// </summary>
public static class GLRandom
{
	private static System.Random s_random = new System.Random();

	public static int Next(int nMaxValue)
	{
		return s_random.Next(nMaxValue);
	}
}
