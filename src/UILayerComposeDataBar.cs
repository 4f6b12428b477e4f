/*
 * Draws a 940x290 row offering one hero card as compose material for a target card: thumbnail, six
 * equipment slots in a 3x2 grid, a compose button, its label and the silver cost.
 * InitLayer_ComposeDataBar fills the row. It enables the button only when the grade's enhance spec
 * exists, the player's gold covers the cost and the card is in no formation. Clicking first checks
 * that the combined compose count stays within 99, then sends the compose command. On success, the
 * UIHeroDetail four parents up is refilled with the target card.
 */
using UnityEngine;

public class UILayerComposeDataBar : GLUILayer {
    private GLUISprite m_sprMainBG;
    private UILayerSimpleInfo[] m_layerEquipItem;
    private UIlayerHeroThumbnail m_layerHeroThumbnail;

    private GLUIButton m_btnCompose;
    private GLUILabel m_labelCompose;
    private GLUILabel m_labelNeedSilver;

    /// <summary>
    /// The UID of the card that receives the compose; m_tCardData is the material card shown in
    /// this row.
    /// </summary>
    private int m_nTargetCardUID;
    private STRUCT_CARDDATA m_tCardData;

    public UILayerComposeDataBar()
        : base() {
    }

    protected override void OnAwake() {
        base.OnAwake();
        SetContentSize(940.0f, 290.0f);
        m_tCardData = new STRUCT_CARDDATA();

        if (null == m_sprMainBG) {

            m_sprMainBG = GLUISprite.Create();
            m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_compose");
            m_sprMainBG.SetAnchor(0.5f, 0.5f);
            m_sprMainBG.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
            m_sprMainBG.SetScale(940.0f / m_sprMainBG.contentSize.x, 290.0f / m_sprMainBG.contentSize.y);
            AddChild(m_sprMainBG);
        }


        if (null == m_layerHeroThumbnail) {

            m_layerHeroThumbnail = UIlayerHeroThumbnail.Create();
            m_layerHeroThumbnail.SetPosition(30, 40);
            AddChild(m_layerHeroThumbnail);
        }

        if (null == m_layerEquipItem) {

            m_layerEquipItem = new UILayerSimpleInfo[6];

            for (int i = 0; i < m_layerEquipItem.Length; ++i) {

                m_layerEquipItem[i] = UILayerSimpleInfo.Create();
                m_layerEquipItem[i].SetAnchor(0.0f, 1.0f);
                // Column is i % 3 and row is i / 3, with top-left anchoring. For example, slot 4
                // is column 1, row 1, at x 350 and top y 290 - 10 - 140 = 140.
                m_layerEquipItem[i].SetPosition(210 + 140 * (i % 3), contentSize.y - 10.0f - 140.0f * (i / 3));
                AddChild(m_layerEquipItem[i]);
            }
        }

        // The label positions below are offsets from this button origin, so moving the button
        // means changing only these two values.
        int nBX = 624;
        int nBY = 90;

        if (null == m_btnCompose) {

            m_btnCompose = GLUIButton.Create();
            // Index 0, 1 and 2 give the normal, pressed and disabled frames.
            m_btnCompose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_normal");
            m_btnCompose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_press");
            m_btnCompose.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_disable");
            m_btnCompose.SetPosition(nBX, nBY);
            m_btnCompose.SetScale(300.0f / m_btnCompose.contentSize.x, 110.0f / m_btnCompose.contentSize.y);
            m_btnCompose.Clicked += new System.EventHandler(this.OnComposeButton_Clicked);
            AddChild(m_btnCompose);
        }

        if (null == m_labelCompose) {

            m_labelCompose = GLUILabel.Create();
            m_labelCompose.SetAnchor(0.5f, 0.0f);
            m_labelCompose.SetPosition(nBX + 150 + 2, nBY + 70);
            m_labelCompose.fontSize = 28;
            m_labelCompose.text = "합성";
            m_labelCompose.color = DGUTIL.ToColor("FFFFFF");
            m_labelCompose.isOutline = true;
            m_labelCompose.outlineColor = DGUTIL.ToColor("000000");
            m_labelCompose.outlineOffset = 2.0f;
            AddChild(m_labelCompose);
        }

        if (null == m_labelNeedSilver) {

            m_labelNeedSilver = GLUILabel.Create();
            m_labelNeedSilver.SetAnchor(0.5f, 0.5f);
            m_labelNeedSilver.SetPosition(nBX + 176, nBY + 40);
            m_labelNeedSilver.font = DGUTIL.CommonFont("CWCL");
            m_labelNeedSilver.fontSize = 28;
            m_labelNeedSilver.text = "99999999";
            m_labelNeedSilver.isOutline = true;
            m_labelNeedSilver.outlineColor = DGUTIL.ToColor("000000");
            m_labelNeedSilver.outlineOffset = 2.0f;
            AddChild(m_labelNeedSilver);
        }
    }

