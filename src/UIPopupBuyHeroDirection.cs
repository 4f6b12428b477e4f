/*
 * Plays a reveal sequence for a batch of purchased heroes, one hero at a time, and can then lay
 * them all out as a grid of thumbnails. InitPopupBuyHeroDirection stores the product array and
 * calls PlayDirectionBuyHero, which hides the buttons, covers the screen with m_sprBG_5, plays an
 * effect and sets m_n64NextTick. Update waits until the game tick passes that value, rebuilds the
 * hero symbol for m_nCurrentIndex, advances the index and picks which buttons to show. The left
 * button starts the next reveal, the right one jumps to the thumbnail grid, and the centre one
 * closes the popup.
 */
using UnityEngine;
using System;

/// <summary>
/// 메뉴.
/// </summary>
public class UIPopupBuyHeroDirection : GLUIPopup
{
	public const int 			kContentWidth  	= 1920;
	public const int 			kContentHeight 	= 1080;
	
	private GLUIButton  m_btnLeft;
	private GLUIButton  m_btnRight;
	private GLUIButton	m_btnCenter;
	
	private GLUISprite	m_sprBG;
	private GLUISprite	m_sprBG_2;
	private GLUISprite	m_sprBG_3;
	private GLUISprite	m_sprBG_4;
	private GLUISprite	m_sprBG_5;
	
	private GLUILabel m_labelTitle1;
	private GLUILabel m_labelLeft;
	private GLUILabel m_labelRight;
	private GLUILabel m_labelCenter;
	
	public float m_fOffsetX;
	public float m_fOffsetY;

	public bool m_bBuy;
	
	private int 	m_nBuyGoodsType;
	private int 	m_nBuyGoodsValue;
	
	/// <summary>
	/// Index of the next product to reveal. Update bumps it after each reveal, so it is 1 after the
	/// first reveal and equals the array length once all heroes are shown.
	/// </summary>
	private int		m_nCurrentIndex;
	/// <summary>
	/// Purchased products; only nBuyGoodsValue is read, as a hero spec id.
	/// </summary>
	private STRUCT_SHOPPRODCUTDATA[] m_tShopProductData;
	
	private UILayerSymbolHero			m_layerSymbolHero;
	
	/// <summary>
	/// Tick time at which the pending reveal fires. 0 means none is pending, which is why Update
	/// checks for a non-zero value first.
	/// </summary>
	private long		m_n64NextTick;
	
	public UIPopupBuyHeroDirection():base()
	{
	}
		
