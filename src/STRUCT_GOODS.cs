/// <summary>
/// Holds one goods entry as type, value, count and UID integers, all zeroed by ClearData.
/// </summary>
public class STRUCT_GOODS
{
	public int nGoodsType;

	public int nGoodsValue;

	public int nGoodsCount;

	public int nGoodsUID;

	public STRUCT_GOODS()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nGoodsType = 0;
		this.nGoodsValue = 0;
		this.nGoodsCount = 0;
		this.nGoodsUID = 0;
	}
}
