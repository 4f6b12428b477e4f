/*
 * Builds the friend search request by nickname. The session ID and user UID are followed by the
 * nickname, URL-escaped as UTF-8 so that spaces, slashes and non-ASCII text stay within one path
 * segment. HEROFriendFindUserResponse parses the matches.
 */
using UnityEngine;

public class HEROFriendFindUserCommand : CertificationRequiredCommand
{
	/// <summary>
	/// Empty by default, which leaves the last path segment empty.
	/// </summary>
	public string strGoogleNickname = string.Empty;
	
	
	public HEROFriendFindUserCommand() : base("hero_friend/find_user") {}

	public override Response CreateResponse()
	{
		return new HEROFriendFindUserResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/find_user/" + strSessionID + "/" + nUserUID + "/" + WWW.EscapeURL( strGoogleNickname, System.Text.Encoding.UTF8 );
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
