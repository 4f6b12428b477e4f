#region NameSpaces
using System;
using System.IO;
using System.Xml.XPath;

using UnityEngine;

#endregion
public class SpecLoader : Singleton<SpecLoader>
{
	public SpecLoader()
	{
	}

	/// <summary>
	/// Runs every table loader in a fixed sequence. Each call overwrites result, so the returned
	/// value reflects only the last loader; a nonzero code from an earlier table is logged but not
	/// returned. A malformed row throws out of its loader and stops every later table from loading.
	/// </summary>
	public int Spec_LoadAll()
	{
		int result = 0;

		// Stage-type tables (stage, advent, challenge) are loaded separately from this; their
		// spawn and drop IDs point into the spawn and drop tables loaded here.
		result = SpecLoad_Hero("Database/calnetra_hero");
		result = SpecLoad_Scenario("Database/calnetra_scenario");
		result = SpecLoad_AttackRange("Database/calnetra_att_range");
		result = SpecLoad_Stage("Database/calnetra_stage");
		result = SpecLoad_Spawn("Database/calnetra_spawn");
		result = SpecLoad_Drop("Database/calnetra_item_drop");
		result = SpecLoad_Item("Database/calnetra_item");
		result = SpecLoad_Enhance("Database/calnetra_hero_enhance");
		result = SpecLoad_TeamBuff("Database/calnetra_teambuff");
		result = SpecLoad_EnhanceMaterial("Database/calnetra_enhance_elementalstone");
		result = SpecLoad_Level("Database/calnetra_level");
		result = SpecLoad_Shop("Database/calnetra_shop");
		result = SpecLoad_Skill("Database/calnetra_skill");
		result = SpecLoad_Challenge("Database/calnetra_challenge");
		result = SpecLoad_Compose("Database/calnetra_compose");
		result = SpecLoad_Quest("Database/calnetra_quest");
		// Advent rows go into the same stage registry as stage and challenge rows, keyed only by
		// stage ID, so IDs must not overlap across the three files.
		result = SpecLoad_Advent("Database/calnetra_advent");
		result = SpecLoad_SimpleShop("Database/calnetra_simpleshop");
		result = SpecLoad_Vip("Database/calnetra_vip");
		result = SpecLoad_EventLevelUp("Database/calnetra_event_lvup");
		result = SpecLoad_EventVip("Database/calnetra_event_vip");
		result = SpecLoad_Daily("Database/calnetra_daily");
		result = SpecLoad_Tutorial("Database/calnetra_tutorial");
		result = SpecLoad_MainQuest("Database/calnetra_mainquest");
		result = SpecLoad_ShortCut("Database/calnetra_shortcut");
		result = SpecLoad_LeagueReward("Database/calnetra_leaguerank");
		result = SpecLoad_Mix("Database/calnetra_mix");
		result = SpecLoad_MixMaterial("Database/calnetra_mix_material");
		result = SpecLoad_Kakao("Database/calnetra_kakao");
        result = SpecLoad_Tip("Database/calnetra_tip");
		return result;
	}

	/// <summary>
	/// Localized text is loaded by its own entry point, separate from Spec_LoadAll, so it can run
	/// on its own.
	/// </summary>
	public int Spec_LoadString()
	{
		int result = 0;

		result = SpecLoad_Text("Database/calnetra_text");

		return result;
	}

