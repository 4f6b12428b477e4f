/*
 * Asks the server to reset one formation and copies the returned formation back into
 * GamePlayer.arrayFormation. InitData must set the formation index before the request path is
 * built. HeroFormationResetResponse then checks the returned index and rewrites that formation's
 * user UID, index and twelve slot card UIDs.
 */
using LitJson;

public class HeroFormationResetCommand : CertificationRequiredCommand
{
	public string strUserPushID = string.Empty;
	private int m_nForMationIndex;

	public HeroFormationResetCommand() : base("hero_formation/user_formation_reset")
	{}

	public override Response CreateResponse() { return new HeroFormationResetResponse(); }

	/// <summary>
	/// Without this call the path carries 0, the default int value.
	/// </summary>
	public void InitData(int nFormationIndex)
	{
		m_nForMationIndex = nFormationIndex;
	}

	protected override string MakeRequestXml()
	{
		string sessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUIDTest = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string caller = base.MakeRequestXml ( );
		// Formation 4 for session "s1" and UID 7 gives
		// "hero_formation/user_formation_reset/s1/7/4/".
		caller = "hero_formation/user_formation_reset/" + sessionID + "/" + nUIDTest + "/" + m_nForMationIndex + "/";
		DGDEFINE.LOG(caller);
		return caller;
	}
}

public class HeroFormationResetResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;

	public string strSuccess { get { return m_strSuccess; } }
	public int nErrorCode { get { return m_nErrorCode; } }

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());

		if (m_strSuccess == "true")
		{
			if (m_json ["hero_formation_data"] != null)
			{
				int nFormationIndex = int.Parse (m_json ["hero_formation_data"] ["formation_index"].ToString ());

				// The returned index is 1-based and limited to 1 to 12, so 12 writes
				// arrayFormation[11]. Any other value is logged and nothing is written.
				if(nFormationIndex < 1 || nFormationIndex > 12)
				{
					UnityEngine.Debug.Log("HEROFormationListGetResponse/Error formation slot number");
					return;
				}

				MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nUserUID = int.Parse (m_json ["hero_formation_data"] ["user_uid"].ToString ());
				MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationIndex = int.Parse (m_json ["hero_formation_data"] ["formation_index"].ToString ());

				// Copies formation_slot1 to formation_slot12 into nFormationCardUID[0] to [11].
				for ( int i = 0; i < 12; ++i )
				{
					MainApp.instance.GamePlayer.arrayFormation[nFormationIndex-1].nFormationCardUID[i] = int.Parse (m_json ["hero_formation_data"] [string.Format("formation_slot{0}",(i+1))].ToString ());
				}
			}
			else
			{
				UnityEngine.Debug.Log ("HeroCardListGetResponse/ ERROR CARD DATA NULL ");
			}			
		}
		else
			UnityEngine.Debug.Log("HeroCardListGetResponse, HandleXml Value Error");
	}	
}
