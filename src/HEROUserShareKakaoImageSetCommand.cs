/*
 * Builds the path that sets the user's share-image value. nShareKakaoImage is sent as an integer
 * and defaults to 0, e.g. "hero_user/share_kakaoimage_set/s1/7/1".
 */
using UnityEngine;

public class HEROUserShareKakaoImageSetCommand : CertificationRequiredCommand
{
	public int 			nShareKakaoImage = 0;

	public HEROUserShareKakaoImageSetCommand() : base( "hero_user/share_kakaoimage_set" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserShareKakaoImageSetResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_user/share_kakaoimage_set/" + strSessionID + "/" + nUserUID + "/" + nShareKakaoImage;

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
