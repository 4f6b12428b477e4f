/// <summary>
/// Builds the main quest fetch request path from the session ID, the user UID and the token
/// returned by GetKakaoAccesstoken, for example hero_main_quest/hero_main_quest_get/abc/42/token.
/// Replies go to HEROMainQuestGetResponse.
/// </summary>
public class HEROMainQuestGetCommand : CertificationRequiredCommand
    {
        public HEROMainQuestGetCommand()
            : base("hero_main_quest/hero_main_quest_get")
        {

        }

        public override Response CreateResponse()
        {
            return new HEROMainQuestGetResponse();
        }
        
        protected override string MakeRequestXml()
        {
            string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
            int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

            string text = base.MakeRequestXml();

            string _KakaoAcceesToken = MainApp.instance.GamePlayer.GetKakaoAccesstoken();

            // An empty token is replaced with a fixed literal, so the final path segment is never
            // empty and the path does not end in a bare slash.
            if (_KakaoAcceesToken == string.Empty)
            {
                _KakaoAcceesToken = "YOUR_KAKAO_ACCESS_TOKEN";
            }


            text = "hero_main_quest/hero_main_quest_get/" + strSessionID + "/" + nUserUID + "/" + _KakaoAcceesToken;
            DGDEFINE.LOG(text);

            return text;
        }
    }
