/*
 * Shows a full-screen popup in one of two modes, both closed by a transparent button that covers
 * the whole screen. One mode is a short text notice on a framed board; the other is a reward
 * screen that lists goods received. Each InitSimpleNotice overload shows its own widgets and hides
 * the other mode's, so one instance can switch modes. The goods overload discards the previous
 * reward icons and builds one icon per entry, folding repeated items into a single icon. It lays
 * the icons out in centred rows of five. Update grows the reward title back to full size and makes
 * the hint label pulse.
 */
using UnityEngine;

public class UISimpleNotice : GLUIPopup
{
	//변수선언
	private GLUILabel		m_labelNotice;
	private GLUILabel		m_labelNotice_des;
	private int				m_nEndTime;


	//보상 배경
	private GLUISprite		m_sprBG;
	private GLUISprite		m_sprReward;
	private GLUILabel		m_labelReward1;
	private GLUILabel		m_labelReward2;

	private GLUILayer[]		m_layerReward;
	private int				m_nLineViewCount;
	private GLUISprite		m_sprBG2;
	private GLUIButton		m_btnEvent;
	//=========================================================================================================
	// Use this for initialization
	protected override void OnAwake()
	{
		base.OnAwake ();
		name = "ui_simple_noitce";
		// Most reward icons per row; both the row wrapping and the centring use it.
		m_nLineViewCount			= 5;
		
		SetContentSize(1920.0f, 1080.0f);
		position = GLScreen.virtualSize * 0.5f;
		SetAnchor(0.5f, 0.5f);
		
		// Zero selects the animation branch in Update; a nonzero value makes Update compare it
		// against the player's clock instead.
		m_nEndTime					= 0;
		
		//위젯 초기화
		//바탕
		if (m_sprBG == null)
		{
			m_sprBG	= GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"BG_darkgray");
			m_sprBG.SetAnchor(0.5f,0.5f);
			m_sprBG.SetPosition(960.0f,540.0f);
			m_sprBG.SetScale(1920.0f / m_sprBG.contentSize.x, 1080.0f / m_sprBG.contentSize.y);
			// Partly transparent, so the screen behind stays dimly visible under the reward
			// screen.
			m_sprBG.nodeOpacity	= 0.7f;
			AddChild(m_sprBG);
			m_sprBG.visible		= false;
		}