	protected override void OnAwake ()
	{
		base.OnAwake ();
		SetContentSize(1920, 1080);
		SetAnchor(0.5f, 0.5f);
		
		// The centre anchor plus half the virtual screen size centres the 1920x1080 popup on
		// screen.
		position = GLScreen.virtualSize * 0.5f;
		m_fOffsetX = 640;
		m_fOffsetY = 140;
		
		m_nCurrentIndex = 0;
		m_n64NextTick = 0;
		
		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon")	, "BG_pause");
			m_sprBG.SetScale(1920 / m_sprBG.contentSize.x, 1080 / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}
		
		if(m_sprBG_2 == null)
		{
			m_sprBG_2 = GLUISprite.Create();
			m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon")	, "board_friend_list");
			m_sprBG_2.SetScale(1040 / m_sprBG_2.contentSize.x, 700 / m_sprBG_2.contentSize.y);
			m_sprBG_2.SetPosition(440, 280);
			AddChild(m_sprBG_2);
		}
		
		if(m_sprBG_3 == null)
		{
			m_sprBG_3 = GLUISprite.Create();
			m_sprBG_3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon")	, "board_friend_name_bar");
			m_sprBG_3.SetScale(1040 / m_sprBG_3.contentSize.x, 92 / m_sprBG_3.contentSize.y);
			// The title bar and inner board are placed relative to m_sprBG_2 at (440,280), which
			// puts the bar at y 910 and the inner board at (455,315).
			m_sprBG_3.SetPosition(m_sprBG_2.position.x, m_sprBG_2.position.y + 630);
			AddChild(m_sprBG_3);
		}
		
		if(m_sprBG_4 == null)
		{
			m_sprBG_4 = GLUISprite.Create();
			m_sprBG_4.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop")	, "board_store_hero");
			m_sprBG_4.SetScale(1010 / m_sprBG_4.contentSize.x, 580 / m_sprBG_4.contentSize.y);
			m_sprBG_4.SetPosition(m_sprBG_2.position.x + 15, m_sprBG_2.position.y + 35);
			AddChild(m_sprBG_4);
		}
		
		if(m_labelTitle1 == null)
		{
			m_labelTitle1 = GLUILabel.Create();
			m_labelTitle1.fontSize = 60;
			m_labelTitle1.SetAnchor(0.5f, 0.5f);
			m_labelTitle1.SetPosition(m_sprBG_2.position.x + 520, m_sprBG_2.position.y + 680);
			m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_buy_hero_result_title");
			m_labelTitle1.color = DGUTIL.ToColor("ffee93");
			AddChild(m_labelTitle1);
		}
		
		if(m_btnLeft == null)
		{
			m_btnLeft = GLUIButton.Create();
			m_btnLeft.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnLeft.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			// The buttons are 320 wide: left at x 514 and right at x 994, both at y 80. Each label
			// is placed at its button's position plus (160,70), the button's centre.
			m_btnLeft.SetPosition(m_sprBG_2.position.x + 74, m_sprBG_2.position.y - 200);
			m_btnLeft.SetScale(320 / m_btnLeft.contentSize.x, 140 / m_btnLeft.contentSize.y);
			// All three buttons start hidden; Update shows the right combination after the first
			// hero appears.
			m_btnLeft.visible = false;
			m_btnLeft.Clicked += OnNextHero;
			AddChild(m_btnLeft);
		}	
		
		if(m_btnRight == null)
		{
			m_btnRight = GLUIButton.Create();
			m_btnRight.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnRight.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnRight.SetPosition(m_sprBG_2.position.x + 554, m_sprBG_2.position.y - 200);
			m_btnRight.SetScale(320 / m_btnRight.contentSize.x, 140 / m_btnRight.contentSize.y);
			m_btnRight.Clicked += OnSkipButtonClicked;
			m_btnRight.visible = false;
			AddChild(m_btnRight);
		}	
		if(m_btnCenter == null)
		{
			m_btnCenter = GLUIButton.Create();
			m_btnCenter.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnCenter.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnCenter.SetPosition(800, m_sprBG_2.position.y - 200);
			m_btnCenter.SetScale(320 / m_btnRight.contentSize.x, 140 / m_btnRight.contentSize.y);
			m_btnCenter.Clicked += OnBackButton_Clicked;
			m_btnCenter.SetSound("btn_common_2");
			m_btnCenter.visible = false;
			AddChild(m_btnCenter);
		}
		
		if(m_labelLeft == null)
		{
			m_labelLeft = GLUILabel.Create();
			m_labelLeft.fontSize = 60;
			m_labelLeft.SetAnchor(0.5f, 0.5f);
			m_labelLeft.SetPosition(m_btnLeft.position.x + 160, m_btnLeft.position.y + 70);
			m_labelLeft.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_buy_hero_result_button_1");
			m_labelLeft.outlineOffset = 2;
			m_labelLeft.color = DGUTIL.ToColor("ffffff");
			m_labelLeft.isOutline = true;
			m_labelLeft.outlineColor = DGUTIL.ToColor("b15216");
			AddChild(m_labelLeft);
		}
		
		if(m_labelRight == null)
		{
			m_labelRight = GLUILabel.Create();
			m_labelRight.fontSize = 60;
			m_labelRight.SetAnchor(0.5f, 0.5f);
			m_labelRight.SetPosition(m_btnRight.position.x + 160, m_btnRight.position.y + 70);
			m_labelRight.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_buy_hero_result_button_2");
			m_labelRight.color = DGUTIL.ToColor("ffffff");
			m_labelRight.isOutline = true;
			m_labelRight.outlineColor = DGUTIL.ToColor("37638d");
			m_labelRight.outlineOffset = 2;
			AddChild(m_labelRight);
		}
		if(m_labelCenter == null)
		{
			m_labelCenter = GLUILabel.Create();
			m_labelCenter.fontSize = 60;
			m_labelCenter.SetAnchor(0.5f, 0.5f);
			m_labelCenter.SetPosition(m_btnCenter.position.x + 160, m_btnCenter.position.y + 70);
			m_labelCenter.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_buy_hero_result_button_3");
			m_labelCenter.color = DGUTIL.ToColor("ffffff");
			m_labelCenter.isOutline = true;
			m_labelCenter.outlineColor = DGUTIL.ToColor("37638d");
			m_labelCenter.outlineOffset = 2;
			AddChild(m_labelCenter);
		}
		
		if(m_layerSymbolHero == null)
		{
			// Created hidden at (750,340); Update replaces it with a fresh instance for each hero.
			m_layerSymbolHero = UILayerSymbolHero.Create();
			m_layerSymbolHero.SetPosition(750, 340);
			m_layerSymbolHero.visible = false;
			AddChild(m_layerSymbolHero);
		}
		
		
		// Added after every other child, this second dimmed backdrop covers the popup while a
		// reveal effect plays, and Update hides it again when the hero appears.
		if(m_sprBG_5 == null)
		{
			m_sprBG_5 = GLUISprite.Create();
			m_sprBG_5.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon")	, "BG_pause");
			m_sprBG_5.SetScale(1920 / m_sprBG.contentSize.x, 1080 / m_sprBG.contentSize.y);
			AddChild(m_sprBG_5);
		}
		
	}
	
