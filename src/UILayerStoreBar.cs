/*
 * A 400×380 shop tile that shows one SPEC_SHOP entry: image, name, description, price with its
 * currency icon, and a buy button that opens UIShopPopup for the entry. OnAwake builds the
 * children once, and InitStoreItem fills them. InitStoreItem chooses between the first-purchase
 * description with its badge layer and the regular description. It also enables the buy button
 * only when the player's balance in the matching currency covers the price.
 */
using UnityEngine;

public class UILayerStoreBar : GLUILayer
{
	int m_nProductID = 0;

	GLUILabel m_labelItemName;
	GLUILabel m_labelItemCount;
	GLUILabel m_labelItemDes;
	GLUISprite m_sprProduct;
    GLUISprite m_sprProductBuyGoods;

    GLUIButton m_btnBuyButton;
    GLUIButton m_btnMainBG;
    GLUISprite m_sprPriceBG;

    GLUILabel m_labelPrice;
    /// <summary>
    /// Entry last passed to InitStoreItem with a non-null value. The buy handler hands it to the
    /// popup.
    /// </summary>
    public SPEC_SHOP specShop;

	/// <summary>
	/// Created the first time an unbought first-purchase entry is shown, then only toggled visible.
	/// </summary>
	public UILayerShopFirstBuy m_layerFirstBuy;

    protected override void OnAwake ()
	{
		base.OnAwake ();

		SetContentSize (400f, 380f);
        
        // Background built as a button with only the normal-state frame and no Clicked handler.
        m_btnMainBG = GLUIButton.Create();
        m_btnMainBG.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "board_shop_normal");
        AddChild(m_btnMainBG);


        if ( m_labelItemName == null )
		{
			m_labelItemName = GLUILabel.Create ();
			m_labelItemName.text = string.Format ("ItemName" );
			m_labelItemName.fontSize =40;
			m_labelItemName.SetPosition (contentSize.x / 2, 348);
			m_labelItemName.SetAnchor (0.5f, 0.5f);
            m_labelItemName.color = DGUTIL.ToColor("fff3d8");
			AddChild (m_labelItemName);
		}

		if( m_sprProduct == null )
		{
			m_sprProduct = GLUISprite.Create ();
			m_sprProduct.SetPosition ( 200f , 230f);
			m_sprProduct.SetAnchor( 0.5f, 0.5f );
			AddChild (m_sprProduct);
		}
		
        if (m_labelItemDes == null)
		{
			m_labelItemDes = GLUILabel.Create ();
			m_labelItemDes.text = string.Format ("ItemDES" );
			m_labelItemDes.fontSize =28;
            m_labelItemDes.SetPosition(contentSize.x / 2, 142);
            m_labelItemDes.SetAnchor(0.5f, 0f );
            m_labelItemDes.color = DGUTIL.ToColor("ffffff");
            m_labelItemDes.isOutline = true;
            m_labelItemDes.outlineOffset = 1f;
            m_labelItemDes.outlineColor = DGUTIL.ToColor("000000");
			AddChild (m_labelItemDes);
		}

		if( m_labelItemCount == null )
		{
			m_labelItemCount = GLUILabel.Create ();
			m_labelItemCount.fontSize = 50;
            m_labelItemCount.color = DGUTIL.ToColor("ffffff");
            m_labelItemCount.isOutline = true;
            m_labelItemCount.outlineColor = DGUTIL.ToColor("2b241d");
            m_labelItemCount.SetPosition ( contentSize.x / 2f, 196f );
			m_labelItemCount.SetAnchor (0.5f, 0.5f);
			AddChild (m_labelItemCount);

		}

        if (m_btnBuyButton == null)
        {
            m_btnBuyButton = GLUIButton.Create();
            m_btnBuyButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnBuyButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnBuyButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            // The buy button spans 300×110 from (50, 20). The price backing, price label and
            // currency icon are placed inside that area.
            m_btnBuyButton.SetPosition(50, 20);
            m_btnBuyButton.SetScale(300f / m_btnBuyButton.contentSize.x, 110f / m_btnBuyButton.contentSize.y);
            m_btnBuyButton.Clicked += new System.EventHandler(onBuyButtonClicked);
            AddChild(m_btnBuyButton);
        }

        if (m_sprPriceBG == null)
        {
            m_sprPriceBG = GLUISprite.Create();
            m_sprPriceBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
            m_sprPriceBG.SetPosition(80 , 45 );
            m_sprPriceBG.SetScale(240f / m_sprPriceBG.contentSize.x, 60f / m_sprPriceBG.contentSize.y);
            
            AddChild(m_sprPriceBG);
        }

