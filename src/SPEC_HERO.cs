/// <summary>
/// Holds one hero spec row: text keys, grade, element, fight type and code, base stats, image and
/// thumbnail names, frame counts and rates, sex, skill ID and hit-effect data. The constructor only
/// calls ClearData. nHeroImageCount, nHeroImageFps, strHeroAttackImage, nHeroAttackCount and
/// nHeroAttackFps are not assigned there, so on a new instance they hold zero or null.
/// </summary>
public class SPEC_HERO
{
    public int nHeroID;
    public string strHeroTextID;
	public string strHeroDesTextID;
	public int nScenarioID;
    public int nHeroGrade;
    public int nElementalType;
    public int nFightType;
    public int nFightCode;
    public int nStatHP;
    public int nStatAttack;
	public int nStatAttackSpeed;
    public string strHeroImageFolder;
	public string strHeroImage;
	public int nHeroImageCount;
	public int nHeroImageFps;
	public string strHeroThumbFolder;
	public string strHeroThumb;
	public string strHeroAttackImage;
	public int nHeroAttackCount;
	public int nHeroAttackFps;
	public int nSex;
	public int nSkillID;
    public string strHitEffect;
    public string strHitSound;
    public int nHitEffectPositionX;
    public int nHitEffectPositionY;

	public SPEC_HERO()
	{
		ClearData();
	}

	public void ClearData()
	{
		nHeroID = 0;
		strHeroTextID = string.Empty;
		strHeroDesTextID = string.Empty;
		nScenarioID = 0;
		nHeroGrade = 0;
		nFightType = 0;
		nFightCode = 0;
		nStatHP = 0;
        nElementalType = 0;
		nStatAttack = 0;
		nStatAttackSpeed = 0;
		strHeroImageFolder = string.Empty;
		strHeroImage = string.Empty;
		strHeroThumbFolder = string.Empty;
		strHeroThumb = string.Empty;
		nSex = 0;
		nSkillID = 0;
        strHitEffect = string.Empty;
        strHitSound = string.Empty;
		nHitEffectPositionX = 0;
		nHitEffectPositionY = 0;
	}
}
