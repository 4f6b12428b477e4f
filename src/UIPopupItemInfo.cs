/// <summary>
/// Shows one owned item with its name, description, price and count, and lets the player sell part
/// or all of the stack through three price buttons. OnAwake builds the background, board, labels,
/// item sprites and buttons. InitItemInfoPopup must then be called with an item to fill the texts
/// and to decide which buttons take touches. A button click stores a quantity in m_nPriceCount and
/// opens a confirm popup, whose handler sends the sell command. A successful reply updates the
/// player's inventory, refreshes sibling views and either reloads this popup with the remaining
/// stack or closes it.
/// </summary>
public class UIPopupItemInfo : GLUIPopup
{
    private GLUISprite m_sprBG;
    private GLUISprite m_sprBG_2;

    private GLUIButton m_btnClose;

    private GLUILabel m_labelItemName;
    private GLUILabel m_labelItemDes;
    private GLUILabel m_labelItemPriceDes1;
    private GLUILabel m_labelItemPriceDes2;

    private GLUISprite m_sprItemBG;
    private GLUISprite m_sprItem;

    /// <summary>
    /// Three price buttons, each with its index stored as userTag; both label arrays hold one label
    /// per button at the same index.
    /// </summary>
    private GLUIButton[] m_btnPriceBtn;
    private GLUILabel[] m_btnPriceLabel;
    private GLUILabel[] m_btnPriceLabel1;

