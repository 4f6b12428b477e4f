/*
 * Keeps the game's spec tables in memory: a loader fills each table through the AddSpec_* methods,
 * and gameplay code reads them back through the GetSpec_* and GetSpecList_* methods. Most tables
 * are SortedLists keyed by an ID, but tutorial, daily and quest entries are stored under keys
 * packed from two numbers. Enhance materials sit in a plain list that is searched by several
 * fields. On a miss, most getters log the key and return null, while item and team-buff lookups
 * return a fresh default object and the rate lookups return fixed default numbers. Scenarios must
 * be added before stages, because adding a stage updates its scenario's stage count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpecManager : Singleton<SpecManager>
{
    /// <summary>
    /// Text entries keyed by the text ID string exactly as it was added; GetText_Value lowercases
    /// the ID before looking it up, so only entries stored under lowercase IDs can be found.
    /// </summary>
    private SortedList<string, SPEC_TEXT> m_slistText = new SortedList<string, SPEC_TEXT>();

    private SortedList<int, SPEC_HERO> m_slistHero = new SortedList<int, SPEC_HERO>();

    private SortedList<int, SPEC_SCENARIO> m_slistScenario = new SortedList<int, SPEC_SCENARIO>();

    private SortedList<int, SPEC_ATTACKRANGE> m_slistAttackRange = new SortedList<int, SPEC_ATTACKRANGE>();

    private SortedList<int, SPEC_STAGE> m_slistStage = new SortedList<int, SPEC_STAGE>();

    private SortedList<int, SPEC_SPAWN> m_slistSpawn = new SortedList<int, SPEC_SPAWN>();

    /// <summary>
    /// One SPEC_DROP container per drop ID; AddSpec_Drop creates the container and then appends
    /// detail rows to it.
    /// </summary>
    private SortedList<int, SPEC_DROP> m_slistDrop = new SortedList<int, SPEC_DROP>();

    private SortedList<int, SPEC_ITEM> m_slistItem = new SortedList<int, SPEC_ITEM>();

    /// <summary>
    /// Keyed by hero grade, as GetSpec_Enhance and GetSpec_EnhanceStatAddRate look it up.
    /// </summary>
    private SortedList<int, SPEC_HEROENHANCE> m_slistEnhance = new SortedList<int, SPEC_HEROENHANCE>();

    private SortedList<int, SPEC_TEAMBUFF> m_slistTeamBuff = new SortedList<int, SPEC_TEAMBUFF>();

    /// <summary>
    /// Not keyed: GetSpec_EnhanceMaterial scans for an entry matching grade, element and enhance
    /// level together, so if several entries match, the first one added wins.
    /// </summary>
    private List<SPEC_ENHANCEMATERIAL> m_listEnhanceMaterial = new List<SPEC_ENHANCEMATERIAL>();

    private SortedList<int, SPEC_LEVEL> m_slistLevel = new SortedList<int, SPEC_LEVEL>();

    private SortedList<int, SPEC_SHOP> m_slistShop = new SortedList<int, SPEC_SHOP>();

    private SortedList<int, SPEC_SKILL> m_slistSkill = new SortedList<int, SPEC_SKILL>();

    private SortedList<int, SPEC_COMPOSE> m_slistCompose = new SortedList<int, SPEC_COMPOSE>();

    /// <summary>
    /// Keyed by nQuestID * 1000 + nQuestLevel, so quest 12 at level 3 is stored under 12003.
    /// </summary>
    private SortedList<int, SPEC_QUEST> m_slistQuest = new SortedList<int, SPEC_QUEST>();

    private SortedList<int, SPEC_VIP> m_slistVip = new SortedList<int, SPEC_VIP>();

    private SortedList<int, SPEC_EVENT_VIP> m_slistEventVip = new SortedList<int, SPEC_EVENT_VIP>();

    private SortedList<int, SPEC_EVENT_LEVEL_UP> m_slistEventLevelUp = new SortedList<int, SPEC_EVENT_LEVEL_UP>();

    private SortedList<int, SPEC_SIMPLESHOP> m_slistSimpleShop = new SortedList<int, SPEC_SIMPLESHOP>();

    /// <summary>
    /// Keyed by nDailyID + nDailyNumber * 100, so daily ID 7 with number 2 is stored under 207.
    /// </summary>
    private SortedList<int, SPEC_DAILY> m_slistDaily = new SortedList<int, SPEC_DAILY>();

    /// <summary>
    /// Keyed by nID * 100 + nCutNumber, so tutorial 3 with cut 5 is stored under 305.
    /// </summary>
    private SortedList<int, SPEC_TUTORIAL> m_slistTutorial = new SortedList<int, SPEC_TUTORIAL>();

    private SortedList<int, SPEC_MAINQUEST> m_slistMainQuest = new SortedList<int, SPEC_MAINQUEST>();

    private SortedList<int, SPEC_SHORTCUT> m_slistShortCut = new SortedList<int, SPEC_SHORTCUT>();

    private SortedList<int, SPEC_LEAGUE_REWARD> m_slistLeagueReward = new SortedList<int, SPEC_LEAGUE_REWARD>();

    private SortedList<int, SPEC_MIXMATERIAL> m_slistMixMaterial = new SortedList<int, SPEC_MIXMATERIAL>();

    private SortedList<int, SPEC_MIX> m_slistMix = new SortedList<int, SPEC_MIX>();

    private SortedList<int, SPEC_TIP> m_slistTip = new SortedList<int, SPEC_TIP>();

    private SortedList<int, SPEC_KAKAO> m_slistKakao = new SortedList<int, SPEC_KAKAO>();

    /// <summary>
    /// If an ID is added twice, the second entry is only logged and dropped, so the first one
    /// stays.
    /// </summary>
    public void AddSpec_Text(string strTextID, SPEC_TEXT specText)
    {
        if (m_slistText.ContainsKey(strTextID))
        {
            Debug.Log("error AddSpec_Text Key = " + strTextID);
            return;
        }
        m_slistText.Add(strTextID, specText);
    }

    public string GetText_Value(string strTextID)
    {
        // TryGetValue sets value to null when the ID is missing, so the check below also covers
        // unknown IDs.
        SPEC_TEXT value = new SPEC_TEXT();
        m_slistText.TryGetValue(strTextID.ToLower(), out value);
        // The language index from ConfigManager picks the column; a missing entry or an empty
        // string for that language falls through to returning the ID.
        if (value != null && value.strTextValue[Singleton<ConfigManager>.Instance.nLanguage] != string.Empty)
        {
            // Turns literal backslash-n pairs in the spec text into real line breaks.
            return value.strTextValue[Singleton<ConfigManager>.Instance.nLanguage].Replace("\\n", "\n");
        }
        // Returning the ID itself means a missing text shows up as its key instead of a blank.
        return strTextID;
    }

    /// <summary>
    /// Like the other checked adders, a repeated key is only logged, so the first loaded entry is
    /// kept.
    /// </summary>
    public void AddSpec_Kakao(int nKey, SPEC_KAKAO specValue)
    {
        if (m_slistKakao.ContainsKey(nKey))
        {
            Debug.Log("error AddSpec_Kakao");
        }
        else
        {
            m_slistKakao.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// Logs the key and returns null for an unknown key, so callers must check the result before
    /// using it.
    /// </summary>
    public SPEC_KAKAO GetSpec_Kakao(int nKey)
    {
        if (m_slistKakao.ContainsKey(nKey))
        {
            return m_slistKakao[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    /// <summary>
    /// Returns the live table, not a copy, so changes made by a caller are seen by every other
    /// reader.
    /// </summary>
    public SortedList<int, SPEC_KAKAO> GetSpecList_Kakao()
    {
        return m_slistKakao;
    }

    public void AddSpec_EventLevelUP(int nKey, SPEC_EVENT_LEVEL_UP specValue)
    {
        if (m_slistEventLevelUp.ContainsKey(nKey))
        {
            Debug.Log("error AddSpec_EventLevelUP");
        }
        else
        {
            m_slistEventLevelUp.Add(nKey, specValue);
        }
    }

    public SPEC_EVENT_LEVEL_UP GetSpec_EventLevelUP(int nKey)
    {
        if (m_slistEventLevelUp.ContainsKey(nKey))
        {
            return m_slistEventLevelUp[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public SortedList<int, SPEC_EVENT_LEVEL_UP> GetSpecList_EventLevelUP()
    {
        return m_slistEventLevelUp;
    }

    public void AddSpec_EventVip(int nKey, SPEC_EVENT_VIP specValue)
    {
        if (m_slistEventVip.ContainsKey(nKey))
        {
            Debug.Log("error AddSpec_EventVip");
        }
        else
        {
            m_slistEventVip.Add(nKey, specValue);
        }
    }

    public SPEC_EVENT_VIP GetSpec_EventVip(int nKey)
    {
        if (m_slistEventVip.ContainsKey(nKey))
        {
            return m_slistEventVip[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public SortedList<int, SPEC_EVENT_VIP> GetSpecList_EventVip()
    {
        return m_slistEventVip;
    }

    public void AddSpec_MainQuest(int nKey, SPEC_MAINQUEST specValue)
    {
        if (m_slistMainQuest.ContainsKey(nKey))
        {
            Debug.Log("error AddSpec_MainQuest");
        }
        else
        {
            m_slistMainQuest.Add(nKey, specValue);
        }
    }

    public SPEC_MAINQUEST GetSpec_MainQuest(int nKey)
    {
        if (m_slistMainQuest.ContainsKey(nKey))
        {
            return m_slistMainQuest[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public SortedList<int, SPEC_MAINQUEST> GetSpecList_MainQuest()
    {
        return m_slistMainQuest;
    }

    public void AddSpec_ShortCut(int nKey, SPEC_SHORTCUT specValue)
    {
        if (m_slistShortCut.ContainsKey(nKey))
        {
            Debug.Log("error AddSpec_ShortCut");
        }
        else
        {
            m_slistShortCut.Add(nKey, specValue);
        }
    }

    public SPEC_SHORTCUT GetSpec_ShortCut(int nKey)
    {
        if (m_slistShortCut.ContainsKey(nKey))
        {
            return m_slistShortCut[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public SortedList<int, SPEC_SHORTCUT> GetSpecList_ShortCut()
    {
        return m_slistShortCut;
    }

    /// <summary>
    /// The key packs the ID and the cut number into one int; cut numbers must stay below 100, or
    /// one tutorial's cuts would land on another tutorial's keys.
    /// </summary>
    public void AddSpec_Tutorial(int nID, int nCutNumber, SPEC_TUTORIAL specValue)
    {
        if (m_slistTutorial.ContainsKey(nID * 100 + nCutNumber))
        {
            Debug.Log("error AddSpec_EventTutorial ID" + nID + "Cut : " + nCutNumber);
        }
        else
        {
            m_slistTutorial.Add(nID * 100 + nCutNumber, specValue);
        }
    }

    /// <summary>
    /// Uses the same nID * 100 + nCutNumber packing as AddSpec_Tutorial; on a miss it logs the
    /// packed key.
    /// </summary>
    public SPEC_TUTORIAL GetSpec_Tutorial(int nID, int nCutNumber)
    {
        if (m_slistTutorial.ContainsKey(nID * 100 + nCutNumber))
        {
            return m_slistTutorial[nID * 100 + nCutNumber];
        }
        Debug.Log(nID * 100 + nCutNumber);
        return null;
    }

    public SortedList<int, SPEC_TUTORIAL> GetSpecList_Tutorial()
    {
        return m_slistTutorial;
    }

    /// <summary>
    /// The number goes into the hundreds and the ID into the units, the reverse of the tutorial
    /// packing, so IDs must stay below 100 to keep keys apart.
    /// </summary>
    public void AddSpec_Daily(int nDailyID, int nDailyNumber, SPEC_DAILY specValue)
    {
        if (m_slistDaily.ContainsKey(nDailyID + nDailyNumber * 100))
        {
            Debug.Log("error AddSpec_Daily");
        }
        else
        {
            m_slistDaily.Add(nDailyID + nDailyNumber * 100, specValue);
        }
    }

    public SPEC_DAILY GetSpec_Daily(int nDailyID, int nDailyNumber)
    {
        if (m_slistDaily.ContainsKey(nDailyID + nDailyNumber * 100))
        {
            return m_slistDaily[nDailyID + nDailyNumber * 100];
        }
        Debug.Log(nDailyID + nDailyNumber * 100);
        return null;
    }

    /// <summary>
    /// Scans every daily entry and collects those with a matching nDailyID; the result follows key
    /// order, and an unknown ID gives an empty list.
    /// </summary>
    public List<SPEC_DAILY> GetSpec_Daily_GroupBY_DailyID(int nDailyID)
    {
        List<SPEC_DAILY> list = new List<SPEC_DAILY>();
        for (int i = 0; i < m_slistDaily.Count; i++)
        {
            if (m_slistDaily.Values[i].nDailyID == nDailyID)
            {
                list.Add(m_slistDaily.Values[i]);
            }
        }
        return list;
    }

    public SortedList<int, SPEC_DAILY> GetSpecList_Daily()
    {
        return m_slistDaily;
    }

    /// <summary>
    /// Returns false as soon as any entry with the same nDailyID has a higher nDailyNumber. For a
    /// group numbered 1, 2 and 3, number 3 gives true and number 2 gives false; an ID with no
    /// entries also gives true.
    /// </summary>
    public bool IsResetDaily(int nDailyID, int nDailyNumber)
    {
        for (int i = 0; i < m_slistDaily.Count; i++)
        {
            if (m_slistDaily.Values[i].nDailyID == nDailyID && nDailyNumber < m_slistDaily.Values[i].nDailyNumber)
            {
                return false;
            }
        }
        return true;
    }

    public void AddSpec_SimpleShop(int nKey, SPEC_SIMPLESHOP specValue)
    {
        if (m_slistSimpleShop.ContainsKey(nKey))
        {
            Debug.Log("error AddSpec_Achievment");
        }
        else
        {
            m_slistSimpleShop.Add(nKey, specValue);
        }
    }

    public SPEC_SIMPLESHOP GetSpec_SimpleSHop(int nKey)
    {
        if (m_slistSimpleShop.ContainsKey(nKey))
        {
            return m_slistSimpleShop[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public SortedList<int, SPEC_SIMPLESHOP> GetSpecList_SimpleSHop()
    {
        return m_slistSimpleShop;
    }

    public void AddSpec_VIP(int nKey, SPEC_VIP specValue)
    {
        if (m_slistVip.ContainsKey(nKey))
        {
            Debug.Log("error AddSpec_Achievment");
        }
        else
        {
            m_slistVip.Add(nKey, specValue);
        }
    }

    public SPEC_VIP GetSpec_Vip(int nKey)
    {
        if (m_slistVip.ContainsKey(nKey))
        {
            return m_slistVip[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public SortedList<int, SPEC_VIP> GetSpecList_Vip()
    {
        return m_slistVip;
    }

    /// <summary>
    /// For example, quest 12 at level 3 is stored under 12003; levels of 1000 or more would run
    /// into the next quest ID's keys.
    /// </summary>
    public void AddSpec_Quest(int nQuestID, int nQuestLevel, SPEC_QUEST specValue)
    {
        int key = nQuestID * 1000 + nQuestLevel;
        if (m_slistQuest.ContainsKey(key))
        {
            Debug.Log("error AddSpec_Achievment");
        }
        else
        {
            m_slistQuest.Add(key, specValue);
        }
    }

    /// <summary>
    /// Unlike the other getters, a miss returns null without logging.
    /// </summary>
    public SPEC_QUEST GetSpec_Quest(int nQuestID, int nQuestLevel)
    {
        int key = nQuestID * 1000 + nQuestLevel;
        if (m_slistQuest.ContainsKey(key))
        {
            return m_slistQuest[key];
        }
        return null;
    }

    public SortedList<int, SPEC_QUEST> GetSpecList_Quest()
    {
        return m_slistQuest;
    }

    public void AddSpec_Hero(int nKey, SPEC_HERO specValue)
    {
        if (m_slistHero.ContainsKey(nKey))
        {
            Debug.Log("AddSpec_Hero Already Key : " + nKey);
        }
        else
        {
            m_slistHero.Add(nKey, specValue);
        }
    }

    public SPEC_HERO GetSpec_Hero(int nKey)
    {
        if (m_slistHero.ContainsKey(nKey))
        {
            return m_slistHero[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    /// <summary>
    /// Adds without checking, so a repeated key makes SortedList.Add throw an ArgumentException
    /// instead of being logged; the same holds for the level, shop, scenario and attack-range
    /// adders.
    /// </summary>
    public void AddSpec_Skill(int nKey, SPEC_SKILL specValue)
    {
        m_slistSkill.Add(nKey, specValue);
    }

    public SPEC_SKILL GetSpec_Skill(int nKey)
    {
        if (m_slistSkill.ContainsKey(nKey))
        {
            return m_slistSkill[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public void AddSpec_Level(int nKey, SPEC_LEVEL specValue)
    {
        m_slistLevel.Add(nKey, specValue);
    }

    public SPEC_LEVEL GetSpec_Level(int nKey)
    {
        if (m_slistLevel.ContainsKey(nKey))
        {
            return m_slistLevel[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    public void AddSpec_Shop(int nKey, SPEC_SHOP specValue)
    {
        m_slistShop.Add(nKey, specValue);
    }

    public SPEC_SHOP GetSpec_Shop(int nKey)
    {
        if (m_slistShop.ContainsKey(nKey))
        {
            return m_slistShop[nKey];
        }
        Debug.Log(nKey);
        return null;
    }

    /// <summary>
    /// Linear scan in key order that returns the first shop entry with an equal product ID, or null
    /// if none matches.
    /// </summary>
    public SPEC_SHOP GetSpec_Shop_ByProductID(string strProductID)
    {
        for (int i = 0; i < m_slistShop.Count; i++)
        {
            if (m_slistShop.Values[i].strProductID == strProductID)
            {
                return m_slistShop.Values[i];
            }
        }
        return null;
    }

    public SortedList<int, SPEC_SHOP> GetSpecList_Shop()
    {
        return m_slistShop;
    }

    /// <summary>
    /// Scenarios must be loaded before stages; AddSpec_Stage looks up the scenario here to raise
    /// its stage count.
    /// </summary>
    public void AddSpec_Scenario(int nKey, SPEC_SCENARIO specValue)
    {
        m_slistScenario.Add(nKey, specValue);
    }

    public SPEC_SCENARIO GetSpec_Scenario(int nKey)
    {
        if (m_slistScenario.ContainsKey(nKey))
        {
            return m_slistScenario[nKey];
        }
        Debug.Log(string.Format("GetSpec_Scenario ContainsKey is false. {0}", nKey));
        return null;
    }

    public bool IsValidScenarioID(int nScenarioID)
    {
        return m_slistScenario.ContainsKey(nScenarioID);
    }

    public SortedList<int, SPEC_SCENARIO> GetSpec_ScenarioList()
    {
        return m_slistScenario;
    }

    public void AddSpec_AttackRange(int nKey, SPEC_ATTACKRANGE specValue)
    {
        m_slistAttackRange.Add(nKey, specValue);
    }

    public SPEC_ATTACKRANGE GetSpec_AttackRange(int nKey)
    {
        if (m_slistAttackRange.ContainsKey(nKey))
        {
            return m_slistAttackRange[nKey];
        }
        Debug.Log(string.Format("GetSpec_AttackRange ContainsKey is false. {0}", nKey));
        return null;
    }

    /// <summary>
    /// Maps a 5x5 attack pattern centred on the target onto the 3x3 board of cells 0 to 8. Board
    /// row and column are nTarget / 3 and nTarget % 3, and pattern row and column are i / 5 and i %
    /// 5, with index 12 as the centre. The result maps each board cell to its attack value; an
    /// unknown fight code gives an empty list.
    /// </summary>
    public SortedList<int, int> GetAttackList(int nTarget, int nFightCode)
    {
        SortedList<int, int> sortedList = new SortedList<int, int>();
        SPEC_ATTACKRANGE spec_AttackRange = GetSpec_AttackRange(nFightCode);
        if (spec_AttackRange != null)
        {
            for (int i = 0; i < spec_AttackRange.nAttackValue.Length; i++)
            {
                // Pattern cells with a value of zero or less do not attack, so they are skipped.
                if (spec_AttackRange.nAttackValue[i] <= 0)
                {
                    continue;
                }
                bool bOnBoard = true;
                // For each target row, drops the pattern rows that would fall above row 0 or below
                // row 2. For example, a target in row 0 loses pattern rows 0 and 1, which would
                // map to board rows -2 and -1.
                if (nTarget / 3 == 0 && (i / 5 == 0 || i / 5 == 1))
                {
                    bOnBoard = false;
                }
                if (nTarget / 3 == 1 && (i / 5 == 0 || i / 5 == 4))
                {
                    bOnBoard = false;
                }
                if (nTarget / 3 == 2 && (i / 5 == 3 || i / 5 == 4))
                {
                    bOnBoard = false;
                }
                // Applies the same trimming to columns; without it a cell off the left or right
                // edge would wrap around into the neighbouring row.
                if (nTarget % 3 == 0 && (i % 5 == 0 || i % 5 == 1))
                {
                    bOnBoard = false;
                }
                if (nTarget % 3 == 1 && (i % 5 == 0 || i % 5 == 4))
                {
                    bOnBoard = false;
                }
                if (nTarget % 3 == 2 && (i % 5 == 3 || i % 5 == 4))
                {
                    bOnBoard = false;
                }
                if (bOnBoard)
                {
                    // Works out to (row - 2 + targetRow) * 3 + (col - 2 + targetCol). For target
                    // 4, pattern index 6 (row 1, col 1) gives 3 + 1 - 8 + 4 = 0, the top-left
                    // cell, and index 12 gives cell 4 itself.
                    int nCell = i / 5 * 3 + i % 5 - 8 + nTarget;
                    // A second bound check that keeps only cells 0 to 8 after the row and column
                    // trimming.
                    if (nCell >= 0 && nCell < 9)
                    {
                        sortedList.Add(nCell, spec_AttackRange.nAttackValue[i]);
                    }
                }
            }
            return sortedList;
        }
        return sortedList;
    }

    /// <summary>
    /// A repeated stage key is ignored silently, with no log, and the scenario's count is not
    /// touched.
    /// </summary>
    public void AddSpec_Stage(int nKey, SPEC_STAGE specValue)
    {
        if (!m_slistStage.ContainsKey(nKey))
        {
            m_slistStage.Add(nKey, specValue);
            // Only stages of type 1 raise nStageCount on their scenario, and only if that scenario
            // is already loaded with a nonzero ID.
            if (specValue.nStageType == 1)
            {
                SPEC_SCENARIO spec_Scenario = GetSpec_Scenario(specValue.nScenarioID);
                if (spec_Scenario != null && spec_Scenario.nScenarioID != 0)
                {
                    spec_Scenario.nStageCount++;
                }
            }
        }
    }

    public SPEC_STAGE GetSpec_Stage(int nKey)
    {
        if (m_slistStage.ContainsKey(nKey))
        {
            return m_slistStage[nKey];
        }
        Debug.Log(string.Format("GetSpec_Stage ContainsKey is false. {0}", nKey));
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first stage in key order matching both the scenario and the
    /// stage number, or null.
    /// </summary>
    public SPEC_STAGE GetSpec_ScenarioStage(int nScenarioID, int nStageNumber)
    {
        for (int i = 0; i < m_slistStage.Values.Count; i++)
        {
            if (m_slistStage.Values[i].nScenarioID == nScenarioID && m_slistStage.Values[i].nStageNumber == nStageNumber)
            {
                return m_slistStage.Values[i];
            }
        }
        return null;
    }

    public SortedList<int, SPEC_STAGE> GetSpec_StageList()
    {
        return m_slistStage;
    }

    /// <summary>
    /// Returns the first stage, in key order, of the same scenario with a number above nStageNumber
    /// and below 99999.
    /// </summary>
    public SPEC_STAGE GetSpec_StageNext(int nScenarioID, int nStageNumber)
    {
        // If nothing matches, this placeholder with nStageNumber 99999 is returned instead of
        // null, so callers test the number rather than null.
        SPEC_STAGE sPEC_STAGE = new SPEC_STAGE();
        sPEC_STAGE.nStageNumber = 99999;
        for (int i = 0; i < m_slistStage.Count; i++)
        {
            if (m_slistStage.Values[i].nScenarioID == nScenarioID && m_slistStage.Values[i].nStageNumber > nStageNumber && m_slistStage.Values[i].nStageNumber < sPEC_STAGE.nStageNumber)
            {
                return m_slistStage.Values[i];
            }
        }
        return sPEC_STAGE;
    }

    /// <summary>
    /// True when the scenario has any stage numbered above nStageNumber and below the 99999
    /// placeholder used by GetSpec_StageNext.
    /// </summary>
    public bool IsNextStage(int nScenarioID, int nStageNumber)
    {
        for (int i = 0; i < m_slistStage.Count; i++)
        {
            if (m_slistStage.Values[i].nScenarioID == nScenarioID && m_slistStage.Values[i].nStageNumber > nStageNumber && m_slistStage.Values[i].nStageNumber < 99999)
            {
                return true;
            }
        }
        return false;
    }

    public void AddSpec_Spawn(int nKey, SPEC_SPAWN specValue)
    {
        if (m_slistSpawn.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_Spawn ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistSpawn.Add(nKey, specValue);
        }
    }

    public SPEC_SPAWN GetSpec_Spawn(int nKey)
    {
        if (m_slistSpawn.ContainsKey(nKey))
        {
            return m_slistSpawn[nKey];
        }
        Debug.Log(string.Format("GetSpec_Spawn ContainsKey is false. {0}", nKey));
        return null;
    }

    /// <summary>
    /// Collects drop detail rows under one drop ID: the first detail for a key creates an empty
    /// SPEC_DROP carrying that ID, and every detail, the first included, is then appended through
    /// AddDetail.
    /// </summary>
    public void AddSpec_Drop(int nKey, SPEC_DROP_DETAIL specValue)
    {
        if (!m_slistDrop.ContainsKey(nKey))
        {
            SPEC_DROP sPEC_DROP = new SPEC_DROP();
            sPEC_DROP.nDropID = nKey;
            m_slistDrop.Add(nKey, sPEC_DROP);
        }
        SPEC_DROP spec_Drop = GetSpec_Drop(nKey);
        if (spec_Drop == null)
        {
            Debug.Log(string.Format("AddSpec_Drop GetSpec_Drop is null [{0}]", nKey));
        }
        else
        {
            spec_Drop.AddDetail(specValue);
        }
    }

    public SPEC_DROP GetSpec_Drop(int nKey)
    {
        if (m_slistDrop.ContainsKey(nKey))
        {
            return m_slistDrop[nKey];
        }
        Debug.Log(string.Format("GetSpec_Drop ContainsKey is false. {0}", nKey));
        return null;
    }

    public void AddSpec_Item(int nKey, SPEC_ITEM specValue)
    {
        if (m_slistItem.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_Spawn ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistItem.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// On a miss this returns a new default SPEC_ITEM instead of null, so callers get an object
    /// even for an unknown key.
    /// </summary>
    public SPEC_ITEM GetSpec_Item(int nKey)
    {
        if (m_slistItem.ContainsKey(nKey))
        {
            return m_slistItem[nKey];
        }
        Debug.Log(string.Format("GetSpec_Item ContainsKey is false. {0}", nKey));
        return new SPEC_ITEM();
    }

    public void AddSpec_Enhance(int nKey, SPEC_HEROENHANCE specValue)
    {
        if (m_slistEnhance.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_Enhance ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistEnhance.Add(nKey, specValue);
        }
    }

    public SPEC_HEROENHANCE GetSpec_Enhance(int nHeroGrade)
    {
        if (m_slistEnhance.ContainsKey(nHeroGrade))
        {
            return m_slistEnhance[nHeroGrade];
        }
        Debug.Log(string.Format("GetSpec_EnhanceStatAddRate ContainsKey is false. {0}", nHeroGrade));
        return null;
    }

    /// <summary>
    /// Only card grades 0 to 5 are read from nStatAddRate; an unknown hero grade or a grade outside
    /// that range logs and returns 100.
    /// </summary>
    public int GetSpec_EnhanceStatAddRate(int nHeroGrade, int nCardGrade)
    {
        if (m_slistEnhance.ContainsKey(nHeroGrade) && nCardGrade >= 0 && nCardGrade < 6)
        {
            return m_slistEnhance[nHeroGrade].nStatAddRate[nCardGrade];
        }
        Debug.Log(string.Format("GetSpec_EnhanceStatAddRate ContainsKey is false. {0}", nHeroGrade));
        return 100;
    }

    public void AddSpec_TeamBuff(int nKey, SPEC_TEAMBUFF specValue)
    {
        if (m_slistTeamBuff.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_TeamBuff ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistTeamBuff.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// Like GetSpec_Item, a miss gives a fresh default SPEC_TEAMBUFF rather than null.
    /// </summary>
    public SPEC_TEAMBUFF GetSpec_TeamBuff(int nKey)
    {
        if (m_slistTeamBuff.ContainsKey(nKey))
        {
            return m_slistTeamBuff[nKey];
        }
        Debug.Log(string.Format("GetSpec_TeamBuff ContainsKey is false. {0}", nKey));
        return new SPEC_TEAMBUFF();
    }

    public SortedList<int, SPEC_TEAMBUFF> GetSpec_TeamBuffList()
    {
        return m_slistTeamBuff;
    }

    public void AddSpec_EnhanceMaterial(SPEC_ENHANCEMATERIAL specValue)
    {
        m_listEnhanceMaterial.Add(specValue);
    }

    /// <summary>
    /// Linear scan that returns the first material matching all three values, or logs them and
    /// returns null.
    /// </summary>
    public SPEC_ENHANCEMATERIAL GetSpec_EnhanceMaterial(int nHeroGrade, int nHeroElement, int nHeroEnhanceLevel)
    {
        for (int i = 0; i < m_listEnhanceMaterial.Count; i++)
        {
            if (m_listEnhanceMaterial[i].nHeroGrade == nHeroGrade && m_listEnhanceMaterial[i].nHeroElement == nHeroElement && m_listEnhanceMaterial[i].nEnhanceLevel == nHeroEnhanceLevel)
            {
                return m_listEnhanceMaterial[i];
            }
        }
        Debug.Log(string.Format("GetSpec_EnhanceMaterial ContainsKey is false. {0} {1} {2}", nHeroGrade, nHeroElement, nHeroEnhanceLevel));
        return null;
    }

    public void AddSpec_Compose(int nKey, SPEC_COMPOSE specValue)
    {
        if (m_slistCompose.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_Compose ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistCompose.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// Looks up the speed rate by compose count and returns 10000 when that count has no entry.
    /// </summary>
    public int GetSpec_ComposeSpeedRate(int nComposeCount)
    {
        if (m_slistCompose.ContainsKey(nComposeCount))
        {
            return m_slistCompose[nComposeCount].nSpeedRate;
        }
        return 10000;
    }

    public void AddSpec_Mix(int nKey, SPEC_MIX specValue)
    {
        if (m_slistMix.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_Mix ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistMix.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// Walks the entries in key order, keeping the latest one, and stops at the first one whose
    /// nMixPoint is at least the given point. With thresholds 100, 200 and 300 in key order, 150
    /// gives the 200 entry and 400 gives the last entry; an empty table gives a new default
    /// SPEC_MIX.
    /// </summary>
    public SPEC_MIX GetSpec_Mix(int nMixPoint)
    {
        SPEC_MIX result = new SPEC_MIX();
        for (int i = 0; i < m_slistMix.Values.Count; i++)
        {
            result = m_slistMix.Values[i];
            if (nMixPoint <= m_slistMix.Values[i].nMixPoint)
            {
                break;
            }
        }
        return result;
    }

    public void AddSpec_MixMaterial(int nKey, SPEC_MIXMATERIAL specValue)
    {
        if (m_slistMixMaterial.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_MixMaterial ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistMixMaterial.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// The point is the base value for the card grade plus the per-compose value times the compose
    /// count. For example, a base of 50 and a per-compose value of 10 with a count of 3 give 80; an
    /// unknown hero grade gives 0.
    /// </summary>
    public int GetSpec_MixMaterialPoint(int nHeroGrade, int nCardGrade, int nComposeCount)
    {
        int result = 0;
        if (m_slistMixMaterial.ContainsKey(nHeroGrade))
        {
            result = m_slistMixMaterial[nHeroGrade].nCardGrade[nCardGrade] + m_slistMixMaterial[nHeroGrade].nComposeCount * nComposeCount;
        }
        return result;
    }

    public void AddSpec_LeagueReward(int nKey, SPEC_LEAGUE_REWARD specValue)
    {
        if (m_slistLeagueReward.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_LeagueReward ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistLeagueReward.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// Checks entries in key order: type 1 matches nRanking against nRangeMin..nRangeMax, and type
    /// 2 matches nRankingRate against the same bounds. The first match wins.
    /// </summary>
    public SPEC_LEAGUE_REWARD GetSpec_LeagueReward(int nRanking, int nRankingRate)
    {
        int index = 0;
        for (int i = 0; i < m_slistLeagueReward.Count; i++)
        {
            if (m_slistLeagueReward.Values[i].nRangeType == 1)
            {
                if (nRanking >= m_slistLeagueReward.Values[i].nRangeMin && nRanking <= m_slistLeagueReward.Values[i].nRangeMax)
                {
                    index = i;
                    break;
                }
                continue;
            }
            if (m_slistLeagueReward.Values[i].nRangeType == 2 && nRankingRate >= m_slistLeagueReward.Values[i].nRangeMin && nRankingRate <= m_slistLeagueReward.Values[i].nRangeMax)
            {
                index = i;
                break;
            }
        }
        // If no entry matches, index stays 0 and the first entry in key order is returned.
        return m_slistLeagueReward.Values[index];
    }

    public void AddSpec_TIP(int nKey, SPEC_TIP specValue)
    {
        if (m_slistTip.ContainsKey(nKey))
        {
            Debug.Log(string.Format("AddSpec_TIP ContainKey true [{0}]", nKey));
        }
        else
        {
            m_slistTip.Add(nKey, specValue);
        }
    }

    /// <summary>
    /// Picks a tip through an index from GLRandom.Next with the tip count as its bound, and returns
    /// that tip's text ID rather than the text itself.
    /// </summary>
    public string GetSpec_RandomTIP()
    {
        string result = string.Empty;
        if (m_slistTip != null)
        {
            int index = 0;
            index = GLRandom.Next(m_slistTip.Count);
            result = m_slistTip.Values[index].strTipTextID;
        }
        return result;
    }
}
