/*
 * Applies a compose result to GamePlayer. On success it replaces the user record and adds every
 * card from hero_card_data under its own nCardUID. It then removes the material card named by
 * material_card_uid from the local card list. If hero_card_data is absent, the card loop logs once
 * per expected card instead of reading.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class HEROCardComposeResponse : Response 
{
    private string m_strSuccess = string.Empty;
    private int m_nErrorCode = 0;
    private STRUCT_USERDATA m_tHeroUser = new STRUCT_USERDATA();

    #region ENCAPSULATION
    public string strSuccess
    {
        get 
		{
            return m_strSuccess;
        }
    }
    public int nErrorCode
    {
		get 
		{
			return m_nErrorCode;
		}
    }
    public STRUCT_USERDATA tHeroUser
    {
        get
        {
            return m_tHeroUser;
        }
    }
    #endregion
    public HEROCardComposeResponse()
        : base()
    {
    }
    protected override void HandleXml() 
	{
		base.HandleXml();
        m_strSuccess = m_json["issuccess"].ToString();
        m_nErrorCode = int.Parse(m_json["error"].ToString());

        if (m_strSuccess == "true")
        {
            m_tHeroUser = DGDEFINE.JsonToStructHeroUser(m_json);
            MainApp.instance.GamePlayer.SetGameUser(m_tHeroUser);

            // card_count sets how many entries are read. A count of 0 goes straight to removing
            // the material card.
            int nTotalCardCount = int.Parse(m_json["card_count"].ToString());
            if (nTotalCardCount > 0)
            {
                for (int i = 0; i < nTotalCardCount; i++)
                {
                    if (m_json["hero_card_data"] != null)
                    {
                        STRUCT_CARDDATA tCardData = new STRUCT_CARDDATA();
                        tCardData = DGDEFINE.JsonToStructCardDAta(m_json, i);
                        MainApp.instance.GamePlayer.AddUserCardData(tCardData.nCardUID, tCardData);
                    }
                    else
                    {
                        Debug.Log("HEROCardComposeResponse/ ERROR CARD DATA NULL ");
                    }
                }
            }

            //delete Material data
            int nMaterialCardUID = int.Parse(m_json["material_card_uid"].ToString());

            // A material UID that is not held locally is ignored.
            if (MainApp.instance.GamePlayer.listCardData.ContainsKey(nMaterialCardUID))
            {
                MainApp.instance.GamePlayer.listCardData.Remove(nMaterialCardUID);
            }

        }
        else
        {
            Debug.Log("HEROCardComposeResponse, HandleXml Value Error");
        }
    }
}
