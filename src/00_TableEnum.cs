/*
 * Declares table-row data holders, one class per kind of spec record, each a bag of public fields
 * with no logic beyond resetting. Most classes follow one pattern: the constructor allocates any
 * fixed-size arrays (or relies on field initializers) and then calls ClearData, which puts every
 * field it lists back to zero, 1 or string.Empty. Callers are expected to fill the public fields
 * directly after construction, and can call ClearData later to reuse an instance. Array lengths
 * are fixed per class, so code that fills them must stay within those bounds.
 */
using UnityEngine;

public class SPEC_MIXMATERIAL
{
    public int nHeroGrade;
    public int[] nCardGrade;
    public int nComposeCount;

    public SPEC_MIXMATERIAL()
    {
        // The array must exist before ClearData runs, since ClearData loops over nCardGrade.Length
        // and would throw on a null array; swapping these two lines breaks construction.
        nCardGrade = new int[5];
        ClearData();
    }
    /// <summary>
    /// Zeroes the five card-grade slots in place rather than allocating a new array, so any caller
    /// already holding nCardGrade sees the zeros too.
    /// </summary>
    public void ClearData()
    {
        nHeroGrade = 0;
        nComposeCount = 0;

        for (int i = 0; i < nCardGrade.Length; ++i)
        { nCardGrade[i] = 0; }
    }
}

public class SPEC_SCENARIO
{
    public int nScenarioID;
    public string strScenarioName;
    public string strImageName;
    public Vector2 vecPosition;
    public string strStageBGName;
    public int nStageBGSizeX;
    public int nStageBGSizeY;
    public int nStageCount;
    public SPEC_SCENARIO()
    {
        // Vector2 is a struct, so this only sets it to (0, 0); ClearData then writes x and y one
        // at a time on the field itself.
        vecPosition = new Vector2();
        ClearData();
    }
    public void ClearData()
    {
        nScenarioID = 0;
        strScenarioName = string.Empty;
        strImageName = string.Empty;
        vecPosition.x = 0f;
        vecPosition.y = 0f;
        strStageBGName = string.Empty;
        nStageBGSizeX = 0;
        nStageBGSizeY = 0;
        nStageCount = 0;
    }
}

public class SPEC_SHOP
{
    public int nShopID;
    public int nShopType;
    public int nShopPriceType;
    public int nShopPriceValue;
    public int nShopGoodsType;
    public int nShopGoodsValue_1;
    public int nShopGoodsValue_2;
    public string strShopTitleText;
    public string strShopdesText;
    public string strShopImage;
    public string strShopImageFolder;
    public string strShopBuyMessage;
    public int nShopFirstFlag;
    public string strShopFirstDes;
    public string strProductID;

    public SPEC_SHOP()
    {
        ClearData();
    }
    public void ClearData()
    {
        nShopID = 0;
        nShopType = 0;
        nShopPriceType = 0;
        nShopPriceValue = 0;
        nShopGoodsType = 0;
        nShopGoodsValue_1 = 0;
        nShopGoodsValue_2 = 0;
        strShopTitleText = string.Empty;
        strShopdesText = string.Empty;
        strShopImage = string.Empty;
        strShopImageFolder = string.Empty;
        strShopBuyMessage = string.Empty;
        strShopFirstDes = string.Empty;
        nShopFirstFlag = 0;
        strProductID = string.Empty;
    }
}

public class SPEC_SHORTCUT
{
    public int nID;
    public int nShortCutType;
    /// <summary>
    /// The field initializer runs before the constructor body, so the array exists by the time the
    /// constructor calls ClearData.
    /// </summary>
    public int[] nValue = new int[2];

    public SPEC_SHORTCUT()
    {
        ClearData();
    }
    /// <summary>
    /// Writes only indices 0 and 1, matching the two-slot array; growing nValue would leave the
    /// extra slots unreset.
    /// </summary>
    public void ClearData()
    {
        nID = 0;
        nShortCutType = 0;
        nValue[0] = 0;
        nValue[1] = 0;
    }
}

public class SPEC_SIMPLESHOP
{
    public int nDailyValue;
    public int nStaminaPrice;
    public int nStagePointPrice;
    public int nAddBoxPrice;
    public int nLeaguePoint;
    public SPEC_SIMPLESHOP()
    {
        ClearData();
    }
    public void ClearData()
    {
        nDailyValue = 0;
        nStaminaPrice = 0;
        nStagePointPrice = 0;
        nAddBoxPrice = 0;
        nLeaguePoint = 0;
    }
}

public class SPEC_SKILL
{
    public int nSkillID;
    public string strSkillTitleText;
    public string strSkillDesText;
    public int nSkillType;
    public int nSkillCoolTime;
    public int nSkillBasicAttack;
    /// <summary>
    /// Every array here is created by a field initializer, so it is ready before the constructor
    /// calls ClearData; strSkillSound has two slots while the other arrays have three.
    /// </summary>
    public int[] nSkillValue = new int[3];
    public int[] nEffectType = new int[3];
    public string[] strSkillEffect = new string[3];
    public int[] nEffectPositionX = new int[3];
    public int[] nEffectPositionY = new int[3];
    public string[] strSkillSound = new string[2];

