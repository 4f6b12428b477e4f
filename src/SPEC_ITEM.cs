/// <summary>
/// Holds one item spec row: grade, fight type, type and enhance step, text and image keys, upgrade
/// requirements and result, base stats, fight-type and elemental attack and defense, and a price.
/// The constructor calls ClearData, which sets every numeric field to zero and every string to
/// empty. A new row therefore starts with no null strings.
/// </summary>
public class SPEC_ITEM
{
	public int nItemID;
	public int nGrade;
	public int nFightType;
	public int nType;
	public int nEnhance;
	public string strTitleTextID;
	public string strDescTextID;
	public string strImageName;
	public int nUpgradeNeedLevel;
	public int nUpgradeNeedSilver;
	public int nUpgradeItem;
	public int nUpgradeMaterialID;
	public int nUpgradeMaterialCount;
	public int nStatAttack;
	public int nStatHP;
	public int nStatFightTypeAttack;
	public int nStatFightTypeDefense;
	public int nStatElementalAttack;
	public int nStatElementalDefense;
    public int nItemPrice;

	public SPEC_ITEM()
	{
		ClearData();
	}

	public void ClearData()
	{
		nItemID = 0;
		nGrade = 0;
		nFightType = 0;
		nType = 0;
		nEnhance = 0;
		strTitleTextID = string.Empty;
		strDescTextID = string.Empty;
		strImageName = string.Empty;
		nUpgradeNeedLevel = 0;
		nUpgradeNeedSilver = 0;
		nUpgradeItem = 0;
		nUpgradeMaterialID = 0;
		nUpgradeMaterialCount = 0;
		nStatAttack = 0;
		nStatHP = 0;
        nStatFightTypeAttack = 0;
        nStatFightTypeDefense = 0;
        nStatElementalAttack = 0;
        nStatElementalDefense = 0;
        nItemPrice = 0;
	}
}