	/// <summary>
	/// Reads tab-separated rows: text ID, then two text values. Tabs are used here so the text
	/// itself may contain commas. The first line is a header and is skipped.
	/// </summary>
	int SpecLoad_Text(string strFileName)
	{
		// An empty file name only logs and still returns 0. Only a missing asset or reader returns
		// 1.
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Text] File Load Failed : [{0}]",strFileName));
				return 1;
			}

			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{

				// Skips the header row; data starts on the second line.
				textReader.ReadLine();
				string line = string.Empty;

				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {'\t'};
					// RemoveEmptyEntries drops empty cells, so a row with a blank text cell has
					// fewer columns and words[2] throws. Every row needs both values filled.
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					// A blank line splits to zero words and is skipped instead of failing the
					// parse.
					if(words.Length == 0)
						continue;
					
					string strTextID = words[0];
					string[] strText = { words[1], words[2] };
					
					
					SPEC_TEXT text = new SPEC_TEXT();

					text.strTextID = strTextID;
					text.strTextValue[0] = strText[0];
					text.strTextValue[1] = strText[1];

					// Keys are stored lower-cased, so lookups must lower-case the ID as well.
					Singleton<SpecManager>.Instance.AddSpec_Text(text.strTextID.ToLower(), text);
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Text] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Text] xStringReader NULL : [{0}]",strFileName));
		}


		return 0;

	}


    /// <summary>
    /// Each daily row is registered under both its daily ID and its number, so one ID can carry
    /// several numbered entries.
    /// </summary>
    int SpecLoad_Daily(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Daily] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    // Empty cells are removed, which shifts every later column left. All five
                    // columns must be present and non-empty.
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    string id = words[0];
                    string number = words[1];

                    string type = words[2];
                    string rvalue1 = words[3];
                    string rvalue2 = words[4];
                    

                    SPEC_DAILY spec = new SPEC_DAILY();


                    spec.nDailyID = int.Parse(id);
                    spec.nDailyNumber = int.Parse(number);

                    spec.nRewardGoodsType = int.Parse(type);
                    spec.nRewardGoodsValue1 = int.Parse(rvalue1);
                    spec.nRewardGoodsValue2 = int.Parse(rvalue2);


                    Singleton<SpecManager>.Instance.AddSpec_Daily(spec.nDailyID, spec.nDailyNumber, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Daily] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_Daily] xStringReader NULL : [{0}]", strFileName));
        }


        return 0;

    }

    /// <summary>
    /// Row layout: ID, type, number, goal, then three reward groups of type, value 1 and value 2 in
    /// columns 4 to 12.
    /// </summary>
    int SpecLoad_Kakao(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Kakao] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    string id = words[0];
                    string type = words[1];
                    string number = words[2];
                    string goal = words[3];
                    string rtype1 = words[4];
                    string rv1v1 = words[5];
                    string rv1v2 = words[6];
                    string rtype2 = words[7];
                    string rv2v1 = words[8];
                    string rv2v2 = words[9];
                    string rtype3 = words[10];
                    string rv3v1 = words[11];
                    string rv3v2 = words[12];


                    SPEC_KAKAO spec = new SPEC_KAKAO();


                    spec.nFriendKakaoId = int.Parse(id);
                    spec.nFriendKakaoType = int.Parse(type);
                    spec.nFriendKakaoTypeNumber = int.Parse(number);
                    spec.nFriendGoalValue = int.Parse(goal);

                    // The three reward groups fill slots 0, 1 and 2 of the reward arrays in column
                    // order.
                    spec.nFriendKakaoRewardType[0] = int.Parse(rtype1);
                    spec.nFriendKakaoRewardValue1[0] = int.Parse(rv1v1);
                    spec.nFriendKakaoRewardValue2[0] = int.Parse(rv1v2);

                    spec.nFriendKakaoRewardType[1] = int.Parse(rtype2);
                    spec.nFriendKakaoRewardValue1[1] = int.Parse(rv2v1);
                    spec.nFriendKakaoRewardValue2[1] = int.Parse(rv2v2);

                    spec.nFriendKakaoRewardType[2] = int.Parse(rtype3);
                    spec.nFriendKakaoRewardValue1[2] = int.Parse(rv3v1);
                    spec.nFriendKakaoRewardValue2[2] = int.Parse(rv3v2);

                    Singleton<SpecManager>.Instance.AddSpec_Kakao(spec.nFriendKakaoId, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Kakao] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_Kakao] xStringReader NULL : [{0}]", strFileName));
        }


        return 0;

    }

    /// <summary>
    /// Main-quest rows need 14 non-empty columns. The title and subtitle are kept as raw strings,
    /// and the last column is stored as text without parsing.
    /// </summary>
    int SpecLoad_MainQuest(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_MainQuest] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    string id = words[0];
                    string title = words[1];
                    string subtitile = words[2];
                    string shortcutid = words[3];
                    string tutorid = words[4];
                    string tutorid2 = words[5];
                    string type = words[6];
                    string subtype = words[7];
                    string subtype2 = words[8];
                    string value = words[9];
                    string rtype = words[10];
                    string rvalue = words[11];
                    string rcount = words[12];
                    string google = words[13];


                    SPEC_MAINQUEST spec = new SPEC_MAINQUEST();


                    spec.nID = int.Parse(id);
                    spec.strTitle = title;
                    spec.strSubTitle = subtitile;
                    spec.nShortCutID = int.Parse(shortcutid);
                    spec.nTutorialID[0] = int.Parse(tutorid);
                    spec.nTutorialID[1] = int.Parse(tutorid2);
                    spec.nMainQuestType = int.Parse(type);
                    spec.nMainQuestSubType[0] = int.Parse(subtype);
                    spec.nMainQuestSubType[1] = int.Parse(subtype2);
                    spec.nMainQuestValue = int.Parse(value);
                    spec.nMainQuestRewardType = int.Parse(rtype);
                    spec.nMainQuestRewardValue = int.Parse(rvalue);
                    spec.nMainQuestRewardCount = int.Parse(rcount);
                    spec.strGoogle = google;


                    Singleton<SpecManager>.Instance.AddSpec_MainQuest(spec.nID, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_MainQuest] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_MainQuest] xStringReader NULL : [{0}]", strFileName));
        }


        return 0;

    }

    /// <summary>
    /// Keyed by the daily value in column 0, so each row defines the prices for one such value.
    /// </summary>
    int SpecLoad_SimpleShop(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_SimpleShop] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    string dailyvalue = words[0];
                    string stamina = words[1];
                    string point = words[2];
                    string box = words[3];
                    string league = words[4];


                    SPEC_SIMPLESHOP spec = new SPEC_SIMPLESHOP();


                    spec.nDailyValue = int.Parse(dailyvalue);
                    spec.nStaminaPrice = int.Parse(stamina);
                    spec.nStagePointPrice = int.Parse(point);
                    spec.nAddBoxPrice = int.Parse(box);
                    spec.nLeaguePoint = int.Parse(league);

                    Singleton<SpecManager>.Instance.AddSpec_SimpleShop(spec.nDailyValue, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_SimpleShop] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_SimpleShop] xStringReader NULL : [{0}]", strFileName));
        }


        return 0;

    }

    /// <summary>
    /// Five reward groups of type, value 1 and value 2 start at column 2. For example, group k (0
    /// to 4) uses columns 2+3k to 4+3k, so group 4 uses columns 14 to 16.
    /// </summary>
    int SpecLoad_EventLevelUp(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_EventLevelUp] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    string index = words[0];
                    string level = words[1];
                    string itype = words[2];
                    string ival1v1 = words[3];
                    string ival1v2 = words[4];
                    string itype2 = words[5];
                    string ival2v1 = words[6];
                    string ival2v2 = words[7];
                    string itype3 = words[8];
                    string ival3v1 = words[9];
                    string ival3v2 = words[10];
                    string itype4 = words[11];
                    string ival4v1 = words[12];
                    string ival4v2 = words[13];
                    string itype5 = words[14];
                    string ival5v1 = words[15];
                    string ival5v2 = words[16];
                    

                    SPEC_EVENT_LEVEL_UP spec = new SPEC_EVENT_LEVEL_UP();


                    spec.nIndex = int.Parse(index);
                    spec.nLevel = int.Parse(level);
                    spec.nRewardType[0] = int.Parse(itype);
                    spec.nRewardValue1[0] = int.Parse(ival1v1);
                    spec.nRewardvalue2[0] = int.Parse(ival1v2);
                    spec.nRewardType[1] = int.Parse(itype2);
                    spec.nRewardValue1[1] = int.Parse(ival2v1);
                    spec.nRewardvalue2[1] = int.Parse(ival2v2);
                    spec.nRewardType[2] = int.Parse(itype3);
                    spec.nRewardValue1[2] = int.Parse(ival3v1);
                    spec.nRewardvalue2[2] = int.Parse(ival3v2);
                    spec.nRewardType[3] = int.Parse(itype4);
                    spec.nRewardValue1[3] = int.Parse(ival4v1);
                    spec.nRewardvalue2[3] = int.Parse(ival4v2);
                    spec.nRewardType[4] = int.Parse(itype5);
                    spec.nRewardValue1[4] = int.Parse(ival5v1);
                    spec.nRewardvalue2[4] = int.Parse(ival5v2);


                    // Registered by level, not by the index in column 0, so two rows with the same
                    // level share one key.
                    Singleton<SpecManager>.Instance.AddSpec_EventLevelUP(spec.nLevel, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_EventLevelUp] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_EventLevelUp] xStringReader NULL : [{0}]", strFileName));
        }


        return 0;

    }

    /// <summary>
    /// Same five-group reward layout as the level-up event, shifted one column left because there
    /// is no index column. Group k uses columns 1+3k to 3+3k.
    /// </summary>
    int SpecLoad_EventVip(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_EventVip] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    string vipgrade = words[0];
                    string itype = words[1];
                    string ival1v1 = words[2];
                    string ival1v2 = words[3];
                    string itype2 = words[4];
                    string ival2v1 = words[5];
                    string ival2v2 = words[6];
                    string itype3 = words[7];
                    string ival3v1 = words[8];
                    string ival3v2 = words[9];
                    string itype4 = words[10];
                    string ival4v1 = words[11];
                    string ival4v2 = words[12];
                    string itype5 = words[13];
                    string ival5v1 = words[14];
                    string ival5v2 = words[15];


                    SPEC_EVENT_VIP spec = new SPEC_EVENT_VIP();


                    spec.nVipGrade = int.Parse(vipgrade);
                    
                    spec.nRewardType[0] = int.Parse(itype);
                    spec.nRewardValue1[0] = int.Parse(ival1v1);
                    spec.nRewardvalue2[0] = int.Parse(ival1v2);
                    spec.nRewardType[1] = int.Parse(itype2);
                    spec.nRewardValue1[1] = int.Parse(ival2v1);
                    spec.nRewardvalue2[1] = int.Parse(ival2v2);
                    spec.nRewardType[2] = int.Parse(itype3);
                    spec.nRewardValue1[2] = int.Parse(ival3v1);
                    spec.nRewardvalue2[2] = int.Parse(ival3v2);
                    spec.nRewardType[3] = int.Parse(itype4);
                    spec.nRewardValue1[3] = int.Parse(ival4v1);
                    spec.nRewardvalue2[3] = int.Parse(ival4v2);
                    spec.nRewardType[4] = int.Parse(itype5);
                    spec.nRewardValue1[4] = int.Parse(ival5v1);
                    spec.nRewardvalue2[4] = int.Parse(ival5v2);


                    Singleton<SpecManager>.Instance.AddSpec_EventVip(spec.nVipGrade, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_EventVip] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_EventVip] xStringReader NULL : [{0}]", strFileName));
        }


        return 0;

    }


    /// <summary>
    /// VIP rows need 12 non-empty columns. The description in column 11 is plain text and must not
    /// contain commas, or the columns after it shift.
    /// </summary>
    int SpecLoad_Vip(string strFileName)
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Vip] File Load Failed : [{0}]",strFileName));
				return 1;
			}

			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{

				textReader.ReadLine();
				string line = string.Empty;

				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
				
					// ID config
					string grade = words[0];
					string needvalue = words[1];

					string stamina = words[2];
					string point = words[3];
					string box = words[4];
					
					string friend = words[5];
					string cooltime = words[6];
					string give = words[7];

					string format = words[8];
					string leaugeformat = words[9];
                    string leaugecount = words[10];
					string desstr = words[11];



				    SPEC_VIP spec = new SPEC_VIP();
				

					spec.nVipGrade = int.Parse(grade);
					spec.nVipNeedValue = int.Parse(needvalue);
					
					spec.nBuyStamina = int.Parse(stamina);
					spec.nBuyStagePoint = int.Parse(point);
					spec.nBuyAddBox = int.Parse(box);
					
					spec.nMaxFriendCount = int.Parse(friend);
					spec.nFriendCoolTime = int.Parse(cooltime);
					spec.nGiveSweepCount = int.Parse(give);
	
					spec.nFormationCount = int.Parse(format);
					// League count comes from column 10 and league formation count from column 9.
					// The assignment order here does not follow the file order.
					spec.nLeagueCount = int.Parse(leaugecount);
					spec.nLeagueForamtionCount = int.Parse(leaugeformat);

					spec.strVIPDes = desstr;


					Singleton<SpecManager>.Instance.AddSpec_VIP(spec.nVipGrade, spec);

				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Vip] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Vip] xStringReader NULL : [{0}]",strFileName));
		}


		return 0;

	}

	
	/// <summary>
	/// Tutorial rows need at least 84 non-empty columns (0 to 83). The error messages below carry
	/// the VIP loader's tag, so search logs for SpecLoader::SpecLoad_Vip together with this file
	/// name.
	/// </summary>
	int SpecLoad_Tutorial(string strFileName)
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Vip] File Load Failed : [{0}]",strFileName));
				return 1;
			}

			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{

				textReader.ReadLine();
				string line = string.Empty;

				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
				
					// ID config

					string tutorialid = words[0];
					string cutnumber = words[1];
					string nextcutnumber = words[2];
					string textboxtype = words[3];
					string textboxposition = words[4];



					string tutorialtextid = words[5];
					// Text speed is read from column 10, after colour, anchor and gravity in
					// columns 7 to 9, so the file order differs from the order of the fields.
					string tutorialsize = words[6];
					string tutorialspeed = words[10];
					string tutorialcolor = words[7];
					string tutorialanchor = words[8];
					string tutorialgravity = words[9];


					string imagefolder = words[11];
					string imagename = words[12];
					// For each of the eight image groups, size comes before position in the file.
					// Group k (0 to 7) is folder 11+4k, name 12+4k, size 13+4k and position 14+4k.
					string imageposition = words[14];
					string imagesize = words[13];

					string imagefolder2 = words[15];
					string imagename2 = words[16];
					string imageposition2 = words[18];
					string imagesize2 = words[17];

					string imagefolder3 = words[19];
					string imagename3 = words[20];
					string imageposition3 = words[22];
					string imagesize3 = words[21];

					string imagefolder4 = words[23];
					string imagename4 = words[24];
					string imageposition4 = words[26];
					string imagesize4 = words[25];

					string imagefolder5 = words[27];
					string imagename5 = words[28];
					string imageposition5 = words[30];
					string imagesize5 = words[29];

					string imagefolder6 = words[31];
					string imagename6 = words[32];
					string imageposition6 = words[34];
					string imagesize6 = words[33];


					string imagefolder7 = words[35];
					string imagename7 = words[36];
					string imageposition7 = words[38];
					string imagesize7 = words[37];

					string imagefolder8 = words[39];
					string imagename8 = words[40];
					string imageposition8 = words[42];
					string imagesize8 = words[41];




					// animation 
					string animationfolder = words[43];
					string animationname = words[44];
					string animationsize = words[45];
					string animationposition = words[46];
					string animationcount = words[47];
					string animationfps = words[48];


					string animationfolder2 = words[49];
					string animationname2 = words[50];
					string animationsize2 = words[51];
					string animationposition2 = words[52];
					string animationcount2 = words[53];
					string animationfps2 = words[54];

					string animationfolder3 = words[55];
					string animationname3 = words[56];
					string animationsize3 = words[57];
					string animationposition3 = words[58];
					string animationcount3 = words[59];
					string animationfps3 = words[60];


				
					// effect 
					string effecttype = words[61];
					string effectposition = words[63];
					string effectname = words[62];
					string effectcount = words[64];
					string effecttype2 = words[65];
					string effectposition2 = words[67];
					string effectname2 = words[66];
					string effectcount2 = words[68];
					string effecttype3 = words[69];
					string effectposition3 = words[71];
					string effectname3 = words[70];
					string effectcount3 = words[72];

					

					// sound 
					string sound = words[73];

					// next cut option
					string cutoptiontype = words[74];
					string delay = words[75];


					// touch setting

					string touchsize = words[76];
					string touchposition= words[77];
					string touchfolder = words[78];
					string touchname = words[79];
					string touchcount = words[80];
					string touchfps = words[81];
					string touchanchor = words[82];


					string touchsound = words[83];


				    SPEC_TUTORIAL spec = new SPEC_TUTORIAL();
				

					spec.nTutorialID = int.Parse(tutorialid);
					spec.nCutNumber = int.Parse(cutnumber);
					spec.nNextCutNumber = int.Parse(nextcutnumber);
					spec.nTextBoxType = int.Parse(textboxtype);
					spec.nTextBoxPosition = int.Parse(textboxposition);


					spec.strTutorialTextID = tutorialtextid;
					spec.nTextSize = int.Parse(tutorialsize);
					spec.nTextSpeed = int.Parse(tutorialspeed);
                    spec.strTextColor = tutorialcolor;
					spec.nTextAnchor = int.Parse(tutorialanchor);
					spec.nTextAlign= int.Parse(tutorialgravity);
					

					spec.strImageFolder[0] = imagefolder;
					spec.strImageName[0] = imagename;
					spec.nImagePosition[0] = int.Parse(imageposition);
					spec.nImageSize[0] = int.Parse(imagesize);

					spec.strImageFolder[1] = imagefolder2;
					spec.strImageName[1] = imagename2;
					spec.nImagePosition[1] = int.Parse(imageposition2);
					spec.nImageSize[1] = int.Parse(imagesize2);

					spec.strImageFolder[2] = imagefolder3;
					spec.strImageName[2] = imagename3;
					spec.nImagePosition[2] = int.Parse(imageposition3);
					spec.nImageSize[2] = int.Parse(imagesize3);

					spec.strImageFolder[3] = imagefolder4;
					spec.strImageName[3] = imagename4;
					spec.nImagePosition[3] = int.Parse(imageposition4);
					spec.nImageSize[3] = int.Parse(imagesize4);

					spec.strImageFolder[4] = imagefolder5;
					spec.strImageName[4] = imagename5;
					spec.nImagePosition[4] = int.Parse(imageposition5);
					spec.nImageSize[4] = int.Parse(imagesize5);

					spec.strImageFolder[5] = imagefolder6;
					spec.strImageName[5] = imagename6;
					spec.nImagePosition[5] = int.Parse(imageposition6);
					spec.nImageSize[5] = int.Parse(imagesize6);

					spec.strImageFolder[6] = imagefolder7;
					spec.strImageName[6] = imagename7;
					spec.nImagePosition[6] = int.Parse(imageposition7);
					spec.nImageSize[6] = int.Parse(imagesize7);

					spec.strImageFolder[7] = imagefolder8;
					spec.strImageName[7] = imagename8;
					spec.nImagePosition[7] = int.Parse(imageposition8);
					spec.nImageSize[7] = int.Parse(imagesize8);

					spec.strAnimationFolder[0] = animationfolder;
					spec.strAnimationName[0] = animationname;
					// Animation size is parsed as a long, unlike the other numeric columns, which
					// are parsed as int.
					spec.n64AnimationSize[0] = long.Parse(animationsize);
					spec.nAnimationPosition[0] = int.Parse(animationposition);
					spec.nAnimationCount[0] = int.Parse(animationcount);
					spec.nAnimationFps[0] = int.Parse(animationfps);

					spec.strAnimationFolder[1] = animationfolder2;
					spec.strAnimationName[1] = animationname2;
					spec.n64AnimationSize[1] = long.Parse(animationsize2);
					spec.nAnimationPosition[1] = int.Parse(animationposition2);
					spec.nAnimationCount[1] = int.Parse(animationcount2);
					spec.nAnimationFps[1] = int.Parse(animationfps2);

						
					spec.strAnimationFolder[2] = animationfolder3;
					spec.strAnimationName[2] = animationname3;
					spec.n64AnimationSize[2] = long.Parse(animationsize3);
					spec.nAnimationPosition[2] = int.Parse(animationposition3);
					spec.nAnimationCount[2] = int.Parse(animationcount3);
					spec.nAnimationFps[2] = int.Parse(animationfps3);


					spec.nEffectType[0] = int.Parse(effecttype);
					spec.nEfeectPosition[0] = int.Parse(effectposition);
					spec.strEffectName[0] = effectname;
					spec.nEffectLoopCount[0] = int.Parse(effectcount);

					spec.nEffectType[1] = int.Parse(effecttype2);
					spec.nEfeectPosition[1] = int.Parse(effectposition2);
					spec.strEffectName[1] = effectname2;
					spec.nEffectLoopCount[1] = int.Parse(effectcount2);

					spec.nEffectType[2] = int.Parse(effecttype3);
					spec.nEfeectPosition[2] = int.Parse(effectposition3);
					spec.strEffectName[2] = effectname3;
					spec.nEffectLoopCount[2] = int.Parse(effectcount3);

					spec.strSound = sound;


					spec.nNextStepType = int.Parse(cutoptiontype);
					spec.nNextStepDelay = int.Parse(delay);


					spec.nTouchSize= int.Parse(touchsize);
					spec.nTouchPosition= int.Parse(touchposition);
					spec.strTouchAniSpriteFolder= touchfolder;
					spec.strTouchAniSpriteName = touchname;
					spec.nTouchAniCount = int.Parse(touchcount);
					spec.nTouchAniFps = int.Parse(touchfps);
					spec.nTouchAniPosition = int.Parse(touchanchor);

					spec.strTouchSound = touchsound;

                    // Registered under both tutorial ID and cut number, so one tutorial consists
                    // of several cuts, and nNextCutNumber chains them.
                    Singleton<SpecManager>.Instance.AddSpec_Tutorial(spec.nTutorialID, spec.nCutNumber, spec);
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Vip] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Vip] xStringReader NULL : [{0}]",strFileName));
		}


		return 0;

	}

    /// <summary>
    /// Quest columns are not read in file order: the icon is column 3 and the shortcut ID is column
    /// 10, between the reward value and the game code.
    /// </summary>
    int SpecLoad_Quest(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Quest] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    string questid = words[0];
					string type = words[1];
					string questmaintype = words[2];
					string questsubtype = words[4];
					string questsubtype2 = words[5];
					string questnumber = words[6];
					string value = words[7];
					string rtype = words[8];
					string rvalue = words[9];
					string gamecode = words[11];
					string questtitle = words[12];
					string questdec = words[13];
					string questicon = words[3];
					string shortcutid = words[10];

                    SPEC_QUEST spec = new SPEC_QUEST();


                    spec.nQuestID = int.Parse(questid);
					spec.nQuestType = int.Parse(type);
					spec.nQuestMainType = int.Parse(questmaintype);
					spec.nQuestSubType = int.Parse(questsubtype);
					spec.nQuestSubType2 = int.Parse(questsubtype2);
					spec.nQuestNumber = int.Parse(questnumber);
					spec.nQuestValue = int.Parse(value);
					spec.nQuestRewardType = int.Parse(rtype);
					spec.nQuestRewardValue = int.Parse(rvalue);
					spec.nQuestGoogle = int.Parse(gamecode);
					spec.strQuestTitle = questtitle;
					spec.strQuestDes = questdec;
					spec.strQuestIcon = questicon;
					spec.nShortCutID = int.Parse(shortcutid);


                    // Keyed by quest ID and quest number together, so one quest ID can hold
                    // several numbered steps.
                    Singleton<SpecManager>.Instance.AddSpec_Quest(spec.nQuestID, spec.nQuestNumber, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Quest] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_Quest] xStringReader NULL : [{0}]", strFileName));
        }


        return 0;

    }
	
	/// <summary>
	/// Hero rows need 26 non-empty columns. Text IDs, folders and image names are stored as raw
	/// strings for later lookup.
	/// </summary>
	int SpecLoad_Hero( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Hero] File Load Failed : [{0}]",strFileName));
				return 1;
			}

			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
			    
				textReader.ReadLine();
				string line = string.Empty;

				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
				
					// ID config
					string heroid = words[0];
					string herotext = words[1];
					string herodestext = words[2];

					string scenarioid = words[3];
					string grade = words[4];
					string element = words[5];

					string fightype = words[6];
					string fightcode = words[7];

					string stathp = words[8];
					string statattack = words[9];
					string statspeed = words[10];
					
					string imagefolder = words[11];
					string image = words[12];
					string imagecount = words[13];
					string imagefps = words[14];

					string thumbfolder = words[15];
					string thumb = words[16];
					
					string hitimage = words[17];
					string hitcount = words[18];
					string hitfps = words[19];

					string sex = words[20];

					string skillid = words[21];
					string attackeffect = words[22];
					// The hit sound and the effect offsets in columns 23 to 25 are stored on the
					// hit-effect fields together with the effect name from column 22.
					string hiteffectsound  = words[23];
					string hiteffectpox = words[24];
					string hiteffectpoy = words[25];
						

					SPEC_HERO spec = new SPEC_HERO();
				
					
					spec.nHeroID = int.Parse(heroid);
					spec.strHeroTextID = herotext;
					spec.strHeroDesTextID = herodestext;

					spec.nScenarioID = int.Parse(scenarioid);
					spec.nHeroGrade = int.Parse(grade);
					spec.nElementalType = int.Parse(element);

					spec.nFightType = int.Parse(fightype);
					spec.nFightCode = int.Parse(fightcode);
					spec.nStatHP = int.Parse(stathp);
					spec.nStatAttack = int.Parse(statattack);
					spec.nStatAttackSpeed = int.Parse(statspeed);
					
					spec.strHeroImageFolder = imagefolder;
					spec.strHeroImage = image;
					spec.nHeroImageCount = int.Parse(imagecount);
					spec.nHeroImageFps = int.Parse(imagefps);


					spec.strHeroThumbFolder = thumbfolder;
					spec.strHeroThumb= thumb;
					

					spec.nSex = int.Parse(sex);
					spec.nSkillID = int.Parse(skillid);

					spec.strHitEffect = attackeffect;
					spec.strHitSound = hiteffectsound;
					spec.nHitEffectPositionX = int.Parse(hiteffectpox);
					spec.nHitEffectPositionY= int.Parse(hiteffectpoy);
									

					spec.strHeroAttackImage = hitimage;
					spec.nHeroAttackCount = int.Parse(hitcount);
					spec.nHeroAttackFps = int.Parse(hitfps);


					Singleton<SpecManager>.Instance.AddSpec_Hero(spec.nHeroID, spec);

				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Hero] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Hero] xStringReader NULL : [{0}]",strFileName));
		}

		return 0;

	}

	/// <summary>
	/// Shortcut rows carry a type plus two values; quest and main-quest rows refer to them by ID.
	/// </summary>
	int SpecLoad_ShortCut(string strFileName)
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_ShortCut] File Load Failed : [{0}]",strFileName));
				return 1;
			}

			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
			    
				textReader.ReadLine();
				string line = string.Empty;

				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
				
					// ID config
					string id = words[0];
					string shortcut = words[1];
					string value1 = words[2];
					string value2 = words[3];
				
						

					SPEC_SHORTCUT spec = new SPEC_SHORTCUT();
				
					
					spec.nID = int.Parse(id);
					spec.nShortCutType = int.Parse(shortcut);
					spec.nValue[0] = int.Parse(value1);
					spec.nValue[1] = int.Parse(value2);


					Singleton<SpecManager>.Instance.AddSpec_ShortCut(spec.nID, spec);

				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_ShortCut] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_ShortCut] xStringReader NULL : [{0}]",strFileName));
		}

		return 0;

	}


	/// <summary>
	/// The scenario position is parsed as integers and stored in the vector's x and y components,
	/// so fractional coordinates in the file fail to parse.
	/// </summary>
	int SpecLoad_Scenario( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Scenario] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;

				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					string scenarioid = words[0];
					string name = words[1];
		

					string image = words[2];

					string xpos = words[3];
					string ypos = words[4];


					string bgfolder = words[5];
					string imagew = words[6];
					string imageh = words[7];

					
					SPEC_SCENARIO spec = new SPEC_SCENARIO();
					
					
					spec.nScenarioID = int.Parse(scenarioid);
					spec.strScenarioName = name;
					spec.strImageName = image;

					spec.vecPosition.x= int.Parse(xpos);
					spec.vecPosition.y= int.Parse(ypos);

				    spec.strStageBGName = bgfolder;
					spec.nStageBGSizeX = int.Parse(imagew);
					spec.nStageBGSizeY = int.Parse(imageh);


					Singleton<SpecManager>.Instance.AddSpec_Scenario(spec.nScenarioID, spec);
										
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Scenario] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Scenario] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	/// <summary>
	/// Skill rows need 23 non-empty columns. The three effect slots take their types from columns
	/// 9, 11 and 13, their names from 10, 12 and 14, and their offsets from the X/Y pairs in
	/// columns 17 to 22.
	/// </summary>
	int SpecLoad_Skill( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Skill] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					string skillid = words[0];
					string titletext = words[1];
					string destext = words[2];

					
					string type = words[3];
					string cooltime = words[4];

					string basicattacktype = words[5];

					string value = words[6];
					string value2 = words[7];
					string value3 = words[8];

					string effecttype = words[9];
					string effect = words[10];
					
					string effecttype2 = words[11];
					string effect2 = words[12];

					string effecttype3 = words[13];
					string effect3 = words[14];

					string soundeffect1 = words[15];
					string soundeffect2 = words[16];

					
					string posx = words[17];
					string posy = words[18];

					string posx2 = words[19];
					string posy2 = words[20];

					string posx3 = words[21];
					string posy3 = words[22];

				
				    SPEC_SKILL spec = new SPEC_SKILL();
					
					
					spec.nSkillID = int.Parse(skillid);
					spec.strSkillTitleText = titletext;
					spec.strSkillDesText = destext;

					spec.nSkillType = int.Parse(type);
					spec.nSkillCoolTime = int.Parse(cooltime);

					spec.nSkillValue[0] = int.Parse(value);
					spec.nSkillValue[1] = int.Parse(value2);
					spec.nSkillValue[2] = int.Parse(value3);
											
					spec.nEffectType[0] = int.Parse(effecttype);
					spec.nEffectType[1] = int.Parse(effecttype2);
					spec.nEffectType[2] = int.Parse(effecttype3);

					spec.strSkillEffect[0] = effect;
					spec.strSkillEffect[1] = effect2;
					spec.strSkillEffect[2] = effect3;

					spec.nSkillBasicAttack = int.Parse(basicattacktype);

					
					spec.strSkillSound[0] = soundeffect1;
					spec.strSkillSound[1] = soundeffect2;

					spec.nEffectPositionX[0] = int.Parse(posx);
					spec.nEffectPositionX[1] = int.Parse(posx2);
					spec.nEffectPositionX[2] = int.Parse(posx3);

					spec.nEffectPositionY[0] = int.Parse(posy);
					spec.nEffectPositionY[1] = int.Parse(posy2);
					spec.nEffectPositionY[2] = int.Parse(posy3);
					
						
					Singleton<SpecManager>.Instance.AddSpec_Skill(spec.nSkillID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Skill] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Skill] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	/// <summary>
	/// Keyed by the level index in column 0; each row gives the experience needed, the maximum
	/// stamina and the hero limit for that level.
	/// </summary>
	int SpecLoad_Level( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Level] File Load Failed : [{0}]",strFileName));
				return 1;
			}
	
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					string levelindex = words[0];
					string needexp = words[1];
					string mstamina = words[2];
					string hnumber = words[3];
				
					
					SPEC_LEVEL spec = new SPEC_LEVEL();
					
					spec.nLevelIndex = int.Parse(levelindex);
					spec.nNeedExp = int.Parse(needexp);
					spec.nMaxStamina= int.Parse(mstamina);
					spec.nMaxHeroNumber= int.Parse(hnumber);


					Singleton<SpecManager>.Instance.AddSpec_Level(spec.nLevelIndex, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Level] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Level] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	/// <summary>
	/// Shop columns 12 to 14 are read out of order: product ID is 12, the first-purchase flag is 13
	/// and the first-purchase description is 14.
	/// </summary>
	int SpecLoad_Shop( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Shop] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					string shopid = words[0];
					string shoptype = words[1];
					
					string shoppricetype = words[2];
					string shopprivevalue = words[3];
					
					string shopgoods = words[4];
					string shopgoodsvalue1 = words[5];
					string shopgoodsvalue2 = words[6];
					
					string shopTitleText = words[7];
					string shopDesText= words[8];
					
					string shopImage = words[9];
					string shopImageFolder = words[10];
					
					string shopbuymessage = words[11];
					
					string firstdestext = words[14];
					string firstbonus = words[13];
					
					string productid = words[12];

				
					SPEC_SHOP spec = new SPEC_SHOP();
					
					
					spec.nShopID = int.Parse(shopid);
					spec.nShopType = int.Parse(shoptype);
					
					spec.nShopPriceType = int.Parse(shoppricetype);
					spec.nShopPriceValue = int.Parse(shopprivevalue);
					
					spec.nShopGoodsType = int.Parse(shopgoods);
					
					spec.nShopGoodsValue_1 = int.Parse(shopgoodsvalue1);
					spec.nShopGoodsValue_2= int.Parse(shopgoodsvalue2);
					

					spec.strShopTitleText = shopTitleText;
					spec.strShopdesText = shopDesText;
					
					spec.strShopImage = shopImage;
					spec.strShopImageFolder = shopImageFolder;
					
				    spec.strShopBuyMessage = shopbuymessage;

					spec.strShopFirstDes = firstdestext;
					spec.nShopFirstFlag = int.Parse(firstbonus);

					spec.strProductID = productid;


			    	Singleton<SpecManager>.Instance.AddSpec_Shop(spec.nShopID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Shop] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Shop] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	
	/// <summary>
	/// Column 0 is the fight code, columns 1 to 25 are the 25 attack values, and the text ID and
	/// image follow in columns 26 and 27, so each row needs 28 non-empty columns.
	/// </summary>
	int SpecLoad_AttackRange( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_AttackRange] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					string fightcode = words[0];
					string fightcodetext = words[26];

					string imagename = words[27];

					SPEC_ATTACKRANGE spec = new SPEC_ATTACKRANGE();
					
					
					spec.nFightCode = int.Parse(fightcode);
					spec.strFightCodeTextID = fightcodetext;
					spec.strImageName = imagename;

					
					// Value i comes from column 1+i; for example, the last value (i = 24) is read
					// from column 25.
					for(int i=0;i<25;++i)
					{
						
						spec.nAttackValue[i] = int.Parse(words[1 + i]);

					}

				
					Singleton<SpecManager>.Instance.AddSpec_AttackRange(spec.nFightCode, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_AttackRange] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_AttackRange] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	/// <summary>
	/// Regular stages are tagged type 1. Advent uses 2 and challenge uses 3, and all three share
	/// one registry keyed by stage ID.
	/// </summary>
	int SpecLoad_Stage( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Stage] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_STAGE spec = new SPEC_STAGE();

					spec.nStageType = 1;

					spec.nStageID = int.Parse(words[0]);
					spec.nScenarioID = int.Parse(words[1]);
					spec.nStageNumber = int.Parse(words[2]);

					spec.strTitleTextID = words[3];
					spec.strDescTextID = words[4];
					spec.nFlagHeroID = int.Parse(words[5]);

					spec.strImageName = words[6];
					spec.nPositionX = int.Parse(words[7]);
					spec.nPositionY = int.Parse(words[8]);

					spec.nStamina = int.Parse(words[9]);
					spec.nRewardEXP = int.Parse(words[10]);
					spec.nLimit = int.Parse(words[11]);
					spec.nRewardSilver = int.Parse(words[12]);
					spec.nDropID = int.Parse(words[13]);
					spec.nSpawnLevel = int.Parse(words[14]);
					
					// Nine spawn IDs occupy columns 15 to 23; spawn i is read from column 15+i.
					for(int i=0;i<9;++i)
					{
						spec.nSpawnIDList[i] = int.Parse(words[15 + i]);
					}
					
					Singleton<SpecManager>.Instance.AddSpec_Stage(spec.nStageID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Stage] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Stage] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}


	/// <summary>
	/// Advent rows have a flag type in column 5 and no image or position columns, so the stamina
	/// and spawn columns sit earlier than in the stage table; the spawns are in columns 13 to 21.
	/// </summary>
	int SpecLoad_Advent( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Advent] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_STAGE spec = new SPEC_STAGE();
					
					spec.nStageType = 2;

					spec.nStageID = int.Parse(words[0]);
					spec.nScenarioID = int.Parse(words[1]);
					spec.nStageNumber = int.Parse(words[2]);

					spec.strTitleTextID = words[3];
					spec.strDescTextID = words[4];
					
					spec.nFlagType = int.Parse(words[5]);
					spec.nFlagHeroID = int.Parse(words[6]);

					spec.nStamina = int.Parse(words[7]);
					spec.nRewardEXP = int.Parse(words[8]);
					spec.nLimit = int.Parse(words[9]);
					spec.nRewardSilver = int.Parse(words[10]);
					spec.nDropID = int.Parse(words[11]);
					spec.nSpawnLevel = int.Parse(words[12]);
					
					for(int i=0;i<9;++i)
					{
						spec.nSpawnIDList[i] = int.Parse(words[13 + i]);
					}
					
					Singleton<SpecManager>.Instance.AddSpec_Stage(spec.nStageID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Advent] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Advent] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}



	/// <summary>
	/// Challenge rows have no stamina or flag columns but carry their own stats in columns 9 to 14;
	/// the nine spawns are in columns 16 to 24.
	/// </summary>
	int SpecLoad_Challenge( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Challenge] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_STAGE spec = new SPEC_STAGE();
					
					spec.nStageType = 3;

					spec.nStageID = int.Parse(words[0]);
					spec.nScenarioID = int.Parse(words[1]);
					spec.nStageNumber = int.Parse(words[2]);

					spec.strTitleTextID = words[3];
					spec.strDescTextID = words[4];
					
					
					spec.nRewardEXP = int.Parse(words[5]);
					spec.nLimit = int.Parse(words[6]);
					spec.nRewardSilver = int.Parse(words[7]);
					spec.nDropID = int.Parse(words[8]);


					spec.nStatAttack = int.Parse(words[9]);
					spec.nStatHP = int.Parse(words[10]);

					
					spec.nStatFightTypeAttack = int.Parse(words[11]);
					spec.nStatFightTypeDefense = int.Parse(words[12]);
					
					spec.nStatElementalAttack = int.Parse(words[13]);
					spec.nStatElementalDefense = int.Parse(words[14]);


					spec.nSpawnLevel = int.Parse(words[15]);
					
					for(int i=0;i<9;++i)
					{
						spec.nSpawnIDList[i] = int.Parse(words[16 + i]);
					}
					
					Singleton<SpecManager>.Instance.AddSpec_Stage(spec.nStageID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Challenge] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Stage] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	/// <summary>
	/// Keyed by mix point; the three values are rates for the rare, legend and myth outcomes.
	/// </summary>
	int SpecLoad_Mix( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Mix] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_MIX spec = new SPEC_MIX();

					spec.nMixPoint = int.Parse(words[0]);
					spec.nRateRare = int.Parse(words[1]);
					spec.nRateLegend = int.Parse(words[2]);
					spec.nRateMyth = int.Parse(words[3]);

					Singleton<SpecManager>.Instance.AddSpec_Mix(spec.nMixPoint,spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Mix] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Mix] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	int SpecLoad_MixMaterial( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_MixMaterial] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_MIXMATERIAL spec = new SPEC_MIXMATERIAL();

					spec.nHeroGrade = int.Parse(words[0]);

					// The number of card-grade columns follows the array length declared in
					// SPEC_MIXMATERIAL, while the compose count is fixed at column 7. The two line
					// up only when that array holds six entries (columns 1 to 6).
					for(int i=0;i<spec.nCardGrade.Length;++i)
					{
						spec.nCardGrade[i] = int.Parse(words[1 + i]);
					}
			
					spec.nComposeCount = int.Parse(words[7]);

					Singleton<SpecManager>.Instance.AddSpec_MixMaterial(spec.nHeroGrade ,spec);
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_MixMaterial] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_MixMaterial] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	/// <summary>
	/// Each spawn row names a hero in column 1 and six item IDs in columns 2 to 7.
	/// </summary>
	int SpecLoad_Spawn( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Spawn] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_SPAWN spec = new SPEC_SPAWN();
					
					spec.nSpawnID = int.Parse(words[0]);
					spec.nHeroID = int.Parse(words[1]);
					
					for(int i=0;i<6;++i)
					{
						spec.nItemID[i] = int.Parse(words[2 + i]);
					}
					
					Singleton<SpecManager>.Instance.AddSpec_Spawn(spec.nSpawnID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Spawn] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Spawn] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}



	/// <summary>
	/// The drop ID in column 0 is used only as the registration key and is not stored on the
	/// detail, so several rows can share one drop ID and each adds one type/ID entry.
	/// </summary>
	int SpecLoad_Drop( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Drop] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					int nID = 0;
					SPEC_DROP_DETAIL spec = new SPEC_DROP_DETAIL();
					
					nID = int.Parse(words[0]);
					
					spec.nDropDetailType = int.Parse(words[1]);
					spec.nDropDetailID = int.Parse(words[2]);
					
					Singleton<SpecManager>.Instance.AddSpec_Drop(nID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Drop] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Drop] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}
	
	
	
	/// <summary>
	/// Item columns 19 and 20 are not read; the price comes from column 21, so rows still need at
	/// least 22 non-empty columns.
	/// </summary>
	int SpecLoad_Item( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Item] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_ITEM spec = new SPEC_ITEM();
					
					spec.nItemID = int.Parse(words[0]);
					spec.nGrade = int.Parse(words[1]);
					spec.nFightType= int.Parse(words[2]);
			
					spec.nType= int.Parse(words[3]);
					spec.nEnhance= int.Parse(words[4]);
					
					spec.strTitleTextID = words[5];
					spec.strDescTextID = words[6];
					spec.strImageName = words[7];

					spec.nUpgradeNeedLevel = int.Parse(words[8]);
					spec.nUpgradeNeedSilver= int.Parse(words[9]);
					spec.nUpgradeItem= int.Parse(words[10]);
					spec.nUpgradeMaterialID = int.Parse(words[11]);
					spec.nUpgradeMaterialCount= int.Parse(words[12]);
					
					spec.nStatAttack = int.Parse(words[13]);
					spec.nStatHP = int.Parse(words[14]);
					
					spec.nStatFightTypeAttack = int.Parse(words[15]);
					spec.nStatFightTypeDefense = int.Parse(words[16]);
					
					spec.nStatElementalAttack = int.Parse(words[17]);
					spec.nStatElementalDefense = int.Parse(words[18]);
					spec.nItemPrice = int.Parse(words[21]);


					Singleton<SpecManager>.Instance.AddSpec_Item(spec.nItemID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Item] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Item] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}
	
	/// <summary>
	/// Columns are consumed in sequence with idx, so each array's length in SPEC_HEROENHANCE
	/// decides where the next block starts. For example, with four arrays of 5 entries each, the
	/// compose silver is at column 21 and the soul stone ID at column 22.
	/// </summary>
	int SpecLoad_Enhance( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Enhance] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;

					SPEC_HEROENHANCE spec = new SPEC_HEROENHANCE();
						
					// Starts at 0; every parse advances it by one, so reordering the loops changes
					// which column feeds which field.
					int idx = 0;
					
					spec.nHeroGrade = int.Parse(words[idx++]);
						
					for(int i=0;i<spec.nStatAddRate.Length;++i)
					{
						spec.nStatAddRate[i] = int.Parse(words[idx++]);
					}
						
					for(int i=0;i<spec.nEnhanceSoulStoneCount.Length;++i)
					{
						spec.nEnhanceSoulStoneCount[i] = int.Parse(words[idx++]);
					}
						
					for(int i=0;i<spec.nEnhanceSilver.Length;++i)
					{
						spec.nEnhanceSilver[i] = int.Parse(words[idx++]);
					}
					
					for(int i=0;i<spec.nDecomposeSoulStoneCount.Length;++i)
					{
						spec.nDecomposeSoulStoneCount[i] = int.Parse(words[idx++]);
					}
						
					spec.nComposeSilver = int.Parse(words[idx++]);
						spec.nSoulStoneID = int.Parse(words[idx++]);
					
						Singleton<SpecManager>.Instance.AddSpec_Enhance(spec.nHeroGrade, spec);
						
					}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Enhance] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Enhance] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}
	
		
		/// <summary>
		/// Team-buff rows need 14 non-empty columns; the image name is the last column.
		/// </summary>
		int SpecLoad_TeamBuff( string strFileName )
		{
			if(0 < strFileName.Length)
			{
				TextAsset textFile = Resources.Load(strFileName) as TextAsset;
				
				if(textFile == null)
				{
					Debug.LogError(string.Format("[SpecLoader::SpecLoad_TeamBuff] File Load Failed : [{0}]",strFileName));
					return 1;
				}
				
				StringReader textReader = new StringReader(textFile.text);
				if(textReader != null)
				{
					
					textReader.ReadLine();
					string line = string.Empty;
					
					while((line = textReader.ReadLine()) != null)
					{
						char[] token = {','};
						string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
						
						if(words.Length == 0)
							continue;
						
						// ID config
						SPEC_TEAMBUFF spec = new SPEC_TEAMBUFF();
						
						spec.nTeamBuffID = int.Parse(words[0]);
						spec.strTitleTextID = words[1];
						
						spec.strDescTextID= words[2];
						spec.nBuffType = int.Parse(words[3]);
						
						spec.nTypeValue= int.Parse(words[4]);
						spec.nBuffLevel = int.Parse(words[5]);
						
						spec.nTypeCount = int.Parse(words[6]);
						
						spec.nAttackUP= int.Parse(words[7]);
						spec.nHPUP= int.Parse(words[8]);
						
						spec.nFightTypeAttackUP = int.Parse(words[9]);
						spec.nFightTypeDefenseUP = int.Parse(words[10]);
						
						spec.nElementAttackUP = int.Parse(words[11]);
						spec.nElementDefenseUP = int.Parse(words[12]);

						spec.strTeamBuffImage = words[13];
					

						Singleton<SpecManager>.Instance.AddSpec_TeamBuff(spec.nTeamBuffID, spec);
						
					}
				}
				else
				{
					Debug.LogError(string.Format("[SpecLoader::SpecLoad_TeamBuff] xStringReader Failed : [{0}]",strFileName));
					return 1;
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_TeamBuff] xStringReader NULL : [{0}]",strFileName));
			}
			
			return 0;
		}

	int SpecLoad_LeagueReward( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_LeagueReward] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_LEAGUE_REWARD spec = new SPEC_LEAGUE_REWARD();

					spec.nRewardID = int.Parse(words[0]);
					spec.nRangeType= int.Parse(words[1]);
					spec.nRangeMin = int.Parse(words[2]);
					spec.nRangeMax = int.Parse(words[3]);
					
					// Starts at 3 and uses pre-increment, so the first reward type is read from
					// column 4. The three reward triples occupy columns 4 to 6, 7 to 9 and 10 to
					// 12.
					int idx = 3;
					
					for(int i=0;i<3;++i)
					{
						spec.nRewardType[i] = int.Parse(words[++idx]);
						spec.nRewardValue1[i] = int.Parse(words[++idx]);
						spec.nRewardValue2[i] = int.Parse(words[++idx]);
					}

					Singleton<SpecManager>.Instance.AddSpec_LeagueReward(spec.nRewardID, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_LeagueReward] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_LeagueReward] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

	/// <summary>
	/// Each row is registered without a separate key; grade, element and enhance level identify it.
	/// The three stone ID/count pairs follow in columns 3 to 8.
	/// </summary>
	int SpecLoad_EnhanceMaterial( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_EnhanceMaterial] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_ENHANCEMATERIAL spec = new SPEC_ENHANCEMATERIAL();

					int idx = 0;
					
					spec.nHeroGrade = int.Parse(words[idx++]);
					spec.nHeroElement = int.Parse(words[idx++]);
					spec.nEnhanceLevel= int.Parse(words[idx++]);
					
				
					for(int i=0;i<3;++i)
					{
						spec.nElementStoneID[i] = int.Parse(words[idx++]);
						spec.nElementStoneCount[i] = int.Parse(words[idx++]);
					}
				
					Singleton<SpecManager>.Instance.AddSpec_EnhanceMaterial(spec);
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_EnhanceMaterial] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_EnhanceMaterial] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Keyed by compose count, with one speed rate per count.
	/// </summary>
	int SpecLoad_Compose( string strFileName )
	{
		if(0 < strFileName.Length)
		{
			TextAsset textFile = Resources.Load(strFileName) as TextAsset;
			
			if(textFile == null)
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Compose] File Load Failed : [{0}]",strFileName));
				return 1;
			}
			
			StringReader textReader = new StringReader(textFile.text);
			if(textReader != null)
			{
				
				textReader.ReadLine();
				string line = string.Empty;
				
				while((line = textReader.ReadLine()) != null)
				{
					char[] token = {','};
					string[] words = line.Split(token,StringSplitOptions.RemoveEmptyEntries);
					
					if(words.Length == 0)
						continue;
					
					// ID config
					SPEC_COMPOSE spec = new SPEC_COMPOSE();
					
					spec.nComposeCount = int.Parse(words[0]);
					spec.nSpeedRate = int.Parse(words[1]);

					Singleton<SpecManager>.Instance.AddSpec_Compose(spec.nComposeCount, spec);
					
				}
			}
			else
			{
				Debug.LogError(string.Format("[SpecLoader::SpecLoad_Compose] xStringReader Failed : [{0}]",strFileName));
				return 1;
			}
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Compose] xStringReader NULL : [{0}]",strFileName));
		}
		
		return 0;
	}

    /// <summary>
    /// Tip rows are an ID plus a text ID; the text ID is resolved through the text table, which is
    /// loaded separately.
    /// </summary>
    int SpecLoad_Tip(string strFileName)
    {
        if (0 < strFileName.Length)
        {
            TextAsset textFile = Resources.Load(strFileName) as TextAsset;

            if (textFile == null)
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Tip] File Load Failed : [{0}]", strFileName));
                return 1;
            }

            StringReader textReader = new StringReader(textFile.text);
            if (textReader != null)
            {

                textReader.ReadLine();
                string line = string.Empty;

                while ((line = textReader.ReadLine()) != null)
                {
                    char[] token = { ',' };
                    string[] words = line.Split(token, StringSplitOptions.RemoveEmptyEntries);

                    if (words.Length == 0)
                        continue;

                    // ID config
                    SPEC_TIP spec = new SPEC_TIP();

                    spec.nTipID = int.Parse(words[0]);
                    spec.strTipTextID = words[1];
                    

                    Singleton<SpecManager>.Instance.AddSpec_TIP(spec.nTipID, spec);

                }
            }
            else
            {
                Debug.LogError(string.Format("[SpecLoader::SpecLoad_Tip] xStringReader Failed : [{0}]", strFileName));
                return 1;
            }
        }
        else
        {
            Debug.LogError(string.Format("[SpecLoader::SpecLoad_Tip] xStringReader NULL : [{0}]", strFileName));
        }

        return 0;
    }
}