    public SPEC_SKILL()
    {
        ClearData();
    }
    /// <summary>
    /// Each loop runs to the array's own Length, so resizing any of these arrays needs no change
    /// here; value arrays go to 0 and string arrays to string.Empty rather than null.
    /// </summary>
    public void ClearData()
    {
        nSkillID = 0;
        strSkillTitleText = string.Empty;
        strSkillDesText = string.Empty;
        nSkillType = 0;
        nSkillCoolTime = 0;
        nSkillBasicAttack = 0;

        for (int ar = 0; ar < nSkillValue.Length; ++ar)
        { nSkillValue[ar] = 0; }

        for (int ar = 0; ar < nEffectType.Length; ++ar)
        { nEffectType[ar] = 0; }

        for (int ar = 0; ar < strSkillEffect.Length; ++ar)
        { strSkillEffect[ar] = string.Empty; }

        for (int ar = 0; ar < nEffectPositionX.Length; ++ar)
        { nEffectPositionX[ar] = 0; }

        for (int ar = 0; ar < nEffectPositionY.Length; ++ar)
        { nEffectPositionY[ar] = 0; }

        for (int ar = 0; ar < strSkillSound.Length; ++ar)
        { strSkillSound[ar] = string.Empty; }
    }
}

public class SPEC_SPAWN
{
    public int nSpawnID;
    public int nHeroID;
    public int[] nItemID;

    public SPEC_SPAWN()
    {
        // Six item slots, matching the hard-coded bound in ClearData.
        nItemID = new int[6];
        ClearData();
    }

    public void ClearData()
    {
        nSpawnID = 0;
        nHeroID = 0;
        // The loop bound is the literal 6 rather than nItemID.Length, so it must change together
        // with the allocation in the constructor or it will throw or skip slots.
        for (int ar = 0; ar < 6; ++ar)
        { nItemID[ar] = 0; }
    }
}

public class SPEC_STAGE
{
    /// <summary>
    /// ClearData does not assign nStageType, so a reused instance keeps its earlier value.
    /// </summary>
    public int nStageType;

    public int nStageID;
    public int nScenarioID;
    public int nStageNumber;
    public string strTitleTextID;
    public string strDescTextID;
    public int nFlagType;
    public int nFlagHeroID;
    public string strImageName;
    public int nPositionX;
    public int nPositionY;
    public int nStamina;
    public int nRewardEXP;
    public int nLimit;
    public int nRewardSilver;
    public int nDropID;
    public int nSpawnLevel;
    public int[] nSpawnIDList;

    public int nStatAttack;
    public int nStatHP;
    public int nStatFightTypeAttack;
    public int nStatFightTypeDefense;
    public int nStatElementalAttack;
    public int nStatElementalDefense;

    public SPEC_STAGE()
    {
        // Nine spawn-ID slots; ClearData walks them by Length.
        nSpawnIDList = new int[9];
        ClearData();
    }

    public void ClearData()
    {
        nStageID = 0;
        nScenarioID = 0;
        nStageNumber = 0;
        strTitleTextID = string.Empty;
        strDescTextID = string.Empty;
        // The cleared default for nFlagType is 1, not 0, unlike every other numeric field in this
        // class.
        nFlagType = 1;
        nFlagHeroID = 0;
        strImageName = string.Empty;
        nPositionX = 0;
        nPositionY = 0;
        nStamina = 0;
        nRewardEXP = 0;
        nLimit = 0;
        nRewardSilver = 0;
        nDropID = 0;
        nSpawnLevel = 0;

        for (int ar = 0; ar < nSpawnIDList.Length; ++ar)
        { nSpawnIDList[ar] = 0; }

        nStatAttack = 0;
        nStatHP = 0;
        nStatFightTypeAttack = 0;
        nStatFightTypeDefense = 0;
        nStatElementalAttack = 0;
        nStatElementalDefense = 0;
    }
}

/// <summary>
/// Holds a buff's identity, its type and level values, a count, six stat increases and an image
/// name; ClearData resets all of them to zero or string.Empty.
/// </summary>
public class SPEC_TEAMBUFF
{
    public int nTeamBuffID;
    public string strTitleTextID;
    public string strDescTextID;
    public int nBuffType;
    public int nTypeValue;
    public int nBuffLevel;
    public int nTypeCount;

    public int nAttackUP;
    public int nHPUP;
    public int nFightTypeAttackUP;
    public int nFightTypeDefenseUP;
    public int nElementAttackUP;
    public int nElementDefenseUP;
    public string strTeamBuffImage;

