/// <summary>
/// Builds the request path for one page of the hero challenge ranking. It joins the current session
/// ID, the user UID and nPageIndex with slashes and logs the result. The reply is parsed by a new
/// HEROChallengeRankingListResponse.
/// </summary>
public class HEROChallengeRankingListCommand : CertificationRequiredCommand
{
	/// <summary>
	/// Page number sent as the last path segment; it stays 0 unless the caller sets it before
	/// sending.
	/// </summary>
	public int nPageIndex = 0;

	public HEROChallengeRankingListCommand() : base("hero_challenge/ranking_list") {}

	public override Response CreateResponse()
	{
		return new HEROChallengeRankingListResponse();
	}

	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_challenge/ranking_list/" + strSessionID + "/" + nUserUID + "/" + nPageIndex;
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
