/*
 * Requests the stages of one scenario. SetScenario stores the ID that becomes the last path
 * segment, e.g. scenario 4 gives hero_stage/stage_get/abc/7/4; if SetScenario is never called, the
 * ID stays 0.
 */
using UnityEngine;

public class HEROStageGetCommand : CertificationRequiredCommand {
	private int m_nScenarioID;
	public HEROStageGetCommand() : base("hero_stage/stage_get/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROStageGetResponse();
	}

	public void SetScenario(int nScenarioID)
	{
		m_nScenarioID = nScenarioID;
	}

	protected override string MakeRequestXml()
	{
		string strSessionID 		= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();

		strXML 						= "hero_stage/stage_get/" + strSessionID + "/" + nUserUID + "/" + m_nScenarioID;

		DGDEFINE.LOG(strXML);
		
		return strXML;
	}
}