	public 	void 	Update()
	{
		// Fires once per reveal, because resetting m_n64NextTick to 0 stops it repeating on later
		// frames.
		if (m_n64NextTick != 0 && m_n64NextTick < MainApp.instance.GamePlayer.GetTickTime())
		{
			m_n64NextTick = 0;
			
			STRUCT_CARDDATA _xCardData = new STRUCT_CARDDATA();
	
			_xCardData.SetHero(Singleton<SpecManager>.Instance.GetSpec_Hero(m_tShopProductData[m_nCurrentIndex].nBuyGoodsValue));

			if (m_layerSymbolHero == null)
			{
				m_layerSymbolHero = UILayerSymbolHero.Create();
				m_layerSymbolHero.SetPosition(750, 340);
				m_layerSymbolHero.initData(_xCardData);
				m_layerSymbolHero.visible = true;
				AddChild(m_layerSymbolHero);
			}
			else
			{
				// The old symbol layer is removed and a new one built for every hero, rather than
				// re-initialised.
				RemoveChild(m_layerSymbolHero, true);
				m_layerSymbolHero = UILayerSymbolHero.Create();
				m_layerSymbolHero.SetPosition(750, 340);
				m_layerSymbolHero.initData(_xCardData);
				m_layerSymbolHero.visible = true;
				AddChild(m_layerSymbolHero);
			}
			

			m_sprBG_5.visible = false;
			m_nCurrentIndex += 1;
			m_btnLeft.touchEnabled = true;
			
			// Buttons are chosen after the index bump. With 3 products, the reveals leave the
			// index at 1 and 2, where more heroes remain (left shows the next, right skips), and
			// then at 3, the end.
			if(m_tShopProductData.Length <= m_nCurrentIndex)
			{
				// At the end of a batch of more than one hero, only the right button remains,
				// moved to the centre slot and relabelled, so it leads to the thumbnail grid. A
				// single hero shows just the centre button, which closes the popup.
				if(m_nCurrentIndex > 1)
				{
					m_btnRight.visible = true;
					m_btnRight.SetPosition( m_btnCenter.position.x, m_btnCenter.position.y);
					m_labelRight.visible = true;
					m_labelRight.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_buy_hero_result_end");
					m_labelRight.SetPosition(m_labelCenter.position.x, m_labelCenter.position.y);
					m_btnLeft.visible = false;
					m_btnCenter.visible = false;
					m_labelLeft.visible = false;
					m_labelCenter.visible = false;
				}
				else
				{
					m_btnLeft.visible = false;
					m_btnRight.visible = false;
					m_btnCenter.visible = true;
					m_labelLeft.visible = false;
					m_labelRight.visible = false;
					m_labelCenter.visible = true;
				}
			}
			else
			{
				m_btnLeft.visible = true;
				m_btnRight.visible = true;
				m_btnCenter.visible = false;
				m_labelLeft.visible = true;
				m_labelRight.visible = true;
				m_labelCenter.visible = false;
			}
				
		}
	}
	
