/*
 * Builds the login request path from public fields that the caller sets before sending, plus the
 * device's unique identifier from SystemInfo. Each text value is AES-encrypted through DGUTIL with
 * the same key literal and passed through MakeCommandSendString. The assembled path is then
 * URL-escaped as UTF-8. It carries no session ID or user UID segment.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public class HEROAuthLoginCommand : CertificationRequiredCommand
{
    public string strGoogleID = string.Empty;
    public string strGoogleNickname = string.Empty;
    public string strGoogleImageURL = string.Empty;
    public string strPassword = string.Empty;
    public string strEmail = string.Empty;
    /// <summary>
    /// The only field sent as a plain number without encryption. It is 2 unless the caller changes
    /// it.
    /// </summary>
    public int    nQuickLogin = 2;
    public string strKakaoUUID = string.Empty;
    public HEROAuthLoginCommand()
        : base("hero_authentication/login/")
    {
    }
    public override Response CreateResponse()
    {
        return new HEROAuthLoginResponse();
    }

    protected override string MakeRequestXml()
    {
        string xml = base.MakeRequestXml();

        // Segments are joined with slashes in this fixed order: ID, nickname, image URL, device
        // identifier, email, password, quick-login value, Kakao UUID.
        xml = "hero_authentication/login/" + DGUTIL.MakeCommandSendString(DGUTIL.AESEncrypt256(strGoogleID, "11111111111111111111111111111111")) + "/" + DGUTIL.MakeCommandSendString(DGUTIL.AESEncrypt256(strGoogleNickname, "11111111111111111111111111111111")) + "/"
            + DGUTIL.MakeCommandSendString(DGUTIL.AESEncrypt256(strGoogleImageURL, "11111111111111111111111111111111")) 
            + "/" + DGUTIL.MakeCommandSendString(DGUTIL.AESEncrypt256(SystemInfo.deviceUniqueIdentifier, "11111111111111111111111111111111")) + "/" 
            + DGUTIL.MakeCommandSendString(DGUTIL.AESEncrypt256(strEmail, "11111111111111111111111111111111")) + "/" 
            + DGUTIL.MakeCommandSendString(DGUTIL.AESEncrypt256(strPassword, "11111111111111111111111111111111")) 
            +"/" + nQuickLogin + "/" + DGUTIL.MakeCommandSendString(DGUTIL.AESEncrypt256(strKakaoUUID, "11111111111111111111111111111111"));

        // Escaping applies to the whole assembled path at once, not to each segment separately.
        xml = WWW.EscapeURL(xml, Encoding.UTF8);
        return xml;
    }
}