    public SPEC_TEAMBUFF()
    {
        ClearData();
    }
    public void ClearData()
    {
        nTeamBuffID = 0;
        strTitleTextID = string.Empty;
        strDescTextID = string.Empty;
        nBuffType = 0;
        nTypeValue = 0;
        nBuffLevel = 0;
        nTypeCount = 0;
        nAttackUP = 0;
        nHPUP = 0;
        nFightTypeAttackUP = 0;
        nFightTypeDefenseUP = 0;
        nElementAttackUP = 0;
        nElementDefenseUP = 0;
        strTeamBuffImage = string.Empty;
    }
}

public class SPEC_TEXT
{
    public string strTextID;
    public string[] strTextValue;
    /// <summary>
    /// Unlike the other classes there is no ClearData; the constructor sets the ID to string.Empty
    /// and allocates two text slots whose entries start as null, not string.Empty.
    /// </summary>
    public SPEC_TEXT()
    {
        strTextID = string.Empty;
        strTextValue = new string[2];
    }
}

public class SPEC_TIP
{
    public int nTipID;
    public string strTipTextID;

    public SPEC_TIP()
    {
        ClearData();
    }
    public void ClearData()
    {
        nTipID = 0;
        strTipTextID = string.Empty;
    }
}

public class SPEC_TUTORIAL
{
    public int nTutorialID;
    public int nCutNumber;
    public int nNextCutNumber;
    public int nTextBoxType;
    public int nTextBoxPosition;
    public int nTextSize;
    public int nTextSpeed;
    public string strTextColor;
    public int nTextAnchor;
    public int nTextAlign;
    public string strTutorialTextID;
    public string[] strImageFolder;
    public string[] strImageName;
    public int[] nImageSize;
    public int[] nImagePosition;
    public string[] strAnimationFolder;
    public string[] strAnimationName;
    public int[] nAnimationCount;
    public int[] nAnimationFps;
    public int[] nAnimationPosition;
    public long[] n64AnimationSize;
    public int[] nEffectType;
    public string[] strEffectName;
    public int[] nEfeectPosition;
    public int[] nEffectLoopCount;
    public int nNextStepType;
    public int nNextStepDelay;
    public int nTouchSize;
    public int nTouchPosition;
    public string strSound;
    public string strTouchAniSpriteFolder;
    public string strTouchAniSpriteName;
    public int nTouchAniCount;
    public int nTouchAniFps;
    public int nTouchAniPosition;
    public string strTouchSound;

    public SPEC_TUTORIAL()
    {
        ClearData();
    }
    /// <summary>
    /// Allocates fresh arrays on every call instead of zeroing the old ones, so an array reference
    /// taken before the call keeps its old contents, and new string slots start as null. Fields it
    /// leaves out, such as strTextColor, nTextAnchor, nTextAlign and the touch-animation fields,
    /// keep their values when an instance is reused.
    /// </summary>
    public void ClearData()
    {
        nTutorialID = 0;
        nCutNumber = 0;
        nNextCutNumber = 0;
        nTextBoxType = 0;
        nTextBoxPosition = 0;
        nTextSize = 0;
        nTextSpeed = 0;
        strTutorialTextID = string.Empty;
        // Eight slots for each image list, against three for the animation and effect lists below;
        // the parallel arrays in each group share an index, e.g. strImageFolder[2] and
        // strImageName[2] describe one image.
        strImageFolder = new string[8];
        strImageName = new string[8];
        nImageSize = new int[8];
        nImagePosition = new int[8];
        strAnimationFolder = new string[3];
        strAnimationName = new string[3];
        nAnimationCount = new int[3];
        nAnimationFps = new int[3];
        nAnimationPosition = new int[3];
        // The animation size list is the only long array here; it also gets three slots.
        n64AnimationSize = new long[3];
        nEffectType = new int[3];
        strEffectName = new string[3];
        nEfeectPosition = new int[3];
        nEffectLoopCount = new int[3];
        nNextStepType = 0;
        nNextStepDelay = 0;
        nTouchSize = 0;
        nTouchPosition = 0;
        strSound = string.Empty;
    }
}

public class SPEC_VIP
{
    public int nVipGrade;
    public int nVipNeedValue;
    public int nBuyStamina;
    public int nBuyStagePoint;
    public int nBuyAddBox;
    public int nMaxFriendCount;
    public int nFriendCoolTime;
    public int nGiveSweepCount;
    public int nLeagueForamtionCount;
    public int nFormationCount;
    public int nLeagueCount;
    public string strVIPDes;

    public SPEC_VIP()
    {
        ClearData();
    }
    /// <summary>
    /// Resets every field of the VIP row, including the formation and league counts set after the
    /// description.
    /// </summary>
    public void ClearData()
    {
        nVipGrade = 0;
        nVipNeedValue = 0;
        nBuyStamina = 0;
        nBuyStagePoint = 0;
        nBuyAddBox = 0;
        nMaxFriendCount = 0;
        nFriendCoolTime = 0;
        nGiveSweepCount = 0;
        strVIPDes = string.Empty;

        nFormationCount = 0;
        nLeagueCount = 0;
        nLeagueForamtionCount = 0;
    }
}
