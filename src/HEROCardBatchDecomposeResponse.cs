/*
 * Applies a batch decompose result to the shared GamePlayer state. On success it replaces the user
 * record, removes each card listed in decompose_card_uid_list, and adds each item returned in the
 * reply. The user record is also kept in tHeroUser for the caller. On failure it writes a log line
 * and changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class HEROCardBatchDecomposeResponse : Response 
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
    public HEROCardBatchDecomposeResponse()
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
            
            // The user record is applied before any card or item parsing. It is therefore already
            // updated if a later int.Parse throws.
            MainApp.instance.GamePlayer.SetGameUser(m_tHeroUser);

            //remove card data
            
            string strDecomposeCardList = m_json["decompose_card_uid_list"].ToString();
            // The list is separated by semicolons, and empty pieces are skipped. For "12;34;" the
            // pieces are "12", "34" and "", so cards 12 and 34 are removed.
            string[] strSplit = strDecomposeCardList.Split(';');
            for (int i = 0; i < strSplit.Length; i++)
            {
                if (strSplit[i] != string.Empty)
                {
                    int nCardUID = 0;
                    nCardUID = int.Parse(strSplit[i]);

                    // UIDs that are not held locally are ignored rather than treated as errors.
                    if (MainApp.instance.GamePlayer.listCardData.ContainsKey(nCardUID))
                    {
                        MainApp.instance.GamePlayer.listCardData.Remove(nCardUID);
                    }
                }
            }

                        
            // Items are read by index up to hero_item_count. The count is read even when no cards
            // were removed.
            int nTotalItemCount = int.Parse(m_json["hero_item_count"].ToString());
            for (int j = 0; j < nTotalItemCount; j++)
            {
                STRUCT_ITEM tItemData = DGDEFINE.JsonToStructItemData(m_json, j);
                // Entries that parse to null or carry a UID of 0 or less are logged and skipped.
                if (tItemData != null && tItemData.nItemUID > 0)
                {
                    MainApp.instance.GamePlayer.AddUserItemData(tItemData.nItemUID, tItemData);
                }
                else
                {
                    Debug.Log("HEROCardBatchDecomposeResponse/ ERROR ITEM DATA NULL ");
                }
            }

        }
        else
        {
            Debug.Log("HEROCardBatchDecomposeResponse, HandleXml Value Error");
        }
    }
}
