/// <summary>
/// Handles the buy-point reply by recording the success text and the error code. Only when the
/// success text is exactly true does it change game state: it replaces the player's game user with
/// a user struct built from the whole reply. Otherwise it only logs.
/// </summary>
public class HEROLeagueBuyPointResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    public string strSuccess
    {
        get
        {
            return this.m_strSuccess;
        }
    }

    public int nErrorCode
    {
        get
        {
            return this.m_nErrorCode;
        }
    }

    protected override void HandleXml()
    {
        base.HandleXml();
        this.m_strSuccess = this.m_json["issuccess"].ToString();
        this.m_nErrorCode = int.Parse(this.m_json["error"].ToString());
        if (this.m_strSuccess == "true")
        {
            MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(this.m_json));
        }
        else
        {
            UnityEngine.Debug.Log("HEROStagePointChargeResponse, HandleXml Value Error");
        }
    }
}
