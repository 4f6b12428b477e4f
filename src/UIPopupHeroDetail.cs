/*
 * Shows detail panels for one or two heroes over a dimmed backdrop, with a close button. OnAwake
 * prepares two hidden board sprites and the button. InitSetting then looks up the cards and adds a
 * UILayerHeroInfo for each positive id. It arranges either one centred panel or two side-by-side
 * panels with a divider between them.
 */
using UnityEngine;
using System;

/// <summary>
/// 메뉴.
/// </summary>
public class UIPopupHeroDetail : GLUIPopup
{	
	private GLUISprite			m_sprBG;
	
	private GLUISprite[]		m_sprBG2;
	
	private GLUIButton m_btnClose;
	
	private UILayerHeroInfo[] xHeroInfo = new UILayerHeroInfo[2];

	public UIPopupHeroDetail()
	{
		
	}
		
	protected override void OnAwake ()
	{
		base.OnAwake ();
		SetContentSize(1920, 1080);
		
		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon")	, "BG_pause");
			m_sprBG.SetScale(1920 / m_sprBG.contentSize.x, 1080 / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}
		
		// Two boards, one per possible hero; each is stretched to 650x920 and stays hidden until
		// InitSetting places it.
		m_sprBG2 = new GLUISprite[2];
		
		for(int i=0; i < m_sprBG2.Length; i++)
		{
			if(m_sprBG2[i] == null)
			{
				m_sprBG2[i] = GLUISprite.Create();
				m_sprBG2[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter")	, "board_character_detail_2");
				m_sprBG2[i].SetScale(650 / m_sprBG2[i].contentSize.x, 920 / m_sprBG2[i].contentSize.y);
				m_sprBG2[i].visible = false;
				AddChild(m_sprBG2[i]);
			}	
		}
	
		if(m_btnClose == null)
		{
			
			m_btnClose = GLUIButton.Create();
			m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
			m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);
			m_btnClose.SetPosition(1650, 950);
			m_btnClose.Clicked += OnCloseButtonClick;
			m_btnClose.SetSound("btn_common_2");
			AddChild(m_btnClose);
		}
	}
	
	public void InitSetting(int nHeroID1, int nHeroID2)
	{
		// Counts the added heroes and is also the next free slot in xHeroInfo, so a lone hero
		// always lands in slot 0 whichever argument it came from.
		int 				nCheck	= 0;
		if(nHeroID1 > 0)
		{
			STRUCT_CARDDATA 	xHero	= MainApp.instance.GamePlayer.GetHeroCard(nHeroID1);
			// A card missing from the player's own list falls back to the current battle friend's
			// card when the id is a friend card.
			if(xHero == null && MainApp.instance.GamePlayer.IsFriendCard(nHeroID1) == true)
			{
				xHero = MainApp.instance.GamePlayer.tCurrentBattleFriend.GetCardData(nHeroID1);
			}
			xHeroInfo[nCheck] = UILayerHeroInfo.Create();
			xHeroInfo[nCheck].initData(xHero);
			AddChild(xHeroInfo[nCheck]);
			nCheck++;
		}
		if(nHeroID2 > 0)
		{
			STRUCT_CARDDATA 	xHero	= MainApp.instance.GamePlayer.GetHeroCard(nHeroID2);
			if(xHero == null && MainApp.instance.GamePlayer.IsFriendCard(nHeroID2) == true)
			{
				xHero = MainApp.instance.GamePlayer.tCurrentBattleFriend.GetCardData(nHeroID2);
			}
			xHeroInfo[nCheck] = UILayerHeroInfo.Create();
			xHeroInfo[nCheck].initData(xHero);
			AddChild(xHeroInfo[nCheck]);
			nCheck++;
		}
		
	
		// With one hero, the 650-wide board at x 635 is centred (635+325=960). The close button
		// moves to x 1270, near the board's right edge, and the info layer sits 20,30 inside the
		// board.
		if(nCheck == 1)
		{
			for(int ii = 0; ii < xHeroInfo.Length; ii++)
			{
				if(xHeroInfo[ii] != null)
				{
					m_btnClose.SetPosition(1270, 950);
					m_sprBG2[ii].visible = true;
					m_sprBG2[ii].SetPosition(635, 80);
					xHeroInfo[ii].SetPosition(m_sprBG2[ii].position.x + 20, m_sprBG2[ii].position.y + 30);
					break;
				}
			}
		}
		else if(nCheck == 2)
		{
			// With two heroes, boards at x 240 and 1030 leave room for the 160-wide divider sprite
			// at x 880.
			m_sprBG2[0].SetPosition(240, 80);
			m_sprBG2[1].SetPosition(1030, 80);
			
			for(int ii = 0; ii < m_sprBG2.Length; ii++)
			{
				m_sprBG2[ii].visible = true;
				xHeroInfo[ii].SetPosition(m_sprBG2[ii].position.x + 20, m_sprBG2[ii].position.y + 30);
			}

			GLUISprite xVS = GLUISprite.Create();
			xVS.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter") , "board_character_detail_3");
			xVS.SetScale(160 / xVS.contentSize.x, 920 / xVS.contentSize.y);
			xVS.SetPosition(880, 80);
			AddChild(xVS);
		}
		else
		{
			// With neither id positive, nothing is added and both boards stay hidden.
			return;
		}
	}
	void OnCloseButtonClick(object sender, EventArgs e)
	{
		Close(10);
	}
	
	static public UIPopupHeroDetail Create()
	{
		return GLUtil.CreateComponent<UIPopupHeroDetail>();
	}
	
	
}
