/*
 * Builds one 940x140 row for an equipped item: the item, the stat it adds, the upgrade material
 * with required and held counts, the silver cost and an upgrade button. OnAwake creates the child
 * widgets once with placeholder text. InitLayer_EquipItemBar must then be called to fill them from
 * the item spec and the player's current items, gold and level, and it enables the button only
 * when every requirement is met. Clicking sends an upgrade command built from the card UID, slot
 * index and item ID stored by that call. On a "true" success string the row plays an effect and
 * asks an enclosing UIHeroDetail to rebuild from the card's updated data.
 */
using System;
using UnityEngine;

public class UILayerEquipItemBar : GLUILayer
{
    private GLUISprite m_sprMainBG;

    private UILayerSimpleInfo m_layerItem;
    private UILayerSimpleInfo m_layerMaterialItem;
    private GLUILabel m_labelMaterialCount;

    private GLUILabel m_labelAddType;
    private GLUILabel m_labelAddValue;

    private GLUIButton m_btnUpgrade;
    private GLUILabel  m_labelUpgrade;
    private GLUILabel  m_labelNeedSilver;



    // main instance
    private int m_nCardUID;
    /// <summary>
    /// Slot index as given by the caller; UILayerEquipItemBoard passes array position plus one, so
    /// slots are numbered from 1.
    /// </summary>
    private int m_nSlotIndex;
    private int m_nItemID;

    protected override void OnAwake()
    {
        base.OnAwake();

        // The size is set before the background is created because the background's position and
        // scale are derived from contentSize.
        SetContentSize(940f, 140f);

        // All three stay 0 until InitLayer_EquipItemBar accepts a valid item, and the click
        // handler sends whatever values are stored here.
        m_nCardUID = 0;
        m_nSlotIndex = 0;
        m_nItemID = 0;

        // Each widget is created only if its field is still null, so running OnAwake again adds no
        // duplicate children or second click handlers.
        if (null == m_sprMainBG)
        {
            m_sprMainBG = GLUISprite.Create();
            m_sprMainBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCharacter"), "board_character_equip_panel");
            m_sprMainBG.SetAnchor(0.5f, 0.5f);
            m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
            // The scale stretches whatever frame size the sprite has to exactly 940x140; for
            // example, a 470x70 frame gets scale (2, 2).
            m_sprMainBG.SetScale(940f / m_sprMainBG.contentSize.x, 140f / m_sprMainBG.contentSize.y);
            AddChild(m_sprMainBG);
        }

        // start - item
        if (null == m_layerItem)
        {
            m_layerItem = UILayerSimpleInfo.Create();
            m_layerItem.SetPosition(10f, 5f);
            AddChild(m_layerItem);
        }

        // start - upgrade
        if (null == m_labelAddType)
        {
            m_labelAddType = GLUILabel.Create();
            m_labelAddType.SetAnchor(0.5f, 0.5f);
            m_labelAddType.SetPosition(290f, 89f);
            m_labelAddType.fontSize = 30;
            // Placeholder text; InitLayer_EquipItemBar overwrites it only for item types 1 to 6.
            m_labelAddType.text = "ADD TYPE";
            AddChild(m_labelAddType);
        }

        if (null == m_labelAddValue)
        {
            m_labelAddValue = GLUILabel.Create();
            m_labelAddValue.SetAnchor(0.5f, 0.5f);
            m_labelAddValue.SetPosition(290f, 44f);
            m_labelAddValue.fontSize = 30;
            m_labelAddValue.font = DGUTIL.CommonFont("CWCL");
            m_labelAddValue.text = "ADD VALUE";
            m_labelAddValue.isOutline = true;
            m_labelAddValue.outlineColor = DGUTIL.ToColor("000000");
            m_labelAddValue.outlineOffset = 2f;
            AddChild(m_labelAddValue);
        }

        if (null == m_layerMaterialItem)
        {
            m_layerMaterialItem = UILayerSimpleInfo.Create();
            m_layerMaterialItem.SetPosition(470f, 5f);
            AddChild(m_layerMaterialItem);
        }

        if (null == m_labelMaterialCount)
        {
            m_labelMaterialCount = GLUILabel.Create();
            // Anchor (1, 0) pins the label's bottom-right corner at x 600, so longer counts grow
            // leftward over the material icon placed at x 470.
            m_labelMaterialCount.SetAnchor(1f, 0f);
            m_labelMaterialCount.SetPosition(600f, 10f);
            m_labelMaterialCount.fontSize = 30;
            m_labelMaterialCount.font = DGUTIL.CommonFont("CWCL");
            m_labelMaterialCount.text = "99";
            m_labelMaterialCount.isOutline = true;
            m_labelMaterialCount.outlineColor = DGUTIL.ToColor("000000");
            m_labelMaterialCount.outlineOffset = 2f;
            AddChild(m_labelMaterialCount);
        }


        // The button and both labels on it are placed relative to this shared origin, so changing
        // xPos or yPos moves all three together.
        int xPos = 620;
        int yPos = 4;
        if (null == m_btnUpgrade)
        {
            m_btnUpgrade = GLUIButton.Create();
            m_btnUpgrade.SetRegularSpriteFrame(GLUIButton.kState_Normal, TK2DSCManager.Instance.GetData("SCCharacter"), "butten_character_enchant_normal");
            m_btnUpgrade.SetRegularSpriteFrame(GLUIButton.kState_HightLight, TK2DSCManager.Instance.GetData("SCCharacter"), "butten_character_enchant_press");
            m_btnUpgrade.SetRegularSpriteFrame(GLUIButton.kState_Dim, TK2DSCManager.Instance.GetData("SCCharacter"), "butten_character_enchant_disable");
            m_btnUpgrade.SetPosition(xPos, yPos);
            // The button is stretched to 300x130, which keeps the label offsets of +152 and +176
            // inside its width.
            m_btnUpgrade.SetScale(300f / m_btnUpgrade.contentSize.x, 130f / m_btnUpgrade.contentSize.y);
            m_btnUpgrade.Clicked += OnUpgradeItemButton_Clicked;
            AddChild(m_btnUpgrade);    
        }

        if (null == m_labelUpgrade)
        {
            m_labelUpgrade = GLUILabel.Create();
            m_labelUpgrade.SetAnchor(0.5f, 0f);
            m_labelUpgrade.SetPosition(xPos + 152, yPos + 80);
            m_labelUpgrade.fontSize = 28;
            // Placeholder text; InitLayer_EquipItemBar replaces it on every successful call.
            m_labelUpgrade.text = "LV.10 이상";
            m_labelUpgrade.color = DGUTIL.ToColor("FF0000");
            m_labelUpgrade.isOutline = true;
            m_labelUpgrade.outlineColor = DGUTIL.ToColor("000000");
            m_labelUpgrade.outlineOffset = 2f;
            AddChild(m_labelUpgrade);
        }

        if (null == m_labelNeedSilver)
        {
            m_labelNeedSilver = GLUILabel.Create();
            m_labelNeedSilver.SetAnchor(0.5f, 0.5f);
            m_labelNeedSilver.SetPosition(xPos + 176, yPos + 45 );
            m_labelNeedSilver.font = DGUTIL.CommonFont("CWCL");
            m_labelNeedSilver.fontSize = 28;
            m_labelNeedSilver.text = "99999999";
            m_labelNeedSilver.isOutline = true;
            m_labelNeedSilver.outlineColor = DGUTIL.ToColor("000000");
            m_labelNeedSilver.outlineOffset = 2f;
            AddChild(m_labelNeedSilver);
        }
    }


