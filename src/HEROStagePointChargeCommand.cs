/*
 * Builds the request path that asks the server to recharge points for one stage.
 * InitStagePointChargeCommand must be called first, or stage 0 is sent, and
 * HEROStagePointChargeResponse parses the reply.
 */
using UnityEngine;

public class HEROStagePointChargeCommand : CertificationRequiredCommand
{
	private int m_nStageID = 0;

	public HEROStagePointChargeCommand() : base( "hero_stage/stage_point_charge/" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROStagePointChargeResponse();
	}
	
	public void InitStagePointChargeCommand( int nStageID )
	{
		m_nStageID = nStageID;
	}

	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		// Example: session "s1", user 7 and stage 3 give "hero_stage/stage_point_charge/s1/7/3".
		strSend = "hero_stage/stage_point_charge/" + strSessionID + "/" + nUserUID + "/" + m_nStageID;

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
