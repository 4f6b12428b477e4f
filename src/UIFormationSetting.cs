/*
 * Hero picker for one slot of a formation. OnAwake builds the background, a hero info panel and
 * board, a scrollable hero list, a filter bar, a back button and a join button that starts
 * disabled. InitFormationSetting stores the formation and slot indexes and the card already in the
 * slot, shows that card's info, and fills the list from the player's card data, plus the co-op
 * friend's cards at index 99. Clicking a hero shows its info and enables joining unless it is the
 * slot's current card. Joining then depends on the formation index: a server command for regular
 * formation slots, a server command for the main hero at index 98, or a local edit of the battle
 * formation list at index 99.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.XPath;
using LitJson;

public class UIFormationSetting: GLUIPopup
{
	public	const int	kContentWidth	= 1920;
	public	const int	kContentHeight	= 1080;
	
	private GLUIButton							m_btnBack;			//뒤로가기
	public UILayerHeroFilter					m_layerFilter;
	public UIScrollLayerFormationSet			m_scrollFormation;
	public UILayerHeroInfo						m_LayerHeroInfo;
	private UILayerHeroInfoBoard				m_layerHeroInfoBoard;

	/// <summary>
	/// Set by OnHeroClicked; OnSettingButtonClicked reads its card.
	/// </summary>
	private UIlayerHeroThumbnail				m_layerSelectHeroIndex;		// 현재 팀에서 선택한 UIlayerHeroThumbnail 

	private GLUIButton							m_btnSetting;

	public STRUCT_FORMATION						m_tFormation;

	/// <summary>
	/// Card already in the slot when the picker opened. Null or UID 0 means the slot is empty.
	/// </summary>
	private STRUCT_CARDDATA						m_tTargetCard;

	/// <summary>
	/// Index 98 is the main-hero slot, 99 the battle formation with a co-op friend, and
	/// FORMATION_MIN_SLOT_NUMBER to FORMATION_MAX_SLOT_NUMBER are regular formations.
	/// </summary>
	private int									m_nFormationIndex;
	private int									m_nFormationSlotIndex;


	public UIFormationSetting()
	{
		
	}
	protected override void	OnAwake()
	{
		base.OnAwake();
		
		this.SetContentSize(kContentWidth, kContentHeight);
		this.SetAnchor(0.5f, 0.5f);
		this.position = GLScreen.virtualSize * 0.5f;
		
		
		GLUISprite _sprBack =	GLUISprite.Create();	
		_sprBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),
		                        "BG_green");
		_sprBack.SetScale(1920, 1080);
		AddChild(_sprBack);
		
		if(m_LayerHeroInfo == null)
		{
			m_LayerHeroInfo = UILayerHeroInfo.Create();
			// The info panel and board both sit at x 1260, to the right of the list at (40, 40).
			m_LayerHeroInfo.SetPosition(1260, 510);
			
			AddChild(m_LayerHeroInfo);
		}
		
		// 서브뒤로
		if(m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();	
			m_btnBack.SetRegularSpriteFrame(0, 
			                                Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(1, 
			                                Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                "button_back_press");
			m_btnBack.SetAnchor(1.0f, 1.0f);
			
			m_btnBack.SetPosition(1920, 1080);
			m_btnBack.Clicked += OnBackButtonClicked;
			
			m_btnBack.SetSound("btn_common_2");
			AddChild(m_btnBack);
		}
		
		if(m_scrollFormation == null)
		{
			m_scrollFormation = UIScrollLayerFormationSet.Create();
			m_scrollFormation.SetPosition(40, 40);
			
			AddChild(m_scrollFormation);
		}
		
		if(m_btnSetting == null)
		{
			m_btnSetting = GLUIButton.Create();	
			m_btnSetting.SetRegularSpriteFrame(0, 
			                                   Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                   "button_blue_normal");
			m_btnSetting.SetRegularSpriteFrame(1, 
			                                   Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                   "button_blue_press");
			m_btnSetting.SetRegularSpriteFrame(2, 
			                                   Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                   "button_disabel_normal");

			m_btnSetting.SetPosition(1360, 30);
			m_btnSetting.SetAnchor(0,0);
			m_btnSetting.Clicked += OnSettingButtonClicked;
			
			m_btnSetting.text = "합류";
			m_btnSetting.fontSize = 84;
			// Starts untouchable. OnHeroClicked enables it when a hero other than the slot's
			// current card is picked.
			m_btnSetting.touchEnabled = false;
			AddChild(m_btnSetting);
		}

		if(m_layerFilter == null)
		{
			m_layerFilter = UILayerHeroFilter.Create();
			m_layerFilter.SetPosition(40, 840);
			// Filter button clicks come back to OnFilterButton_Clicked.
			m_layerFilter.SetFilterEvent(OnFilterButton_Clicked);
			AddChild(m_layerFilter);
		}



		m_layerHeroInfoBoard = UILayerHeroInfoBoard.Create();
		m_layerHeroInfoBoard.SetPosition(1260, 206);
		AddChild(m_layerHeroInfoBoard);
		
	}

	/// <summary>
	/// Needs OnAwake to have run. At index 98 it first opens tutorial 64 if tutorial step 14 is not
	/// cleared. The info panel and board are shown only for a target card with non-zero UID.
	/// </summary>
	public void InitFormationSetting(STRUCT_CARDDATA tCardData, int nForamtionIndex, int nSlotIndex)
	{
		if(nForamtionIndex==98)
		{
			if(MainApp.instance.GamePlayer.GetStepTutorialClear(14) ==0)
			{
				MainApp.instance.GamePlayer.OpenTutorial(64);
			}
		}
		// 몇번째 패스진형인지.
		m_nFormationIndex = nForamtionIndex;
		// 패스 진영의 몇번째 슬롯.
		m_nFormationSlotIndex = nSlotIndex;

		m_scrollFormation.InitFormationSet(tCardData, m_nFormationIndex);
		m_tTargetCard = tCardData;

		if(m_tTargetCard == null)
		{
			m_LayerHeroInfo.visible = false;
			m_layerHeroInfoBoard.visible = false;
		}
		else if(m_tTargetCard.nCardUID == 0)
		{
			m_LayerHeroInfo.visible = false;
			m_layerHeroInfoBoard.visible = false;
		}
		else
		{
			m_LayerHeroInfo.visible =true;
			m_layerHeroInfoBoard.visible =true;
			
			m_LayerHeroInfo.initData(m_tTargetCard);
			m_layerHeroInfoBoard.initData(m_tTargetCard);
		}

		// 코옵친구들 제일 윗줄에 추가.
		if(m_nFormationIndex == 99)
		{
			var l_battleCoopUser = MainApp.instance.GamePlayer.tCurrentBattleFriend;
			if(l_battleCoopUser != null)
			{
				if(l_battleCoopUser.tUserData != null && l_battleCoopUser.tUserData.nUserUID != 0)
				{
						for(int i =0; i < l_battleCoopUser.tCardData.Length; i++)
						{
							//좀 특이하게 동작한다.
							//기존에 턴배틀 프렌드에서 받아온 카드를 넣어준다
							//단, 해당 카드가 전투에 이미 들어가 있는 카드면 강제로 친구 카드로 넣어준다.
							//하지만 기존 덱에 친구카드가 있는 경우 해당 카드를 본래 있던 슬롯에 넣어줌.
							//예) [60000001, 1001, 1002, 1003, 1004, 1005,] (55,1001,1002,1003,1004,1005)
							if(m_tTargetCard != null && l_battleCoopUser.tCardData[i].nCardUID
							   == m_tTargetCard.nCardUID)
							{
								m_scrollFormation.AddHero_FormationSet(l_battleCoopUser.tCardData[i], 
								                                       OnHeroClicked,
								                                       true);
							}
							else
							{
								m_scrollFormation.AddHero_FormationSet(l_battleCoopUser.tCardData[i], 
								                                       OnHeroClicked,
								                                       false);
							}
						}
				}
			}
		}

		// Adds each player card, flagging the one that matches the target card. At index 99, when
		// the target card's UID is not in the player's list, only cards for which IsFormationCard
		// is true for index 99 are added.
		for(int i =0; i<MainApp.instance.GamePlayer.listCardData.Count; i++)
		{
			// 포메이션 설정인지 판단하다가 친구팀 편성이면 친구 편성인지 아닌지를 구분해야한다.

			// m_tTargetCard 친구덱에서 펑션떄 잠시 생성한 카드 예외 처리.
			if(m_tTargetCard != null
			   && m_nFormationIndex == 99
			   && MainApp.instance.GamePlayer.listCardData.ContainsKey(m_tTargetCard.nCardUID) == false)
			{
				if(MainApp.instance.GamePlayer.IsFormationCard(MainApp.instance.GamePlayer.listCardData.Values[i].nCardUID,
				                                               m_nFormationIndex))
				{
					if(m_tTargetCard != null
					   && MainApp.instance.GamePlayer.listCardData.Values[i].nCardUID == m_tTargetCard.nCardUID)
					{
						m_scrollFormation.AddHero_FormationSet(MainApp.instance.GamePlayer.listCardData.Values[i], 
						                                       OnHeroClicked,
						                                       true);
					}
					else
					{
						m_scrollFormation.AddHero_FormationSet(MainApp.instance.GamePlayer.listCardData.Values[i], 
						                                       OnHeroClicked,
						                                       false);
					}
				}



			}
			else if(m_tTargetCard!=null 
			        && MainApp.instance.GamePlayer.listCardData.Values[i].nCardUID == m_tTargetCard.nCardUID)
			{
				m_scrollFormation.AddHero_FormationSet(MainApp.instance.GamePlayer.listCardData.Values[i], 
				                                       OnHeroClicked,
				                                       true);
			}
			else
			{
				m_scrollFormation.AddHero_FormationSet(MainApp.instance.GamePlayer.listCardData.Values[i], 
				                                       OnHeroClicked,
				                                       false);
			}
		}

	}
	
	/// <summary>
	/// Filter buttons toggle independently, so several can be on at once. userTag, userData cast to
	/// int, and the new state go to SetFilter, and the whole filter is then reapplied to the list.
	/// userData must hold a boxed int, or the cast throws.
	/// </summary>
	void OnFilterButton_Clicked(object sender, EventArgs e)
	{
		if(sender is GLUIButton)
		{
			var l_btn = sender as GLUIButton;
			// 필터 버튼 UI,중복 가질 수 있게
			if(l_btn.selected == false)
			{
				l_btn.selected = true;	
				m_layerFilter.GetFilterData().SetFilter(l_btn.userTag, (int)l_btn.userData, true);
			}
			else
			{
				l_btn.selected = false;	
				m_layerFilter.GetFilterData().SetFilter(l_btn.userTag, (int)l_btn.userData, false);
			}

			m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
		}
	}
	/// <summary>
	/// sender's userData must be the card and its parent the thumbnail. The info panels switch to
	/// the picked card even when it is the slot's current one.
	/// </summary>
	void OnHeroClicked(object sender, EventArgs e)
	{
		if(sender is GLUIButton)
		{
			var l_cardData = (sender as GLUIButton).userData as STRUCT_CARDDATA;
			if(m_tTargetCard != null && l_cardData.nCardUID == m_tTargetCard.nCardUID)
			{
				// 슬롯 팝업에서 이전에 설정된 영웅이면 바뀌지 않으므로 비활성화
				// OnSettingButtonClicked에서 나머지 경우를 처리함
				m_btnSetting.touchEnabled = false;
			}
			else
			{
				m_btnSetting.touchEnabled = true;
			}

			m_LayerHeroInfo.visible =true;
			m_layerHeroInfoBoard.visible =true;
			m_LayerHeroInfo.initData(l_cardData);
			m_layerHeroInfoBoard.initData(l_cardData);
			
			m_layerSelectHeroIndex = (sender as GLUIButton).parent as UIlayerHeroThumbnail;
	
			// 지금 선택한 썸네일.
		
			m_scrollFormation.SetSelectHeroThumbnail(m_layerSelectHeroIndex);
			
		}
	}
	public void Update()
	{

	}
	/// <summary>
	/// A thumbnail with card UID 0 only returns to the previous popup. Otherwise the branch follows
	/// the formation index, and an index outside all three branches does nothing.
	/// </summary>
	void OnSettingButtonClicked(object sender, EventArgs e)
	{


		// 일단 무조건 서버 날리고 session.hero 업데이트, 
		// session.userhero는 서버에서 다시 정리해서 돌아옴. 
		if(m_layerSelectHeroIndex.m_tCardData.nCardUID == 0)
		{
			// 포메이션 셋팅을 해야함.
			Debug.Log("OnSettingButtonClicked Error");
			MainApp.instance.GamePlayer.OpenPrevStatePopup();

			return;
		}


		// Regular formations go to the server. The popup leaves only when
		// OnHeroFormationSetCommandCompleted sees success.
		if(m_nFormationIndex>=DGDEFINE.FORMATION_MIN_SLOT_NUMBER
		   && m_nFormationIndex <=DGDEFINE.FORMATION_MAX_SLOT_NUMBER)
		{
		
			HeroFormationSetCommand command = new HeroFormationSetCommand();
				command.InitData(m_nFormationIndex, m_nFormationSlotIndex, m_layerSelectHeroIndex.m_tCardData.nCardUID);

				command.Completed += OnHeroFormationSetCommandCompleted;
				command.Send();
			
			
		}
		else if(m_nFormationIndex == 98)// 유저 주력 영웅.nTeamType
		{
			// 서버에서 설정될 수 있는지 확인을 먼저 받고 넣어줌.
			HEROUserHeroSetCommand command = new HEROUserHeroSetCommand();
			command.nSlotIndex = m_nFormationSlotIndex;
			command.nCardUID = m_layerSelectHeroIndex.m_tCardData.nCardUID;
			command.Completed += OnHEROUserHeroSetCommand_Complated;
			command.Send();

		}

		else if(m_nFormationIndex == 99)
		{
			// Index 99 edits GamePlayer.nBattleFormationList locally with no server call.
			// m_nFormationSlotIndex is 1-based here, hence the minus 1.
			int nIndex = -1;

			for(int i = 0; i < MainApp.instance.GamePlayer.nBattleFormationList.Length; i++)
			{
				if(MainApp.instance.GamePlayer.nBattleFormationList[i] == m_layerSelectHeroIndex.m_tCardData.nCardUID)
				{
					nIndex = i;
					break;
				}

			}

			// If the picked card is already in the list, it swaps places with the slot's card.
			// Example: list [A, B, C], slot 3 and picked A at index 0 give [C, B, A].
			if(nIndex != -1)
			{
				int nCheckHero = MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex - 1];
				MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex - 1] = m_layerSelectHeroIndex.m_tCardData.nCardUID;
				MainApp.instance.GamePlayer.nBattleFormationList[nIndex] = nCheckHero;
			}
			else
			{
				// Otherwise the picked card overwrites the slot, unless the slot holds a friend
				// card. In that case the method returns with nothing changed and the popup still
				// open.
				bool _isFriend = MainApp.instance.GamePlayer.IsFriendCard(MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex - 1]);
				if(_isFriend)
				{
					return;
					
				}
				else
				{
				MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex - 1] 
				= m_layerSelectHeroIndex.m_tCardData.nCardUID;
				}
			}
			// 전투에 나갈 편성.
			MainApp.instance.GamePlayer.OpenPrevStatePopup();

		}

	}

	/// <summary>
	/// On success, the server's user data is stored before the lobby opens. On failure, only a log
	/// line is written and the popup stays open.
	/// </summary>
	void OnHEROUserHeroSetCommand_Complated(object sender, EventArgs e)
	{
		HEROUserHeroSetCommand command = (HEROUserHeroSetCommand)sender;
		Response response = command.response;

		var m_Response = response as HEROUserHeroSetResponse;

		if(m_Response.strSuccess== "true")
		{
			MainApp.instance.GamePlayer.SetGameUser(m_Response.tHeroUser);

			MainApp.instance.GamePlayer.OpenLobby();

		}
		else
		{
			Debug.Log("error");
		}
	}

	/// <summary>
	/// On failure, only a log line is written and the popup stays open.
	/// </summary>
	void OnHeroFormationSetCommandCompleted(object sender, EventArgs e)
	{
		HeroFormationSetCommand command = (HeroFormationSetCommand)sender;
		Response response = command.response;

		var m_Response = response as HeroFormationSetResponse;

		if(m_Response.strSuccess== "true")
		{	
			MainApp.instance.GamePlayer.OpenPrevStatePopup();
		}
		else
		{
			Debug.Log("error");
		}
	}

	void OnBackButtonClicked(object sender, EventArgs e)
	{
		
		MainApp.instance.GamePlayer.OpenPrevStatePopup();
	}
	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		// Shows this popup again when a popup sender reports closing. Other senders are ignored.
		if(sender is GLUIPopup)
		{
			visible = true;
		}
	}
	public static UIFormationSetting Create()
	{
		return GLUtil.CreateComponent<UIFormationSetting>();
	}
}
