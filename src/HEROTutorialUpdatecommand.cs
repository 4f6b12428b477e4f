/*
 * Builds the path that reports the player's tutorial step. Call InitTutorialCommand first, since
 * the step defaults to 0.
 */
using UnityEngine;

public class HEROTutorialUpdatecommand : CertificationRequiredCommand
{
	private int m_nTutorialStep;
	public int nTutorialStep { get { return m_nTutorialStep; } }

	public HEROTutorialUpdatecommand() :
		base("hero_user/tutorial_update/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROTutorialUpdateResponse();
	}	
	
	public void InitTutorialCommand( int nStep )
	{
		m_nTutorialStep = nStep;
	}
	
	protected override string MakeRequestXml()
	{	
		string strSend = base.MakeRequestXml();
		
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		
		// The UID comes from GamePlayer.GetUserUID() rather than tUserData, e.g.
		// "hero_user/tutorial_update/s1/7/4" for step 4.
		strSend = "hero_user/tutorial_update/" + 
				strSessionID + "/" + 
				MainApp.instance.GamePlayer.GetUserUID() + "/" +
				m_nTutorialStep;
		
		DGDEFINE.LOG( strSend );				

		return strSend;
	}
}
