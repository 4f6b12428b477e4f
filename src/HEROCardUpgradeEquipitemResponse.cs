/*
 * Applies an equipment upgrade result to GamePlayer. On success it replaces the user record and
 * adds each returned card. Depending on hero_item_count, it then either removes the material item
 * or adds the returned items. The user record is also kept in tHeroUser for the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class HEROCardUpgradeEquipitemResponse : Response 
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
    public HEROCardUpgradeEquipitemResponse()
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

            // A card_count of 0 skips the card pass. If hero_card_data is missing, one log line is
            // written per expected card.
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
                        Debug.Log("HEROCardUpgradeEquipitemResponse/ ERROR CARD DATA NULL ");
                    }
                }
            }

            
            int nTotalItemCount = int.Parse(m_json["hero_item_count"].ToString());
            // The two branches exclude each other. With a count of 0, material_item_uid is read
            // and that item is removed. With a count of 2, the two returned items are added,
            // material_item_uid is never read, and nothing is removed.
            if (nTotalItemCount == 0)
            {
                int nMaterialItemUID = int.Parse(m_json["material_item_uid"].ToString());
                MainApp.instance.GamePlayer.listItemData.Remove(nMaterialItemUID);
            }
            else
            {
                for (int i = 0; i < nTotalItemCount; i++)
                {
                    STRUCT_ITEM tItemData = DGDEFINE.JsonToStructItemData(m_json, i);
                    // Entries that are null or carry a UID of 0 or less are logged and skipped.
                    if (tItemData != null && tItemData.nItemUID > 0)
                    {
                        MainApp.instance.GamePlayer.AddUserItemData(tItemData.nItemUID, tItemData);
                    }
                    else
                    {
                        Debug.Log("HEROCardUpgradeEquipitemResponse/ ERROR ITEM DATA NULL ");
                    }
                }
            }
            
        }
        else
        {
            Debug.Log("HEROCardUpgradeEquipitemResponse, HandleXml Value Error");
        }
    }
}