    public void InitLayer_EquipItemBar(int nCardUID, int nSlotIndex, int nItemID)
    {
        SPEC_ITEM xSpecItem = Singleton<SpecManager>.Instance.GetSpec_Item(nItemID);

        // On an unknown item or a spec whose ID is 0, the method returns before touching any field
        // or label, so earlier values and the earlier button state remain.
        if (null == xSpecItem || 0 == xSpecItem.nItemID)
        {
            return;
        }

        m_nCardUID = nCardUID;
        m_nSlotIndex = nSlotIndex;
        m_nItemID = nItemID;

        // The left icon shows the equipped item and the right icon shows the material its upgrade
        // consumes.
        m_layerItem.initLayer_SimpleInfo(DGDEFINE.SIMPLEINFO_DATA_TYPE_ITEM, m_nItemID);
        m_layerMaterialItem.initLayer_SimpleInfo(DGDEFINE.SIMPLEINFO_DATA_TYPE_ITEM, xSpecItem.nUpgradeMaterialID);

        // nType chooses both the caption key and the spec field to display; any other type leaves
        // the two stat labels as they were.
        if (1 == xSpecItem.nType)
        {
            m_labelAddType.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_att");
            m_labelAddValue.text = string.Format("{0}", xSpecItem.nStatAttack);
        }
        else if (2 == xSpecItem.nType)
        {
            m_labelAddType.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_hp");
            m_labelAddValue.text = string.Format("{0}", xSpecItem.nStatHP);
        }
        else if (3 == xSpecItem.nType)
        {
            m_labelAddType.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_damage_fight");
            m_labelAddValue.text = string.Format("{0}", xSpecItem.nStatFightTypeAttack);
        }
        else if (4 == xSpecItem.nType)
        {
            m_labelAddType.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_defence_fight");
            m_labelAddValue.text = string.Format("{0}", xSpecItem.nStatFightTypeDefense);
        }
        else if (5 == xSpecItem.nType)
        {
            m_labelAddType.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_damage_elemental");
            m_labelAddValue.text = string.Format("{0}", xSpecItem.nStatElementalAttack);
        }
        else if (6 == xSpecItem.nType)
        {
            m_labelAddType.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_defence_elemental");
            m_labelAddValue.text = string.Format("{0}", xSpecItem.nStatElementalDefense);
        }

        // The flag starts true and each of the three checks below can clear it, yet every check
        // still recolours its own label, so each unmet requirement shows in red.
        bool isUpgradeAble = true;

        // Shown as required(held); for example, needing 5 while holding 3 gives "5(3)", and the
        // check below turns it red.
        m_labelMaterialCount.text = string.Format("{0}({1})", xSpecItem.nUpgradeMaterialCount, 
            MainApp.instance.GamePlayer.GetItemCount(xSpecItem.nUpgradeMaterialID));

        if (MainApp.instance.GamePlayer.GetItemCount(xSpecItem.nUpgradeMaterialID) < xSpecItem.nUpgradeMaterialCount)
        {
            m_labelMaterialCount.color = DGUTIL.ToColor("FF0000");
            isUpgradeAble = false;
        }
        else
        {
            m_labelMaterialCount.color = DGUTIL.ToColor("FFFFFF");
        }

        m_labelNeedSilver.text = string.Format("{0}", xSpecItem.nUpgradeNeedSilver);

        // The silver cost is compared against GetUserGold.
        if (MainApp.instance.GamePlayer.GetUserGold() < xSpecItem.nUpgradeNeedSilver)
        {
            m_labelNeedSilver.color = DGUTIL.ToColor("FF0000");
            isUpgradeAble = false;
        }
        else
        {
            m_labelNeedSilver.color = DGUTIL.ToColor("FFFFFF");
        }

        // When the player's level is too low, the button text is replaced by the required level,
        // for example "LV. 10".
        if (MainApp.instance.GamePlayer.tUserData.nLevel < xSpecItem.nUpgradeNeedLevel)
        {
            m_labelUpgrade.text = string.Format("LV. {0}", xSpecItem.nUpgradeNeedLevel);
            isUpgradeAble = false;
        }
        else
        {
            m_labelUpgrade.text = "강화";
        }

        // The button stays touchable only when material, silver and level all pass; otherwise its
        // text turns red and touches are ignored.
        if (true == isUpgradeAble)
        {
            m_labelUpgrade.color = DGUTIL.ToColor("FFFFFF");
            m_btnUpgrade.touchEnabled = true;
        }
        else
        {
            m_labelUpgrade.color = DGUTIL.ToColor("FF0000");
            m_btnUpgrade.touchEnabled = false;
        }
    }

