/*
 * Builds the sell request as "hero_item/hero_item_sell/{session}/{uid}/{itemUID}/{count}" and
 * pairs it with HEROItemSellResponse.
 */
using UnityEngine;

public class HEROItemSellCommand : CertificationRequiredCommand 
{
	private int m_nItemUID;
	private int m_nItemCount;
	
	public HEROItemSellCommand() : base("hero_item/hero_item_sell/") { }
	
	public override Response CreateResponse()
	{
		return new HEROItemSellResponse();
	}

	/// <summary>
	/// Call this before the path is built, or both values go out as 0. For example, selling 3 of
	/// item 501 gives a path ending in "/501/3".
	/// </summary>
	public void InitItemSellCommand(int nItemUID, int nItemCount)
	{
		m_nItemCount = nItemCount;
		m_nItemUID = nItemUID;
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_item/hero_item_sell/" + strSessionID + "/" + nTempUserUID + "/" + m_nItemUID + "/" + m_nItemCount;
		DGDEFINE.LOG(ret);
		return ret;
	}
}
