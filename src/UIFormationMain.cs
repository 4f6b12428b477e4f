/*
 * Formation screen with four formation slots. OnAwake builds four hero formation layers stacked at
 * one position and hidden, a row of four selector buttons with the first selected, and four state
 * boards. InitFormation loads formation numbers 1 to 4 into the layers and shows the layer and
 * board of the selected button. Clicking a selector shows only that slot's layer and board and
 * records its index. Both paths then call SetFormationStateBoard, which rebuilds the selected
 * slot's board from the team buffs its placed heroes satisfy. The back button and the platform
 * back key open the hero screen.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using LitJson;

public class UIFormationMain: GLUIPopup
{
	public	const int	kContentWidth	= 1920;
	public	const int	kContentHeight	= 1080;

	private GLUIButton							m_btnBack;			//뒤로가기
	private GLUIButton[]						m_btnSelectFormation;//포메이션 선택 버튼
	private UILayerHeroFormation[]				m_layerFormation;
	private UILayerFormationStateBoard[]		m_layerFormationStateBoard;

	/// <summary>
	/// Index 0 to 3 of the shown formation. SetFormationStateBoard reads it;
	/// OnFormationSelectClicked is where it changes.
	/// </summary>
	private int									m_nSelectFormationIndex;


	public UIFormationMain()
	{

	}
	protected override void	OnAwake()
	{
		base.OnAwake();

		m_nSelectFormationIndex = 0;
		
		this.SetContentSize(kContentWidth, kContentHeight);
		this.SetAnchor(0.5f, 0.5f);
		this.position = GLScreen.virtualSize * 0.5f;
	

		GLUISprite _sprBack =	GLUISprite.Create();	
		_sprBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),
		                        "BG_green");
		// Scaled by the screen size itself rather than by a target size over the frame size.
		_sprBack.SetScale(1920, 1080);
		AddChild(_sprBack);



		if(m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();	
			m_btnBack.SetRegularSpriteFrame(0, 
			                                Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(1, 
			                                Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                "button_back_press");
			// A top-right anchor at (1920, 1080) puts the button in the popup's top-right corner.
			m_btnBack.SetAnchor(1.0f, 1.0f);
		
			m_btnBack.SetPosition(1920, 1080);
			m_btnBack.Clicked += OnBackButtonClicked;
			
			m_btnBack.SetSound("btn_common_2");
			AddChild(m_btnBack);
		}

		// All four layers share one position and start hidden. Visibility decides which one is
		// seen.
		m_layerFormation = new UILayerHeroFormation[4];
		for(int i =0; i<m_layerFormation.Length; i++)
		{
			if(m_layerFormation[i] == null)
			{
				m_layerFormation[i] = UILayerHeroFormation.Create();
				m_layerFormation[i].SetPosition(300, 330);
				m_layerFormation[i].visible = false;
				AddChild(m_layerFormation[i]);
			}
		}

		m_btnSelectFormation = new GLUIButton[4];
		{
			for(int i =0; i<m_btnSelectFormation.Length; i++)
			{
				if(m_btnSelectFormation[i] == null)
				{
					m_btnSelectFormation[i] = GLUIButton.Create();	
					m_btnSelectFormation[i].SetRegularSpriteFrame(0, 
					                                              Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
					                                              "button_blue_normal");
					m_btnSelectFormation[i].SetRegularSpriteFrame(1, 
					                                              Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
					                                              "button_blue_press");
					m_btnSelectFormation[i].SetSelectedSpriteFrame(0, 
					                                               Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
					                                               "button_blue_press");

					// Buttons step 210 units from x 36: 36, 246, 456 and 666.
					m_btnSelectFormation[i].SetPosition(36 + 210 * i, 980);
					
					m_btnSelectFormation[i].SetScale(140 / m_btnSelectFormation[i].contentSize.x, 80/ m_btnSelectFormation[i].contentSize.y);
					// Localized formation text followed by i+1, so the fourth button ends in 4.
					m_btnSelectFormation[i].text = string.Format("{0}{1}", Singleton<SpecManager>.Instance.GetText_Value("ui_fomation"), (i+1));
					m_btnSelectFormation[i].fontSize = 60;
					m_btnSelectFormation[i].label.color = DGUTIL.ToColor("ffffff");
					// userTag holds the 1-based slot number. OnFormationSelectClicked subtracts 1
					// to get the array index.
					m_btnSelectFormation[i].userTag = (i+1);
					m_btnSelectFormation[i].Clicked += OnFormationSelectClicked;
					
					AddChild(m_btnSelectFormation[i]);
				}
			}
			// Slot 0 matches the initial m_nSelectFormationIndex of 0. InitFormation turns this
			// selection into the visible layer.
			m_btnSelectFormation[0].selected = true;
		}

		// Boards are not hidden here; InitFormation sets their visibility.
		m_layerFormationStateBoard = new UILayerFormationStateBoard[4];
		for(int i=0; i<m_layerFormationStateBoard.Length; i++)
		{
			if(m_layerFormationStateBoard[i] == null)
			{
				m_layerFormationStateBoard[i] = UILayerFormationStateBoard.Create();
				m_layerFormationStateBoard[i].SetPosition(1110, 310);
				
				AddChild(m_layerFormationStateBoard[i]);
			}
		}
	}
	
	
	void OnBackButtonClicked(object sender, EventArgs e)
	{

		MainApp.instance.GamePlayer.OpenHero();
		
	}
	/// <summary>
	/// Back key: Escape on Android, and Backspace elsewhere except the Windows editor. It is
	/// ignored unless the parent is a GLUIColorLayer and no visible sibling has a smaller z. Then
	/// it acts like the back button and plays its sound.
	/// </summary>
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{	
			// Android 플랫폼에서 뒤로 가기 키가 눌려지면.
			if (Input.GetKeyUp(KeyCode.Escape) && this.parent is GLUIColorLayer)
			{
				GLUIColorLayer _parent = this.parent as GLUIColorLayer;
				
				for(int i = 0 ; i < _parent.childrenCount ; ++i)
				{
					if(!_parent.ChildAt(i).visible)
					{
						continue;
					}
					
					if(transform.position.z > _parent.ChildAt(i).transform.position.z)
					{
						return;
					}
				}
				
				OnBackButtonClicked(null, null);
				AudioManager.instance.PlaySfx("btn_common_2");
			}
			
		}
		else
		{
			if(Application.platform != RuntimePlatform.WindowsEditor && Input.GetKeyUp(KeyCode.Backspace) && this.parent is GLUIColorLayer)
			{
				GLUIColorLayer _parent = this.parent as GLUIColorLayer;
				
				for(int i = 0 ; i < _parent.childrenCount ; ++i)
				{
					if(!_parent.ChildAt(i).visible)
					{
						continue;
					}
					
					if(transform.position.z > _parent.ChildAt(i).transform.position.z)
					{
						return;
					}
				}
				
				OnBackButtonClicked(null, null);
				AudioManager.instance.PlaySfx("btn_common_2");
			}
		}	
	}
	

	/// <summary>
	/// Needs the arrays from OnAwake. Layer i is loaded with formation number i+1. Then each
	/// index's layer and board are shown or hidden to follow its button's selected state;
	/// reassigning selected leaves the buttons as they were.
	/// </summary>
	public void InitFormation()
	{
		for(int i =0; i<m_layerFormation.Length; i++)
		{
			m_layerFormation[i].initLayer_HeroFormation(i+1);
		}

		for(int i =0; i<m_btnSelectFormation.Length; i++)
		{
			if(m_btnSelectFormation[i].selected)
			{
				m_layerFormation[i].visible = true;
				m_btnSelectFormation[i].selected = true;
				m_layerFormationStateBoard[i].visible = true;
			}
			else
			{
				m_layerFormation[i].visible = false;
				m_btnSelectFormation[i].selected = false;
				m_layerFormationStateBoard[i].visible = false;
			}
		}
		SetFormationStateBoard();
	}

	/// <summary>
	/// For tag 3, nIndex is 2. Layer, button and board 2 are shown and selected, the other three
	/// are hidden, and board 2 is rebuilt. A tag outside 1 to 4 hides all of them and keeps the old
	/// index.
	/// </summary>
	void OnFormationSelectClicked(object sender, EventArgs e)
	{
		if(sender is GLUIButton)
		{
			int nIndex = (sender as GLUIButton).userTag -1;
			for(int i =0; i<m_btnSelectFormation.Length; i++)
			{
				if(nIndex == i)
				{
					m_layerFormation[i].visible = true;
					m_btnSelectFormation[i].selected = true;
					m_layerFormationStateBoard[i].visible = true;
					m_nSelectFormationIndex = i;
				}
				else
				{
					m_layerFormation[i].visible = false;
					m_btnSelectFormation[i].selected = false;
					m_layerFormationStateBoard[i].visible = false;
				}
			}
			SetFormationStateBoard();
			
		}
	}
	/// <summary>
	/// Works on the shown formation only. It clears that board, then checks each team buff from the
	/// spec list. For each buff it counts visible hero slots holding a card with non-zero UID whose
	/// hero spec field, picked by nBuffType, equals the buff's nTypeValue.
	/// </summary>
	void SetFormationStateBoard()
	{
		m_layerFormationStateBoard[m_nSelectFormationIndex].ClearFormationBoard();

		// Per-call scratch arrays. bCheck marks which hero slot matched the buff being checked and
		// is reset for each slot on every buff.
		STRUCT_TEAMBUFFDATA[] tTeamChecker = new STRUCT_TEAMBUFFDATA[6];
		bool[] bCheck = new bool[9];

		for(int i =0; i<6; i++)
		{
			tTeamChecker[i] = new STRUCT_TEAMBUFFDATA();
			bCheck[i] = false;
		}

		SortedList<int,SPEC_TEAMBUFF>l_tTeamList =	Singleton<SpecManager>.Instance.GetSpec_TeamBuffList();

		// 팀버프 리스트를 돌아서
		for(int i=0; i < l_tTeamList.Count; i++)
		{
			//해당 팀 버프가 몇개가 걸리나를 체크해서 팀버프가 추가된다.

			int nOverlapBuffCount = 0;
			for(int j =0; j<m_layerFormation[m_nSelectFormationIndex].layerHero.Length; j++)
			{
				bCheck[j] = false;

				if(m_layerFormation[m_nSelectFormationIndex].layerHero[j].visible)
				{
				if(m_layerFormation[m_nSelectFormationIndex].layerHero[j].tCardData != null
				   && m_layerFormation[m_nSelectFormationIndex].layerHero[j].tCardData.nCardUID !=0)
				{
					// nBuffType picks the compared field: 1 scenario ID, 2 hero grade, 3 fight
					// type, 4 elemental type, 5 sex. Any other type never matches, so its count
					// stays 0 and it is not added.
					if(l_tTeamList.Values[i].nBuffType == 1)
					{
						if(l_tTeamList.Values[i].nTypeValue 
						   == m_layerFormation[m_nSelectFormationIndex].layerHero[j].tCardData.specHero.nScenarioID)
						{
							nOverlapBuffCount ++;
							bCheck[j] = true;
						}
					}
					else if(l_tTeamList.Values[i].nBuffType == 2)
					{
						if(l_tTeamList.Values[i].nTypeValue 
						   == m_layerFormation[m_nSelectFormationIndex].layerHero[j].tCardData.specHero.nHeroGrade)
						{
							nOverlapBuffCount ++;
							bCheck[j] = true;
						}
					}
					else if(l_tTeamList.Values[i].nBuffType == 3)
					{
						if(l_tTeamList.Values[i].nTypeValue 
						   == m_layerFormation[m_nSelectFormationIndex].layerHero[j].tCardData.specHero.nFightType)
						{
							nOverlapBuffCount ++;
							bCheck[j] = true;
						}
					}
					else if(l_tTeamList.Values[i].nBuffType == 4)
					{
						if(l_tTeamList.Values[i].nTypeValue 
						   == m_layerFormation[m_nSelectFormationIndex].layerHero[j].tCardData.specHero.nElementalType)
						{
							nOverlapBuffCount ++;
							bCheck[j] = true;
						}
					}
					else if(l_tTeamList.Values[i].nBuffType == 5)
					{
						if(l_tTeamList.Values[i].nTypeValue 
						   == m_layerFormation[m_nSelectFormationIndex].layerHero[j].tCardData.specHero.nSex)
						{
							nOverlapBuffCount ++;
							bCheck[j] = true;
						}
					}
					}
				}

			}
			// 발동되 있으면
			if(nOverlapBuffCount != 0 && nOverlapBuffCount >= l_tTeamList.Values[i].nTypeCount)
			{
				m_layerFormationStateBoard[m_nSelectFormationIndex].AddFormationStateBar(l_tTeamList.Values[i]);
			}
			
		}

		// These totals count every slot with card data set, including hidden slots and UID 0
		// cards, unlike the buff count above.
		int nSumOfHP = 0;
		int nSumOfAttack = 0;
		int nSumOfSpeed = 0;
	
		for(int i =0; i<m_layerFormation[m_nSelectFormationIndex].layerHero.Length; i++)
		{
			if(m_layerFormation[m_nSelectFormationIndex].layerHero[i] != null
			   && m_layerFormation[m_nSelectFormationIndex].layerHero[i].tCardData != null)
			{
				nSumOfHP += m_layerFormation[m_nSelectFormationIndex].layerHero[i].tCardData.nCardHP;
				nSumOfAttack += m_layerFormation[m_nSelectFormationIndex].layerHero[i].tCardData.nCardAttack;
				nSumOfSpeed += m_layerFormation[m_nSelectFormationIndex].layerHero[i].tCardData.nCardSpeed;
			}
		}
	
	}

	
	/// <summary>
	/// Instances come from GLUtil.CreateComponent, not from the constructor.
	/// </summary>
	public static UIFormationMain Create()
	{
		return GLUtil.CreateComponent<UIFormationMain>();
	}
}