    public void InitLayer_ComposeDataBar(int nTargetCardUID, STRUCT_CARDDATA tCardData) {

        m_nTargetCardUID = nTargetCardUID;
        m_tCardData = tCardData;

        m_layerHeroThumbnail.initLayer_HeroThumbnail(m_tCardData, false, 0, 98);

        // Each item ID fills the slot with the same index in order.
        for (int i = 0; i < m_tCardData.nItemID.Length; ++i) {
            m_layerEquipItem[i].initLayer_SimpleInfo(DGDEFINE.SIMPLEINFO_DATA_TYPE_ITEM, m_tCardData.nItemID[i]);
        }

        if (m_tCardData != null) {

            bool bEnableCompose = true;

            // The compose cost is looked up by the material hero's grade.
            SPEC_HEROENHANCE tSpecEnhance = Singleton<SpecManager>.Instance.GetSpec_Enhance(m_tCardData.specHero.nHeroGrade);

            if (null != tSpecEnhance) {
                m_labelNeedSilver.text = string.Format("{0}", tSpecEnhance.nComposeSilver);

                // Too little gold turns the cost red and disables the button.
                if (MainApp.instance.GamePlayer.GetUserGold() < tSpecEnhance.nComposeSilver)
                {
                    m_labelNeedSilver.color = DGUTIL.ToColor("FF0000");
                    bEnableCompose = false;
                }
                else {
                    m_labelNeedSilver.color = DGUTIL.ToColor("FFFFFF");
                }

                // A card placed in any formation cannot be material. This check only sets the
                // label; the gold result still applies to the button.
                if (MainApp.instance.GamePlayer.IsAllFormationCard(m_tCardData.nCardUID)) {

                    bEnableCompose = false;
                    m_labelCompose.text = "사용중";
                    m_labelCompose.color = DGUTIL.ToColor("FF0000");
                }
                else {
                    m_labelCompose.text = "합성";
                    m_labelCompose.color = DGUTIL.ToColor("FFFFFF");
                }
            }
            else {
                // Without a spec the button is disabled, and the cost and label texts keep
                // whatever they showed before.
                bEnableCompose = false;
            }
            if (bEnableCompose) {
                m_btnCompose.touchEnabled = true;
            }
            else {
                m_btnCompose.touchEnabled = false;
            }
        }

    }

    private void OnComposeButton_Clicked(System.Object sender, System.EventArgs e) {

        // The target's count plus the material's count plus one must not exceed 99. For example,
        // 90 + 8 + 1 = 99 proceeds, while 90 + 9 + 1 = 100 shows the notice and sends nothing. If
        // the player holds no target card, the check is skipped.
        if (MainApp.instance.GamePlayer.GetUserCardData(m_nTargetCardUID) != null 
			&& MainApp.instance.GamePlayer.GetUserCardData(m_nTargetCardUID).GetComposeCount() + m_tCardData.GetComposeCount() + 1 > 99)
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("합성 수치가 최고치(+99)에 달했습니다."));
            return;
        }

        HEROCardComposeCommand tCommand = new HEROCardComposeCommand();
        tCommand.nCardUID = m_nTargetCardUID;
        tCommand.nMaterialCardUID = m_tCardData.nCardUID;
        tCommand.Completed += new System.EventHandler(this.OnCompose_Completed);
        tCommand.Send();
    }

    private void OnCompose_Completed(System.Object sender, System.EventArgs e) {
        HEROCardComposeCommand tCommand = (HEROCardComposeCommand)sender;
        Response tResponse = tCommand.response;
        HEROCardComposeResponse tRes = tResponse as HEROCardComposeResponse;
        if (tRes.strSuccess == "true") {
            // The refresh happens only when the ancestor four levels up is a UIHeroDetail. The
            // effect plays at a fixed position, and a failed reply changes nothing.
            if (this.parent != null && this.parent.parent != null && this.parent.parent.parent != null && this.parent.parent.parent.parent != null && this.parent.parent.parent.parent is UIHeroDetail) {
                Singleton<DGFXManager>.Instance.PlayFX("ui_hero_enhance_2", new Vector2(357.0f, 707.0f), false);
				(this.parent.parent.parent.parent as UIHeroDetail).InitHeroDetail(MainApp.instance.GamePlayer.GetUserCardData(m_nTargetCardUID));
            }
        }
    }

    /// <summary>
    /// Made through GLUtil.CreateComponent; the `new` hides the base Create so this type is
    /// returned.
    /// </summary>
    public static new UILayerComposeDataBar Create() {
        return GLUtil.CreateComponent<UILayerComposeDataBar>();
    }
}