        if (m_labelPrice == null)
        {
            m_labelPrice = GLUILabel.Create();
            m_labelPrice.SetPosition(200, 72);
            m_labelPrice.SetAnchor(0.5f, 0.5f);
            m_labelPrice.fontSize = 40;
            m_labelPrice.color = DGUTIL.ToColor("ffffff");
            m_labelPrice.isOutline = true;
            m_labelPrice.outlineOffset = 1f;
            m_labelPrice.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelPrice);
        }

        if (m_sprProductBuyGoods == null)
        {
            m_sprProductBuyGoods = GLUISprite.Create();
            // The currency icon gets its frame and 64×64 scale in InitStoreItem, since the icon
            // depends on the price type.
            m_sprProductBuyGoods.SetPosition(70f, 43);
            AddChild(m_sprProductBuyGoods);
        }
    }
	/// <summary>
	/// A null entry leaves the tile and specShop unchanged.
	/// </summary>
	public void InitStoreItem( SPEC_SHOP specStoreItem )
	{

        if (specStoreItem != null)
        {
            specShop = specStoreItem;
			if( m_layerFirstBuy != null )
			{
				m_layerFirstBuy.visible = false;
			}

			// The sprite collection name is "SC" followed by the entry's image folder name.
			m_sprProduct.SetSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData (string.Format ("SC{0}", specStoreItem.strShopImageFolder)), specStoreItem.strShopImage);
			m_sprProduct.SetScale ( 200f / m_sprProduct.contentSize.x, 200f / m_sprProduct.contentSize.y );
            m_sprProductBuyGoods.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(specStoreItem.nShopPriceType));
            m_sprProductBuyGoods.SetScale ( 64f / m_sprProductBuyGoods.contentSize.x, 64f / m_sprProductBuyGoods.contentSize.y );
            m_labelItemName.text = Singleton<SpecManager>.Instance.GetText_Value(specStoreItem.strShopTitleText);
			m_labelPrice.text = specStoreItem.nShopPriceValue.ToString();

            // A positive nShopFirstFlag names a bit of the player's first-purchase mask, read from
            // its binary string at that position counting from the right, zero-based. With mask 10
            // ("1010"), flag 1 reads index 4−1−1 = 2, giving '1' (already bought); flag 2 reads
            // index 1, giving '0'. If 2^flag exceeds the mask, that bit is 0, so nFlag is set to 0
            // without indexing.
            if ( specStoreItem.nShopFirstFlag > 0 )
            {
				string strHex = System.Convert.ToString( MainApp.instance.GamePlayer.GetUserShopFirstItem(), 2);
				int nFlag = 1;
                if (System.Math.Pow(2, specStoreItem.nShopFirstFlag) <= MainApp.instance.GamePlayer.GetUserShopFirstItem())
                {
                    if (strHex.Length > 0)
                    {
                        nFlag = int.Parse(strHex.Substring(strHex.Length - specStoreItem.nShopFirstFlag - 1, 1));
                    }
                }
                else
                {
                    nFlag = 0;
                }

                // nFlag 0 shows the first-buy badge and first-purchase description. Any other
                // value hides the badge and shows the regular description.
                if (nFlag == 0)
                {
					if( m_layerFirstBuy == null )
					{
						m_layerFirstBuy = UILayerShopFirstBuy.Create();
						m_layerFirstBuy.SetPosition( 10f, 210f );
						AddChild( m_layerFirstBuy );
					}
					else
					{
						m_layerFirstBuy.visible = true;
					}

					m_labelItemDes.text = Singleton<SpecManager>.Instance.GetText_Value(specStoreItem.strShopFirstDes);
                }
                else
                {
					if( m_layerFirstBuy != null )
					{
						m_layerFirstBuy.visible = false;
					}
					m_labelItemDes.text = Singleton<SpecManager>.Instance.GetText_Value(specStoreItem.strShopdesText);
                }
            }
            else
            {
				m_labelItemDes.text = Singleton<SpecManager>.Instance.GetText_Value(specStoreItem.strShopdesText);
			}

			// Price types 54, 50 and 52 compare the price with GetUserRuby, GetUserGold and
			// GetFriendShip respectively. The button is enabled when the balance is at least the
			// price; for example, a price of 100 with 100 held enables it. Types outside 55, 54,
			// 50 and 52 disable the button.
			if( specShop.nShopPriceType == 55 )
			{
				
			}
			else if( specShop.nShopPriceType == 54 )
			{
				if( specShop.nShopPriceValue > MainApp.instance.GamePlayer.GetUserRuby())
				{
					m_btnBuyButton.touchEnabled = false;
				}
				else
				{
					m_btnBuyButton.touchEnabled = true;
				}
			}
			else if( specShop.nShopPriceType == 50 )
			{
				if( specShop.nShopPriceValue > MainApp.instance.GamePlayer.GetUserGold() )
				{
					m_btnBuyButton.touchEnabled = false;
				}
				else
				{
					m_btnBuyButton.touchEnabled = true;
				}
			}
            else if ( specShop.nShopPriceType == 52 )
            {
                if (specShop.nShopPriceValue > MainApp.instance.GamePlayer.GetFriendShip())
                {
                    m_btnBuyButton.touchEnabled = false;
                }
                else
                {
                    m_btnBuyButton.touchEnabled = true;
                }
            }
            else{
				m_btnBuyButton.touchEnabled = false;
			}
        }

        return;
	}
    /// <summary>
    /// Opens a new UIShopPopup initialised with this tile's entry.
    /// </summary>
    void onBuyButtonClicked(object sender, System.EventArgs e)
    {
        UIShopPopup shopPopup = UIShopPopup.Create();
        shopPopup.InitShopPopupdata(specShop);
        shopPopup.Open();
    }

	public static UILayerStoreBar Create ()
	{
		return GLUtil.CreateComponent<UILayerStoreBar> ();
	}
}