    /// <summary>
    /// Item currently shown; after each successful sale it is replaced by a fresh lookup and
    /// checked for null to detect a fully sold stack.
    /// </summary>
    private STRUCT_ITEM m_tItem;
    /// <summary>
    /// Quantity picked by the last price button click; OnSellCommand sends it and OnSellCompleted
    /// deletes it locally, so it must stay unchanged between confirming and the reply.
    /// </summary>
    private int m_nPriceCount;
    
    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(1920, 1080);

        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            // Scale is target size over the frame's own size, so the sprite covers 1920x1080
            // whatever the frame's pixel size; a 960-wide frame, for example, gets an x scale of
            // 2. The board, close button and price buttons are sized the same way.
            m_sprBG.SetScale(1920 / m_sprBG.contentSize.x, 1080 / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

        if (m_sprBG_2 == null)
        {
            m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_item_info");
            m_sprBG_2.SetScale(580 / m_sprBG_2.contentSize.x, 500 / m_sprBG_2.contentSize.y);
            // The board is positioned before the labels, close button and item background because
            // they all take their positions as offsets from it.
            m_sprBG_2.SetPosition(670, 310);
            AddChild(m_sprBG_2);
        }

        if (m_labelItemName == null)
        {
            m_labelItemName = GLUILabel.Create();
            m_labelItemName.fontSize = 46;
            m_labelItemName.SetAnchor(0.5f, 0.5f);
            m_labelItemName.SetPosition(290 + m_sprBG_2.position.x, 260 + m_sprBG_2.position.y);
            // Placeholder text; InitItemInfoPopup overwrites both the name and the description.
            m_labelItemName.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_title");
            m_labelItemName.color = DGUTIL.ToColor("864725");
            AddChild(m_labelItemName);
        }

        if (m_labelItemDes == null)
        {
            m_labelItemDes = GLUILabel.Create();
            m_labelItemDes.fontSize = 28;
            m_labelItemDes.SetAnchor(0.5f, 1);
            m_labelItemDes.SetPosition(290 + m_sprBG_2.position.x, 180 + m_sprBG_2.position.y);
            m_labelItemDes.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_title");
            m_labelItemDes.color = DGUTIL.ToColor("864725");
            AddChild(m_labelItemDes);
        }

        if (m_labelItemPriceDes1 == null)
        {
            m_labelItemPriceDes1 = GLUILabel.Create();
            m_labelItemPriceDes1.fontSize = 28;
            m_labelItemPriceDes1.SetAnchor(0.5f, 1);
            m_labelItemPriceDes1.SetPosition(290 + m_sprBG_2.position.x, 60 + m_sprBG_2.position.y);
            m_labelItemPriceDes1.color = DGUTIL.ToColor("864725");
            AddChild(m_labelItemPriceDes1);
        }

        if (m_labelItemPriceDes2 == null)
        {
            m_labelItemPriceDes2 = GLUILabel.Create();
            m_labelItemPriceDes2.fontSize = 28;
            m_labelItemPriceDes2.SetAnchor(0.5f, 1);
            // Placed 30 units above the first price line (offset 90 against 60).
            m_labelItemPriceDes2.SetPosition(290 + m_sprBG_2.position.x, 90 + m_sprBG_2.position.y);
            m_labelItemPriceDes2.color = DGUTIL.ToColor("864725");
            AddChild(m_labelItemPriceDes2);
        }

        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);
            m_btnClose.SetPosition(560 + m_sprBG_2.position.x, 480 + m_sprBG_2.position.y);
            m_btnClose.Clicked += OnCloseButtonClick;
            m_btnClose.SetSound("btn_common_2");
            AddChild(m_btnClose);
        }

        if (m_sprItemBG == null)
        {
            m_sprItemBG = GLUISprite.Create();
            m_sprItemBG.SetPosition(230 + m_sprBG_2.position.x, 310 + m_sprBG_2.position.y);
            AddChild(m_sprItemBG);
        }
       
        if (m_sprItem == null)
        {
            m_sprItem = GLUISprite.Create();
            m_sprItem.SetAnchor(0.5f, 0.5f);
            AddChild(m_sprItem);
        }

        // The arrays are allocated fresh here, so every slot starts null and the loop builds all
        // three buttons and both labels for each.
        m_btnPriceBtn = new GLUIButton[3];
        m_btnPriceLabel = new GLUILabel[3];
        m_btnPriceLabel1 = new GLUILabel[3];

        for (int i = 0; i < m_btnPriceBtn.Length; i++)
        {
            if (m_btnPriceBtn[i] == null)
            {
                m_btnPriceBtn[i] = GLUIButton.Create();
          
                m_btnPriceBtn[i].SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
                m_btnPriceBtn[i].SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
                m_btnPriceBtn[i].SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");

                m_btnPriceBtn[i].Clicked += OnItemSellClicked;
                // Buttons sit in a row at x = 505, 815 and 1125, y = 150; steps of 310 with a 290
                // width leave 20 units between them.
                m_btnPriceBtn[i].SetPosition(505 + (i * 310), 150);
                m_btnPriceBtn[i].SetScale(290 / m_btnPriceBtn[i].contentSize.x, 140 / m_btnPriceBtn[i].contentSize.y);

                // OnItemSellClicked reads this back to tell which button was pressed.
                m_btnPriceBtn[i].userTag = i;

                AddChild(m_btnPriceBtn[i]);
            }

            if (m_btnPriceLabel[i] == null)
            {
                m_btnPriceLabel[i] = GLUILabel.Create();
                m_btnPriceLabel[i].fontSize = 60;
                m_btnPriceLabel[i].SetAnchor(0.5f, 0.5f);
                // 145 is half of the 290 scaled button width and 68 is near half of its 140
                // height.
                m_btnPriceLabel[i].SetPosition(m_btnPriceBtn[i].position.x + 145, m_btnPriceBtn[i].position.y + 68);
                m_btnPriceLabel[i].color = DGUTIL.ToColor("298b99");
                
                m_btnPriceLabel[i].isOutline = true;
                m_btnPriceLabel[i].outlineOffset = 2f;
                m_btnPriceLabel[i].outlineColor = DGUTIL.ToColor("00698c");
                m_btnPriceLabel[i].text = Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_label_" + (i + 1));

                AddChild(m_btnPriceLabel[i]);
            }

            if (m_btnPriceLabel1[i] == null)
            {
                m_btnPriceLabel1[i] = GLUILabel.Create();
                m_btnPriceLabel1[i].fontSize = 60;
                m_btnPriceLabel1[i].SetAnchor(0.5f, 0.5f);
                // Same text as the outlined label at this index, placed 2 units higher and added
                // after it, so it draws over that label at nearly the same spot.
                m_btnPriceLabel1[i].SetPosition(m_btnPriceBtn[i].position.x + 145, m_btnPriceBtn[i].position.y + 70);
                m_btnPriceLabel1[i].color = DGUTIL.ToColor("d2fffd");
                m_btnPriceLabel1[i].text = Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_label_" + (i + 1));

                AddChild(m_btnPriceLabel1[i]);
            }
        }
    }

    public void InitItemInfoPopup(STRUCT_ITEM tItem)
    {
        m_tItem = tItem;
        // Clears any quantity left from an earlier sale.
        m_nPriceCount = 0;

        m_labelItemName.text = Singleton<SpecManager>.Instance.GetText_Value(tItem.specItem.strTitleTextID);
        m_labelItemDes.text = Singleton<SpecManager>.Instance.GetText_Value(tItem.specItem.strDescTextID);

        m_labelItemPriceDes1.text = string.Format("{0} {1}", Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_des_1"), tItem.specItem.nItemPrice);
        m_labelItemPriceDes2.text = string.Format("{0} {1}", Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_des_2"), tItem.nItemCount); 

        // The grade picks the frame, e.g. nGrade 3 gives "sprite_thumb_grade_3"; the 120x120 scale
        // comes after the frame so contentSize reflects the new frame.
        m_sprItemBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_thumb_grade_{0}", tItem.specItem.nGrade));
        m_sprItemBG.SetScale(120 / m_sprItemBG.contentSize.x, 120 / m_sprItemBG.contentSize.y);

        m_sprItem.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCItem"), tItem.specItem.strImageName);
        // Adds 60, half of the 120 thumbnail size, to the thumbnail's position; with its centre
        // anchor the item is placed there.
        m_sprItem.SetPosition(230 + m_sprBG_2.position.x + 60, 310 + m_sprBG_2.position.y + 60);

        // Every button starts disabled and the third label's text is reset, so a re-init after a
        // sale keeps nothing from the previous count.
        m_btnPriceBtn[0].touchEnabled = false;
        m_btnPriceBtn[1].touchEnabled = false;
        m_btnPriceBtn[2].touchEnabled = false;

        m_btnPriceLabel[2].text = Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_label_" + 3);
        m_btnPriceLabel1[2].text = Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_label_" + 3);


        // Cases: a count of 150 enables all three buttons and keeps text 3; 100 or 50 enables all
        // three with text 4; exactly 10 enables the first two; any count below 10, including 0,
        // enables only the first.
        if (tItem.nItemCount > 100)
        {
            m_btnPriceBtn[0].touchEnabled = true;
            m_btnPriceBtn[1].touchEnabled = true;
            m_btnPriceBtn[2].touchEnabled = true;
        }
        else if (tItem.nItemCount > 10)
        {
            m_btnPriceLabel1[2].text = Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_label_" + 4);
            m_btnPriceLabel[2].text = Singleton<SpecManager>.Instance.GetText_Value("ui_item_price_label_" + 4);

            m_btnPriceBtn[0].touchEnabled = true;
            m_btnPriceBtn[1].touchEnabled = true;
            m_btnPriceBtn[2].touchEnabled = true;
        }
        else if (tItem.nItemCount == 10)
        {
            m_btnPriceBtn[0].touchEnabled = true;
            m_btnPriceBtn[1].touchEnabled = true;
        }
        else
        {
            m_btnPriceBtn[0].touchEnabled = true;
        }

        // Re-applies the 290x140 size from each button's current contentSize after the touch
        // changes.
        m_btnPriceBtn[0].SetScale(290 / m_btnPriceBtn[0].contentSize.x, 140 / m_btnPriceBtn[0].contentSize.y);
        m_btnPriceBtn[1].SetScale(290 / m_btnPriceBtn[1].contentSize.x, 140 / m_btnPriceBtn[1].contentSize.y);
        m_btnPriceBtn[2].SetScale(290 / m_btnPriceBtn[2].contentSize.x, 140 / m_btnPriceBtn[2].contentSize.y);
    }

    private void OnItemSellClicked(object sender, System.EventArgs e)
    {
        // A sender that is not a GLUIButton is ignored, and no popup opens.
        if(sender is GLUIButton)
        {
            var btn = sender as GLUIButton;

            // A tag outside 0 to 2 leaves the quantity at 0.
            m_nPriceCount = 0;

            if (btn.userTag == 0)
            {
                m_nPriceCount = 1;
            }
            else if (btn.userTag == 1)
            {
                m_nPriceCount = 10;
            }
            else if (btn.userTag == 2)
            {
                // The third button sells at most 100. A count of 250 sells 100; a count of 40
                // sells all 40.
                if (m_tItem.nItemCount >= 100)
                {
                    m_nPriceCount = 100;
                }
                else
                {
                    m_nPriceCount = m_tItem.nItemCount;
                }
            }

            // OnSellCommand is passed to the confirm popup as a handler, and the sale is sent only
            // from there; the text shows the chosen quantity.
            var popup = UIQuickStorePopup.Create();

            popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_sell_item_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_close"), Singleton<SpecManager>.Instance.GetText_Value("ui_sell_item_btn"), 0, 0,
                string.Format("{0} {1}", m_nPriceCount, Singleton<SpecManager>.Instance.GetText_Value("ui_sell_item_des")), null, OnSellCommand);

            popup.Open();
        }
    
    }

    private void OnSellCommand(object sender, System.EventArgs e)
    {
        HEROItemSellCommand command = new HEROItemSellCommand();
        // The request names the item by UID and carries the chosen quantity.
        command.InitItemSellCommand(m_tItem.nItemUID, m_nPriceCount);
        // The reply is handled in OnSellCompleted, attached before Send.
        command.Completed += OnSellCompleted;
        command.Send();
    }

    private void OnSellCompleted(object sender, System.EventArgs e)
    {
        HEROItemSellCommand command = (HEROItemSellCommand)sender;
        Response response = command.response;

        HEROItemSellResponse res = response as HEROItemSellResponse;

        // Success is the string "true"; any other value leaves the inventory and this popup
        // unchanged.
        if (res.strSuccess == "true")
        {         
            // The local deletion uses the spec item ID, but the re-fetch uses the UID. m_tItem
            // becomes null once the stack is gone.
            MainApp.instance.GamePlayer.DeleteItem(m_tItem.specItem.nItemID, m_nPriceCount);
            m_tItem = MainApp.instance.GamePlayer.Get_Struct_Item(m_tItem.nItemUID);

            // Walks the parent layer's children by name, rebuilding the item list and the main
            // view's goods bar so they show the new counts.
            GLUIColorLayer hero = parent as GLUIColorLayer;

            for (int i = 0; i < hero.childrenCount; i++)
            {
                if(hero.ChildAt(i).name == "hero_item")
                {
                    (hero.ChildAt(i) as UIHeroItem).InitHeroItem();                   
                }
                else if(hero.ChildAt(i).name == "hero_main")
                {
                    (hero.ChildAt(i) as UIHeroMain).InitHeroMain_GoodsBar();
                }
            }

            // Nothing of this item is left, so the notice differs and the popup closes instead of
            // reloading.
            if(m_tItem == null)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_item_all_sell_message"));
                Close(10);
            }
            else
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_item_sell_ok"));
                // Re-init recomputes the enabled buttons from the new count, e.g. selling 10 of 15
                // leaves 5 and only the first button.
                InitItemInfoPopup(m_tItem);
            }
        }
    }

    private void OnCloseButtonClick(object sender, System.EventArgs e)
    {
        // Same Close(10) call as after the last unit is sold.
        Close(10);
    }

    public static UIPopupItemInfo Create()
    {
        // InitItemInfoPopup needs the children made in OnAwake, so call it only after that has run
        // on the created instance.
        return GLUtil.CreateComponent<UIPopupItemInfo>();
    }
}