    private void OnUpgradeItemButton_Clicked(object sender, EventArgs e)
    {
        // The command is built from the IDs stored by the last successful InitLayer_EquipItemBar
        // call.
        HEROCardUpgradeEquipitemCommand Command = new HEROCardUpgradeEquipitemCommand();
        Command.nCardUID = m_nCardUID;
        Command.nEquipIndex = m_nSlotIndex;
        Command.nItemID = m_nItemID;
        // The completion handler is attached before Send so the response is always delivered to
        // this bar.
        Command.Completed += OnUpgradeEquipitem_Completed;
        Command.Send();
    }

    private void OnUpgradeEquipitem_Completed(object sender, EventArgs e)
    {
        HEROCardUpgradeEquipitemCommand Command = (HEROCardUpgradeEquipitemCommand)sender;
        Response response = Command.response;
        HEROCardUpgradeEquipitemResponse upgradeResult = response as HEROCardUpgradeEquipitemResponse;

        // Success is read from a string field and must equal exactly "true"; any other value
        // leaves the row unchanged.
        if ("true" == upgradeResult.strSuccess)
        {
            // The refresh happens only when the node four levels above this bar is a UIHeroDetail;
            // in any other nesting a successful upgrade triggers no effect and no redraw.
            if (null != parent && null != parent.parent && null != parent.parent.parent && null != parent.parent.parent.parent && parent.parent.parent.parent is UIHeroDetail)
            {
                // The effect's x is fixed at 760, and its y follows this bar's own position plus
                // 10 so it lines up with the row that was upgraded.
                Singleton<DGFXManager>.Instance.PlayFX("ui_item_enhance_1", new Vector2(760f, position.y + 10f), false);
                (parent.parent.parent.parent as UIHeroDetail).InitHeroDetail(MainApp.instance.GamePlayer.GetUserCardData(m_nCardUID));
            }
        }
    }
    

    // static method
    public static UILayerEquipItemBar Create()
    {
        // Instances come from GLUtil.CreateComponent, which is where OnAwake is expected to run
        // and build the children.
        return GLUtil.CreateComponent<UILayerEquipItemBar>();
    }
}
