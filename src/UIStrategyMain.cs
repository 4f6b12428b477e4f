/*
 * A full-screen 1920x1080 popup with a green background, a back button to the lobby and a
 * card-draw button. A draw disables the button and sends a HeroCardRandomGetCommand. Its Completed
 * handler re-enables the button and, on success, adds a thumbnail for the drawn card.
 * InitStrategyMain adds a thumbnail for each card the player already holds.
 */
using UnityEngine;

public class UIStrategyMain : GLUIPopup {
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
    GLUIButton          m_btnBuyCard;
    GLUIButton          m_btnBack;
    protected override void OnAwake()
    {
        base.OnAwake();
      

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;
        GLUISprite BG = GLUISprite.Create();
        BG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_green");
        BG.SetScale(kContentWidth, kContentHeight);
        AddChild(BG); 

    

    

        if (m_btnBuyCard == null)
        {
            m_btnBuyCard = GLUIButton.Create();
            m_btnBuyCard.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnBuyCard.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnBuyCard.SetPosition(50,800);
            m_btnBuyCard.Clicked += new System.EventHandler(OnBuyCardButton_Clicked);
            m_btnBuyCard.text = "카드뽑기";
            m_btnBuyCard.fontSize = 40;
            AddChild(m_btnBuyCard);
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            // Anchor (1,1) at (kContentWidth, kContentHeight) puts the button's anchored corner on
            // the popup's matching corner.
            m_btnBack.SetAnchor(1f, 1f);
            m_btnBack.SetPosition(kContentWidth, kContentHeight);
            m_btnBack.Clicked += new System.EventHandler(OnBackButtonClicked);
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }
    }

    /// <summary>
    /// The button is disabled before sending, so further clicks cannot send another request until
    /// Completed fires and re-enables it.
    /// </summary>
    private void OnBuyCardButton_Clicked(object sender, System.EventArgs e)
    {
        m_btnBuyCard.text = "카드 뽑는 중...";
        m_btnBuyCard.touchEnabled = false;
        HeroCardRandomGetCommand kCommand = new HeroCardRandomGetCommand();
        kCommand.Completed += new System.EventHandler(OnHeroCardRandomGetCommandCompleted);
        kCommand.Send();
    }
    private void OnHeroCardRandomGetCommandCompleted(object sender, System.EventArgs e)
    {
        m_btnBuyCard.text = "카드 뽑기";
        m_btnBuyCard.touchEnabled = true;
        // The sender is the command itself. Its response is read as a HeroCardRandomGetResponse,
        // and a thumbnail is added only when strSuccess is the string "true" and card data is
        // present.
        HeroCardRandomGetCommand kCommand = (HeroCardRandomGetCommand)sender;
        Response response = kCommand.response;

        HeroCardRandomGetResponse HeroCardRandomGetresponse = response as HeroCardRandomGetResponse;
        if (HeroCardRandomGetresponse.strSuccess == "true")
        {
            
            if (HeroCardRandomGetresponse.tCardData != null)
            {
                UIlayerHeroThumbnail layerHeroThumbnail = UIlayerHeroThumbnail.Create();
                layerHeroThumbnail.initLayer_HeroThumbnail(HeroCardRandomGetresponse.tCardData, false,0, 98);
                // The position is fixed, so each successful draw places its thumbnail at the same
                // spot over any earlier one.
                layerHeroThumbnail.SetPosition(170, 300);
                AddChild(layerHeroThumbnail);

            }
           
        }

    }
    /// <summary>
    /// Adds one thumbnail per card in listCardData, in that list's order, at x = 170 * i and y 500;
    /// for example, three cards land at x 0, 170 and 340. Calling it again adds another full set.
    /// </summary>
    public void InitStrategyMain()
    {
        for(int i=0;i< MainApp.instance.GamePlayer.listCardData.Count;i++)
        {
            UIlayerHeroThumbnail layerHeroThumbnail = UIlayerHeroThumbnail.Create();
            layerHeroThumbnail.initLayer_HeroThumbnail(MainApp.instance.GamePlayer.listCardData.Values[i], false, 0, 98);
            layerHeroThumbnail.SetPosition(170*i, 500);
            AddChild(layerHeroThumbnail);
        }
    }

    public void Update()
    {
    }

    /// <summary>
    /// Only opens the lobby; this popup is not closed here.
    /// </summary>
    void OnBackButtonClicked(object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenLobby();
    }

    void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Slides the popup left by one screen width over 0.2 seconds, then OnCloseAniFinished closes
    /// it with Close(10).
    /// </summary>
    void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        action.Finished += new System.EventHandler(OnCloseAniFinished);
        RunAction(action);
    }

    /// <summary>
    /// Makes this popup visible again when the sender is a popup; other senders change nothing.
    /// </summary>
    void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    public static UIStrategyMain Create()
    {
        return GLUtil.CreateComponent<UIStrategyMain>();

    }
}
