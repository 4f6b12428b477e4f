/// <summary>
/// One bought product: the goods received and the goods paid.
/// </summary>
public class STRUCT_SHOPPRODCUTDATA
{
	public int nBuyGoodsType;

	public int nBuyGoodsValue;

	public int nPriceGoodsType;

	public int nPriceGoodsValue;
}
