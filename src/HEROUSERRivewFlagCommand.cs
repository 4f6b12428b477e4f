/*
 * Builds the path that stores the user's review flag. InitReviewCommand sets the flag, which is
 * sent as a plain integer after the session ID and user UID.
 */
using UnityEngine;

public class HEROUSERRivewFlagCommand : CertificationRequiredCommand
{
	private int m_nReviewFlag;
	public int nReviewFlag { get { return m_nReviewFlag; } }

	public HEROUSERRivewFlagCommand() :
		base("hero_user/review_update/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUSERRivewFlagResponse();
	}	
	
	public void InitReviewCommand( int nReviewFlag )
	{
		m_nReviewFlag = nReviewFlag;
	}
	
	protected override string MakeRequestXml()
	{	
		string strSend = base.MakeRequestXml();
		
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		
		// Example: session "s1", UID 7 and flag 1 give "hero_user/review_update/s1/7/1".
		strSend = "hero_user/review_update/" + 
				strSessionID + "/" + 
				MainApp.instance.GamePlayer.GetUserUID() + "/" +
				m_nReviewFlag;
		
		DGDEFINE.LOG( strSend );				

		return strSend;
	}
}