		if (m_sprBG2 == null)
		{
			m_sprBG2	= GLUISprite.Create();
			m_sprBG2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"board_massege_simple");
			m_sprBG2.SetAnchor(0.5f,0.5f);
			m_sprBG2.SetPosition(960.0f,540.0f);
			m_sprBG2.SetScale(960.0f / m_sprBG2.contentSize.x, 128.0f / m_sprBG2.contentSize.y);
			AddChild(m_sprBG2);
			m_sprBG2.visible	= false;
		}
		
		//노티스 라벨 
		if (m_labelNotice == null)
		{
			m_labelNotice	= GLUILabel.Create();
			m_labelNotice.SetPosition(960.0f, 540.0f);
			m_labelNotice.SetAnchor(0.5f,0.5f);
			m_labelNotice.fontSize	= 40;
			AddChild(m_labelNotice);
		}
		
		//보상 배경 
		if (m_sprReward == null)
		{
			m_sprReward	= GLUISprite.Create();
			m_sprReward.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"),"board_massege_add");
			m_sprReward.SetPosition(0.0f, 290.0f);
			m_sprReward.SetScale(1920.0f / m_sprReward.contentSize.x, 770.0f / m_sprReward.contentSize.y);
			AddChild(m_sprReward);
			m_sprReward.visible		= false;
		}

		//보상 라벨
		if (m_labelReward1 == null)
		{
			m_labelReward1			= GLUILabel.Create();
			m_labelReward1.SetAnchor(0.5f, 0.5f);
			// Both title labels show the same text. The outlined one sits 6 units lower, and
			// Update keeps the plain one one font point larger, so the two stack as a layered
			// caption.
			m_labelReward1.SetPosition(960.0f, 834.0f);
			m_labelReward1.fontSize	= 110;
			m_labelReward1.color	= DGUTIL.ToColor("faab2f");
			m_labelReward1.isOutline= true;
			m_labelReward1.outlineOffset	= 6;
			m_labelReward1.outlineColor	= DGUTIL.ToColor("ab5d00");
			m_labelReward1.text		= Singleton<SpecManager>.Instance.GetText_Value("ui_get_item");
			AddChild(m_labelReward1);
			m_labelReward1.visible	= false;
		}
		
		//보상 라벨
		if (m_labelReward2 == null)
		{
			m_labelReward2			= GLUILabel.Create();
			m_labelReward2.SetAnchor(0.5f, 0.5f);
			m_labelReward2.SetPosition(960.0f, 840.0f);
			m_labelReward2.fontSize	= 110;
			m_labelReward2.color	= DGUTIL.ToColor("fff7b7");
			m_labelReward2.text		= Singleton<SpecManager>.Instance.GetText_Value("ui_get_item");
			AddChild(m_labelReward2);
			m_labelReward2.visible	= false;
		}

		//노티스 라벨 
		if (m_labelNotice_des == null)
		{
			m_labelNotice_des	= GLUILabel.Create();
			m_labelNotice_des.SetPosition(960.0f, 340.0f);
			m_labelNotice_des.SetAnchor(0.5f,0.5f);
			m_labelNotice_des.fontSize	= 30;
			m_labelNotice_des.text		= "화면을 터치하여 팝업을 종료 합니다.";
			AddChild(m_labelNotice_des);

		}



		if (m_btnEvent == null)
		{
			m_btnEvent	= GLUIButton.Create();
			m_btnEvent.SetRegularSpriteFrame(0,Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"Transparency");
			m_btnEvent.SetRegularSpriteFrame(1,Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"Transparency");
			m_btnEvent.SetAnchor(0.5f, 0.5f);
			
			
			// Reads the 1920 by 1080 contentSize set at the top of OnAwake, so the tap-to-close
			// button covers the whole popup; this code must stay after SetContentSize.
			m_btnEvent.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
			m_btnEvent.SetContentSize(contentSize.x, contentSize.y);
			
			m_btnEvent.Clicked += OnButtonClicked;
			AddChild(m_btnEvent);
		}



		
	}

	// Update is called once per frame
	public void Update()
	{
		if (m_nEndTime == 0)
		{

			if (m_labelReward1.fontSize < 110)
			{
				// Grows one point per frame from the 80 set by the goods overload, reaching 110
				// after 30 frames; the second label follows one point larger and ends at 111.
				m_labelReward1.fontSize	+= 1;
				m_labelReward2.fontSize  = m_labelReward1.fontSize + 1;

			}

			// The hint fades by 0.02 per frame and snaps back to full opacity once it reaches 0.3
			// or less, so one pulse from 1.0 lasts about 35 frames.
			if (m_labelNotice_des.nodeOpacity > 0.3f)
			{
				m_labelNotice_des.nodeOpacity -= 0.02f;
			}
			else
			{
				m_labelNotice_des.nodeOpacity	= 1.0f;
			}
			return;
		}

		// With an end time set, the popup is made visible while the player's time in seconds is
		// still before that time.
		if (MainApp.instance.GamePlayer.GetTimeSecond() < m_nEndTime)
		{
			visible		= true;
		}
		else
		{
		}
	}
	
	public void InitSimpleNotice(string strNotice)
	{
		m_labelNotice.text					= strNotice;

		// A label taller than 60 units gets a 300-high board with the hint at y 400. A shorter one
		// gets a 250-high board with the hint at y 470.
		if (m_labelNotice.contentSize.y > 60)
		{
			m_sprBG2.SetScale(960.0f / m_sprBG2.contentSize.x, 300.0f / m_sprBG2.contentSize.y);
			m_labelNotice_des.SetPosition(960.0f, 400.0f);
		}
		else
		{
			m_sprBG2.SetScale(960.0f / m_sprBG2.contentSize.x, 250.0f / m_sprBG2.contentSize.y);
			m_labelNotice_des.SetPosition(960.0f, 470.0f);
		}
		m_sprBG2.visible	= true;
		m_sprBG.visible		= false;
		m_sprReward.visible	= false;
		m_labelReward1.visible= false;
		m_labelReward2.visible= false;
	}
	private void OnButtonClicked(object sender, System.EventArgs e)
	{
		Close(10);
	}
	
	public void InitSimpleNotice(STRUCT_GOODS[] tGoodsArray)
	{
		// Re-enables tap-to-close each time rewards are shown.
		m_btnEvent.touchEnabled	= true;
		if (m_layerReward != null)
		{
			// Removes the previous reward icons from last to first before dropping the array, so
			// repeated calls don't leave old icons behind.
			for (int i = m_layerReward.Length - 1 ; i >= 0 ; i--)
			{
				RemoveChild(m_layerReward[i], true);
			}
			m_layerReward		= null;
		}

		m_sprBG2.visible	= false;
		m_sprBG.visible		= true;
		m_sprReward.visible	= true;
		m_labelReward1.visible=true;
		m_labelReward2.visible=true;

		// Restarts the title at 80 so Update can animate it back up toward 110.
		m_labelReward1.fontSize = 80;
		m_labelReward2.fontSize = 80;
		if (tGoodsArray != null)
		{
			m_layerReward	= new GLUILayer[tGoodsArray.Length];
			for (int i = 0 ; i < tGoodsArray.Length ; i++)
			{
				//히어로 일경우
				if (tGoodsArray[i].nGoodsType == 1)
				{
					STRUCT_CARDDATA tNewCard		= new STRUCT_CARDDATA();
					tNewCard.SetHero(Singleton<SpecManager>.Instance.GetSpec_Hero(tGoodsArray[i].nGoodsValue));
					
					m_layerReward[i]								= UIlayerHeroThumbnail.Create();
					(m_layerReward[i] as UIlayerHeroThumbnail).initLayer_HeroThumbnail(tNewCard, false, 0, 98);
					AddChild(m_layerReward[i]);
				}
				else if (tGoodsArray[i].nGoodsType == 2)
				{
					bool	bItemCheck		= true;
					//같은 아이템 옆으로 붙이는 작업
					for (int j = 0 ; j < m_layerReward.Length ; j++)
					{
						if (m_layerReward[j] is UILayerItem)
						{
							if ((m_layerReward[j] as UILayerItem).m_tItem != null)
							{
								if ((m_layerReward[j] as UILayerItem).m_tItem.specItem.nItemID == tGoodsArray[i].nGoodsValue)
								{
									STRUCT_ITEM	tItemNum	= (m_layerReward[j] as UILayerItem).m_tItem;
									tItemNum.nItemCount		+= tGoodsArray[i].nGoodsCount;
									(m_layerReward[j] as UILayerItem).initLayer_Item(tItemNum, false);
									bItemCheck	= false;
									break;
								}
							}
						}
					}

					if (bItemCheck)
					{
						STRUCT_ITEM	tItem		= new STRUCT_ITEM();
						tItem.nItemCount		= tGoodsArray[i].nGoodsCount;
						tItem.specItem			= Singleton<SpecManager>.Instance.GetSpec_Item(tGoodsArray[i].nGoodsValue);
						m_layerReward[i]		= UILayerItem.Create();
						(m_layerReward[i] as UILayerItem).initLayer_Item(tItem, false);
						AddChild(m_layerReward[i]);
					}
				}
				else
				{
					// Any type other than hero (1) or item (2) becomes a generic goods icon
					// showing type, value and count.
					m_layerReward[i]								= UILayerGoodsIcon.Create();
					(m_layerReward[i] as UILayerGoodsIcon).initLayer_GoodsIcon(tGoodsArray[i].nGoodsType, tGoodsArray[i].nGoodsValue, tGoodsArray[i].nGoodsCount);
					AddChild(m_layerReward[i]);
				}
			}


			float	fRightMove			= 180.0f;
			float	fCenterX			= 0;
			float	fDownMove			= 230.0f;
			float	fPosY				= 670.0f;

			// The array length, which includes null slots left by merged items, picks the layout.
			// Five or fewer sit in one row at the vertical centre, y 540; more start at y 670, and
			// each later row drops 230.
			if (m_layerReward.Length <= 5)
			{
				fPosY						= 540.0f;
			}
			if (m_layerReward.Length > m_nLineViewCount)
			{
				// Centres a row of up to five icons spaced 180 apart on x 960. With 3 icons the
				// start is 960 - 2 × 90 = 780, giving x 780, 960 and 1140.
				fCenterX	= 960.0f - (m_nLineViewCount - 1) * (fRightMove / 2.0f);
			}
			else
			{
				fCenterX	= 960.0f - (m_layerReward.Length - 1) * (fRightMove / 2.0f);
			}

			int		iPosCount	= 0;
			for (int i = 0 ; i < m_layerReward.Length ; i++)
			{
				// Merged item slots are skipped and do not advance iPosCount, so they leave no
				// gaps in the grid.
				if (m_layerReward[i] == null)
				{
					continue;
				}
				
				m_layerReward[i].SetAnchor(0.5f, 0.5f);
				// Column is count mod 5 and row is count div 5. With 7 icons the start is 960 - 4
				// × 90 = 600, so the seventh icon (count 6) lands at x 780, y 670 - 230 = 440.
				m_layerReward[i].SetPosition(fCenterX + iPosCount % m_nLineViewCount * fRightMove, fPosY - iPosCount / m_nLineViewCount *fDownMove);
				iPosCount++;
			}

			// Plays only when a goods array was passed.
			AudioManager.instance.PlaySfx("ui_item_get_1");
		}

	}
	
	//============================================================================================================
	/// <summary>
	/// Creates a blank new instance of the <see cref="UISimpleNotice"/> class.
	/// </summary>
	public static UISimpleNotice Create()
	{
		return GLUtil.CreateComponent<UISimpleNotice>();
	}

}
