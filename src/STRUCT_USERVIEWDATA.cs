using LitJson;

/// <summary>
/// What is shown of another user: name, image and the hero on the profile card.
/// </summary>
public class STRUCT_USERVIEWDATA
{
	public int nUserUID;

	public string strGameNickName = string.Empty;

	public string strGoogleImageURL = string.Empty;

	public int nShareKakaoImage;

	public int nCardShareID;

	/// <summary>
	/// Reads the "hero_user_view_data" object; every key must be present.
	/// </summary>
	public void SetUserViewData(JsonData xJson)
	{
		JsonData xData = xJson["hero_user_view_data"];
		this.nUserUID = int.Parse(xData["user_uid"].ToString());
		this.strGameNickName = xData["game_nickname"].ToString();
		this.strGoogleImageURL = DGUTIL.MakeCommandRecvString(xData["google_imageurl"].ToString());
		this.nShareKakaoImage = int.Parse(xData["share_kakaoimage"].ToString());
		this.nCardShareID = int.Parse(xData["card_share_id"].ToString());
	}
}
