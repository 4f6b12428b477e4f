/*
 * On a successful decompose, removes the card named by decompose_card_uid from GamePlayer's card
 * list. It then adds the one item parsed by DGDEFINE.JsonToStructItemData, keyed by its item UID.
 * Unlike the batch version, it does not refresh the user record. It exposes only the success flag
 * and the error code.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class HEROCardDecomposeResponse : Response 
{
    private string m_strSuccess = string.Empty;
    private int m_nErrorCode = 0;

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
    #endregion
    public HEROCardDecomposeResponse()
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

            int nCardUID = int.Parse(m_json["decompose_card_uid"].ToString());

            MainApp.instance.GamePlayer.listCardData.Remove(nCardUID);


            // No index is passed here, unlike the batch responses, which read items by position.
            STRUCT_ITEM tItemData = DGDEFINE.JsonToStructItemData(m_json);

            MainApp.instance.GamePlayer.AddUserItemData(tItemData.nItemUID, tItemData);
        }
        else
        {
            Debug.Log("HEROCardDecomposeResponse, HandleXml Value Error");
        }
    }
}