	void PlayDirectionBuyHero()
	{
		m_layerSymbolHero.visible = false;
		m_sprBG_5.visible = true;
		
		// Schedules the reveal 10,000,000 GetTickTime units ahead; Update does the rest.
		m_n64NextTick = MainApp.instance.GamePlayer.GetTickTime() + 10000000;
		Singleton<DGFXManager>.Instance.PlayFX("ui_hero_get_1", new Vector2(960, 630), false);
		// The left button stays untouchable until Update turns it back on when the hero appears.
		m_btnLeft.touchEnabled = false;
		m_btnLeft.visible = false;
		m_btnRight.visible = false;
		m_btnCenter.visible = false;
		m_labelLeft.visible = false;
		m_labelRight.visible = false;
		m_labelCenter.visible = false;
	}
	
	public void InitPopupBuyHeroDirection(STRUCT_SHOPPRODCUTDATA[] tShopProductData)
	{
		// A null array schedules nothing and leaves every button hidden, as OnAwake left them.
		if(tShopProductData == null)
		{
			return ;
		}
			
		m_tShopProductData = tShopProductData;
		PlayDirectionBuyHero();
	}
	
	void OnSkipButtonClicked(object sender, EventArgs e)
	{
		m_layerSymbolHero.visible = false;
		
		// Lays every product out as a thumbnail, five per row, 180 apart across and 240 down per
		// row from (520,850). Product 7 lands at column 2, row 1, which is (880,610). The i==0
		// branch gives the same spot as the formula.
		for(int i = 0; i < m_tShopProductData.Length; ++i)
		{
			STRUCT_CARDDATA _xCardData = new STRUCT_CARDDATA();
			_xCardData.SetHero(Singleton<SpecManager>.Instance.GetSpec_Hero(m_tShopProductData[i].nBuyGoodsValue));
			
			UIlayerHeroThumbnail	xUILayer_Sample = UIlayerHeroThumbnail.Create();
			xUILayer_Sample.initLayer_HeroThumbnail(_xCardData, false, 0, 98);
			xUILayer_Sample.SetAnchor(0, 1);
			if(i == 0)
			{
				xUILayer_Sample.SetPosition(80 + m_sprBG_2.position.x , 570 + m_sprBG_2.position.y);
			}
			else
			{
				xUILayer_Sample.SetPosition(80 + m_sprBG_2.position.x + (180 * (i%5)) , 570 + m_sprBG_2.position.y - (i/5) * 240);
			}
			AddChild(xUILayer_Sample);
		}
		
		// Marks all heroes as shown, so OnNextHero, if reached, takes the end path.
		m_nCurrentIndex = m_tShopProductData.Length;
		
		m_btnLeft.visible = false;
		m_btnRight.visible = false;
		m_btnCenter.visible = true;
		m_labelLeft.visible = false;
		m_labelRight.visible = false;
		m_labelCenter.visible = true;
	}
	
	void OnNextHero(object sender, EventArgs e)
	{
		// Past the last hero, a batch of one closes and a larger batch goes to the thumbnail grid;
		// otherwise the next reveal starts.
		if(m_tShopProductData.Length <= m_nCurrentIndex)
		{
			if(m_nCurrentIndex == 1)
			{
				Close(10);
			}
			else
			{
				OnSkipButtonClicked(null, null);
			}
		}
		else
		{
			PlayDirectionBuyHero();
		}
	}
	
	void OnBackButton_Clicked(object sender, EventArgs e)
	{
		Close(2);
	}
	
	void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}
	
	void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		// Slides the popup one screen width to the left over 0.2 s, then OnCloseAniFinished closes
		// it with Close(10).
		GLMoveBy xMove = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		xMove.Finished += OnCloseAniFinished;
		RunAction(xMove);
	}
	
	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		// Shows this popup again when the sender is a popup.
		if(sender is GLUIPopup)
		{
			visible = true;
		}
	}
	
	static public UIPopupBuyHeroDirection Create()
	{
		return GLUtil.CreateComponent<UIPopupBuyHeroDirection>();		
	}
}
