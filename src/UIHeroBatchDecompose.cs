/*
 * Builds a full-screen popup that shows the player's heroes not placed in any formation as a
 * scrolling grid of thumbnails. A side panel shows owned and projected soul stone counts and two
 * decompose buttons. InitBatchDecompose fills the grid: it drops thumbnails for cards the player
 * no longer owns, adds new cards through AddHeroList, and lays them out with SortHeroList.
 * Clicking a thumbnail toggles its selection and recomputes the projected total. Either button
 * builds a ';'-separated UID list, and GetSendDecomposeUIDList puts the first 50 into a request
 * and parks the rest in m_strDecomposeList. The completion handler keeps sending batches until
 * nothing is left, then calls InitBatchDecompose again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIHeroBatchDecompose : GLUIPopup
{
	/// <summary>
	/// Design size of the popup; OnAwake sizes itself to it and stretches the background to exactly
	/// these dimensions.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	UILayerGoodsBar	m_layerGoodsBar;
	GLUILabel		m_labelTitle;
	GLUIButton		m_btnBack;
	GLUIScrollView	m_scrollHero;
	GLUILayer		m_layerHero;
	
	/// <summary>
	/// One thumbnail per listed card, in the order SortHeroList leaves them; it is both the source
	/// of UIDs for decompose requests and the set of children placed in m_layerHero.
	/// </summary>
	List<UIlayerHeroThumbnail>	m_listHero				= new List<UIlayerHeroThumbnail>();

	/// <summary>
	/// Grid column count and cell width/height, set in OnAwake; SortHeroList uses them for the
	/// layer height, while its positions use the literal 180 and 230, which match these values.
	/// </summary>
	int 			m_nCountX;
	int				m_nSizeX;
	int				m_nSizeY;

	GLUILabel	 	m_labelGetSoulStone;
	GLUILabel	 	m_labelGetSoulStoneCount;
	GLUILabel	 	m_labelSoulStoneCount;
	GLUILabel	 	m_labelWarning;

	/// <summary>
	/// Origin of the right-hand panel; every panel sprite, label and button below is placed
	/// relative to it.
	/// </summary>
	public float 	m_fOffsetX;
	public float 	m_fOffsetY;

	GLUIButton m_btnSelectDecompose;
	GLUIButton m_btnBatchDecompose;

	/// <summary>
	/// Count of selected thumbnails, kept by OnHeroClicked to decide whether the select-decompose
	/// button can be touched.
	/// </summary>
	int m_nSelectedCount;
	/// <summary>
	/// UIDs still to be sent after the current request, in the same 'uid;' format; written by
	/// GetSendDecomposeUIDList and drained by OnBatchDecompose_Completed.
	/// </summary>
	string m_strDecomposeList;

	GLUILabel m_labelNoHero;

	/// <summary>
	/// Builds the static layout; heroes are added later by InitBatchDecompose. Each widget is only
	/// created if its field is still null.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

		m_nSelectedCount = 0;
		m_strDecomposeList = string.Empty;

		{
			GLUISprite spriteBackground = GLUISprite.Create();
			spriteBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");	
			// Dividing the target size by the sprite's native size stretches it to exactly 1920 x
			// 1080.
			spriteBackground.SetScale(kContentWidth / spriteBackground.contentSize.x, kContentHeight / spriteBackground.contentSize.y);
			AddChild(spriteBackground);
		}

		m_nCountX 	= 6;
		m_nSizeX 	= 180;
		m_nSizeY	= 230;

		// bg
		{
			GLUISprite spriteBg = GLUISprite.Create();
			spriteBg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
			spriteBg.SetScale(1140/spriteBg.contentSize.x, 920 / spriteBg.contentSize.y);
			spriteBg.SetPosition(30, 30);
			AddChild(spriteBg);
		}
		{
			m_layerHero = GLUILayer.Create();
			// The layer starts 810 high; SortHeroList makes it taller when the heroes need more
			// than three rows.
			m_layerHero.SetContentSize(m_nSizeX * m_nCountX, 810f);

			m_scrollHero = GLUIScrollView.Create();
			m_scrollHero.container = m_layerHero;
			m_scrollHero.contentSize = new Vector2(m_nSizeX * m_nCountX, 810f);
			m_scrollHero.SetAnchor(0f,0f);
			m_scrollHero.useGUILayout = true;
			m_scrollHero.springEnabled = false;
			m_scrollHero.inertiaEnabled = true;
			m_scrollHero.SetPosition(50, 90);

			AddChild(m_scrollHero);			
		}

		m_fOffsetX = 1174;
		m_fOffsetY = 30;

		{
			GLUISprite spriteBg = GLUISprite.Create();
			spriteBg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
			spriteBg.SetPosition(m_fOffsetX, m_fOffsetY);
			spriteBg.SetScale(710/spriteBg.contentSize.x, 920 / spriteBg.contentSize.y);
			AddChild(spriteBg);
		}

		{
			GLUISprite sprite = GLUISprite.Create();
			sprite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "sprite_character_disassemble_image");
			sprite.SetPosition(m_fOffsetX+4, m_fOffsetY+24);
			sprite.SetScale(702/sprite.contentSize.x, 872 / sprite.contentSize.y);
			AddChild(sprite);
		}

		if (m_labelGetSoulStone == null)
		{
			m_labelGetSoulStone = GLUILabel.Create();
			m_labelGetSoulStone.SetAnchor(0.5f, 0.5f);
			m_labelGetSoulStone.SetPosition(m_fOffsetX+352, m_fOffsetY+810+24);
			m_labelGetSoulStone.fontSize = 30;
			m_labelGetSoulStone.color = DGUTIL.ToColor("FFEE93");
			m_labelGetSoulStone.isOutline = true;
			m_labelGetSoulStone.outlineOffset = 2;
			m_labelGetSoulStone.outlineColor = DGUTIL.ToColor("000000");
			m_labelGetSoulStone.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose_des1");
			AddChild(m_labelGetSoulStone);
		}

		if(m_labelGetSoulStoneCount == null)
		{
			m_labelGetSoulStoneCount = GLUILabel.Create();
			m_labelGetSoulStoneCount.SetAnchor(0.5f, 0.5f);
			m_labelGetSoulStoneCount.SetPosition(m_fOffsetX+352, m_fOffsetY+746+24);
			m_labelGetSoulStoneCount.fontSize = 30;
			m_labelGetSoulStoneCount.text = string.Format("{0}", 0);
			AddChild(m_labelGetSoulStoneCount);
		}

		if(m_labelSoulStoneCount == null)
		{
			m_labelSoulStoneCount = GLUILabel.Create();
			m_labelSoulStoneCount.SetAnchor(0.5f, 0.5f);
			m_labelSoulStoneCount.SetPosition(m_fOffsetX+352, m_fOffsetY+290);
			m_labelSoulStoneCount.fontSize = 30;
			m_labelSoulStoneCount.color = DGUTIL.ToColor("FFEE93");
			m_labelSoulStoneCount.isOutline = true;
			m_labelSoulStoneCount.outlineOffset = 2;
			m_labelSoulStoneCount.outlineColor = DGUTIL.ToColor("000000");

			AddChild(m_labelSoulStoneCount);
		}

		if(m_labelWarning == null)
		{
			m_labelWarning = GLUILabel.Create();
			m_labelWarning.SetAnchor(0.5f, 0.5f);
			m_labelWarning.SetPosition(m_fOffsetX+352, m_fOffsetY+200);
			m_labelWarning.fontSize = 30;
			m_labelWarning.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose_des3");
			AddChild(m_labelWarning);
		}

		if (m_btnSelectDecompose == null)
		{
			m_btnSelectDecompose = GLUIButton.Create();
			m_btnSelectDecompose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnSelectDecompose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnSelectDecompose.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnSelectDecompose.SetPosition(m_fOffsetX+360, m_fOffsetY+50);
			m_btnSelectDecompose.SetScale(320/m_btnSelectDecompose.contentSize.x, 100/m_btnSelectDecompose.contentSize.y);
			m_btnSelectDecompose.Clicked += OnSelectDecomposeButton_Clicked;
			m_btnSelectDecompose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose_button2");
			m_btnSelectDecompose.fontSize = 50;
			// Starts untouchable; OnHeroClicked enables it once at least one hero is selected.
			m_btnSelectDecompose.touchEnabled = false;
			AddChild(m_btnSelectDecompose);
		}

		if (m_btnBatchDecompose == null)
		{
			m_btnBatchDecompose = GLUIButton.Create();
			m_btnBatchDecompose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnBatchDecompose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnBatchDecompose.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnBatchDecompose.SetPosition(m_fOffsetX+30, m_fOffsetY+50);
			m_btnBatchDecompose.SetScale(320/m_btnBatchDecompose.contentSize.x, 100/m_btnBatchDecompose.contentSize.y);
			m_btnBatchDecompose.Clicked += OnBatchDecomposeButton_Clicked;
			m_btnBatchDecompose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose_button1");
			m_btnBatchDecompose.fontSize = 50;
			// The batch button does not depend on selection and stays touchable.
			m_btnBatchDecompose.touchEnabled = true;
			AddChild(m_btnBatchDecompose);
		}

		if(m_layerGoodsBar == null)
		{
			// Anchored by its top-left corner to the popup's top edge.
			m_layerGoodsBar = UILayerGoodsBar.Create();
			m_layerGoodsBar.SetPosition(0, kContentHeight);
			m_layerGoodsBar.SetAnchor(0, 1);
			AddChild(m_layerGoodsBar);
			m_layerGoodsBar.SetUnvisible(51);
		}

		if(m_labelTitle ==  null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0, 0.5f);
			m_labelTitle.SetPosition(80, kContentHeight-46);
			m_labelTitle.fontSize = 60;
			m_labelTitle.color = DGUTIL.ToColor("FFEE93");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose");
			AddChild(m_labelTitle);
		}

		if (m_labelNoHero == null)
		{
			m_labelNoHero = GLUILabel.Create();
			m_labelNoHero.SetAnchor(0.5f, 0.5f);
			m_labelNoHero.SetPosition(600, m_fOffsetY + 24+435);
			m_labelNoHero.fontSize = 60;
			m_labelNoHero.text = Singleton<SpecManager>.Instance.GetText_Value("ui_empty_inventory");
			m_labelNoHero.isOutline = true;
			m_labelNoHero.outlineColor = DGUTIL.ToColor("000000");
			m_labelNoHero.outlineOffset = 2;
			AddChild(m_labelNoHero);
		}

		if (m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();
			m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
			m_btnBack.SetAnchor(0.5f, 0.5f);
			m_btnBack.SetPosition(1823, 1033);
			m_btnBack.SetScale(100/m_btnBack.contentSize.x, 100/m_btnBack.contentSize.y);
			m_btnBack.Clicked += OnBackButtonClicked;
			m_btnBack.SetSound("btn_common_2");
			AddChild(m_btnBack);
		}
	}

	/// <summary>
	/// Rebuilds the grid from the player's current cards and resets the selection count, the
	/// projected total and the select-decompose button. The owner calls it after creation, and
	/// OnBatchDecompose_Completed calls it once every batch has been sent.
	/// </summary>
	public void InitBatchDecompose()
	{
		// Re-read from the player's inventory on every rebuild, so the count includes stones
		// gained from the last decompose.
		m_labelSoulStoneCount.text = string.Format("{0} : {1}", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose_des2"), MainApp.instance.GamePlayer.GetItemCount(98));

		m_nSelectedCount = 0;

		if (m_listHero.Count > 0)
		{
			// Walks backwards so removing an entry does not shift the indices still to visit;
			// thumbnails of cards the player no longer owns are destroyed, and the rest are kept
			// and deselected.
			for (int i = m_listHero.Count-1; i >=0; i--)
			{
				if (MainApp.instance.GamePlayer.IsUserCard(m_listHero[i].m_tCardData.nCardUID) == false)
				{
					m_layerHero.RemoveChild(m_listHero[i],true);
					m_listHero.Remove(m_listHero[i]);
				}
				else
				{
					m_listHero[i].SelectHero(false);
				}
			}
		}

		// Offers every owned card that IsAllFormationCard reports as outside all formations; cards
		// already shown are skipped by AddHeroList's UID check, so repeated calls do not create
		// duplicates.
		for (int i = 0; i < MainApp.instance.GamePlayer.listCardData.Count; i++)
		{
			bool bCardInBaseDungeonFormation = false;
			{
				bCardInBaseDungeonFormation = MainApp.instance.GamePlayer.IsAllFormationCard(MainApp.instance.GamePlayer.listCardData.Values[i].nCardUID, -1);

			}

			if (bCardInBaseDungeonFormation == false)
			{
				AddHeroList(MainApp.instance.GamePlayer.listCardData.Values[i], OnHeroClicked);
			}
		}

		// The empty-inventory label is shown only when no thumbnail remains.
		if (m_listHero.Count > 0)
			m_labelNoHero.visible = false;
		else
			m_labelNoHero.visible = true;

		m_btnSelectDecompose.touchEnabled = false;

		m_labelGetSoulStoneCount.text = string.Format("{0}", 0);

		SortHeroList();

		m_layerGoodsBar.InitGoodsBar();
	}

	/// <summary>
	/// Creates a thumbnail for one card and wires its button to xEvent. A null card is logged and
	/// ignored, and a UID already in the list returns early, so each UID appears at most once. The
	/// method sorts after every add, so adding N cards sorts N times.
	/// </summary>
	public void AddHeroList(STRUCT_CARDDATA tCardData, EventHandler xEvent = null)
	{
		if (tCardData == null)
		{
			Debug.Log(" AddHeroList ERROR ");
			return;
		}

		for (int i = 0; i < m_listHero.Count; i++)
		{
			if (m_listHero[i].m_tCardData.nCardUID == tCardData.nCardUID)
				return;
		}

		UIlayerHeroThumbnail hero = UIlayerHeroThumbnail.Create();
		hero.initLayer_HeroThumbnail(tCardData, false, 0, 98);
		m_listHero.Add(hero);

		hero.SetAnchor(0, 1);
		hero.SetButtonEvent(xEvent);

		m_layerHero.AddChild(hero);

		SortHeroList();
	}

	/// <summary>
	/// Orders the thumbnails by their CompareTo, then fills rows of m_nCountX from the top of
	/// m_layerHero. Every thumbnail is made visible first, so each one takes a grid slot.
	/// </summary>
	public void SortHeroList()
	{
		int iVisibleCount = m_listHero.Count;

		for (int i = 0; i < m_listHero.Count; i++)
		{
			m_listHero[i].visible = true;
		}

		m_listHero.Sort((UIlayerHeroThumbnail x, UIlayerHeroThumbnail y) => x.CompareTo(y));

		if(iVisibleCount > m_nCountX*3)
		{
			// More than 18 heroes: full rows of 230 plus 210 for the last row; e.g. 20 heroes
			// gives 230*((19)/6)+210 = 230*3+210 = 900.
			m_layerHero.SetContentSize(m_nSizeX*m_nCountX, m_nSizeY*((iVisibleCount-1)/m_nCountX)+m_nSizeY-20);
		}
		else
		{
			m_layerHero.SetContentSize(m_nSizeX*m_nCountX, 810f);
		}

		int iVisibleCount2 =0;
		for (int i = 0; i < m_listHero.Count; i++)
		{
			if (m_listHero[i].visible) {
				// Anchor is top-left, so y counts down from the layer's top edge: index i goes to
				// column i%6 and row i/6, e.g. index 7 with a 900-high layer lands at (200, 670).
				m_listHero[i].SetPosition(20 + 180*(iVisibleCount2%m_nCountX), m_layerHero.contentSize.y - 230*(iVisibleCount2/m_nCountX));
				iVisibleCount2++;
			}
		}
		
	}

	/// <summary>
	/// The sender is the thumbnail's inner button, so the thumbnail is reached through its parent.
	/// After toggling, the projected stones are recomputed over all selected heroes rather than
	/// adjusted by one.
	/// </summary>
	void OnHeroClicked(object sender, EventArgs e)
	{
		if (sender is GLUIButton)
		{
			GLUIButton btn = sender as GLUIButton;
			if (btn.parent != null && btn.parent is UIlayerHeroThumbnail)
			{
				if ((btn.parent as UIlayerHeroThumbnail).IsSelectedHero())
				{
					(btn.parent as UIlayerHeroThumbnail).SelectHero(false);

					// The button is turned off once the count drops to zero or below.
					m_nSelectedCount -= 1;
					if (m_nSelectedCount <= 0)
					{
						m_btnSelectDecompose.touchEnabled = false;
					}
				}
				else
				{
					(btn.parent as UIlayerHeroThumbnail).SelectHero(true);

					m_nSelectedCount += 1;
					m_btnSelectDecompose.touchEnabled = true;
				}

				int iTotalSoulStoneCount = 0;

				for (int i = 0; i < m_listHero.Count; i++)
				{
					if (m_listHero[i].IsSelectedHero())
					{
						// A hero grade with no enhance spec adds nothing to the total.
						SPEC_HEROENHANCE specEnhance = Singleton<SpecManager>.Instance.GetSpec_Enhance(m_listHero[i].m_tCardData.specHero.nHeroGrade);
						if (specEnhance != null)
						{
							// Each card yields the table entry for its card grade plus entry 0
							// times its compose count; e.g. if entry 2 is 10 and entry 0 is 3, a
							// grade-2 card composed twice gives 10 + 3*2 = 16.
							iTotalSoulStoneCount += (specEnhance.nDecomposeSoulStoneCount[m_listHero[i].m_tCardData.nCardGrade] + (specEnhance.nDecomposeSoulStoneCount[0]*m_listHero[i].m_tCardData.nCardComposeCount));
						}
					}
				}

				m_labelGetSoulStoneCount.text = string.Format("{0}", iTotalSoulStoneCount);

			}
		}
	}

	/// <summary>
	/// Polls the back key every frame: Escape on Android, Backspace on every other platform except
	/// iPhone. It acts only when the parent is a GLUIColorLayer and no visible child of it has a
	/// smaller z than this popup, then behaves like the back button and plays its sound.
	/// </summary>
	public void Update()
	{
		// 안드로이드 뒤로 버튼 처리
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(parent is GLUIColorLayer)
				{
					GLUIColorLayer parentColor = parent as GLUIColorLayer;
					for(int i = 0; i < parentColor.childrenCount; i++)
					{
						// The comparison is strict, so this popup, as one of the parent's
						// children, never blocks itself.
						if(parentColor.ChildAt(i).visible && transform.position.z > parentColor.ChildAt(i).transform.position.z) return;
					}
					OnBackButtonClicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(Input.GetKeyUp(KeyCode.Backspace))
			{
				if(parent is GLUIColorLayer)
				{
					GLUIColorLayer parentColor = parent as GLUIColorLayer;

					for(int i = 0; i < parentColor.childrenCount; i++)
					{
						if(parentColor.ChildAt(i).visible && transform.position.z > parentColor.ChildAt(i).transform.position.z) return;
					}
					OnBackButtonClicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}

	/// <summary>
	/// Queues every listed hero whose hero grade is 3 or below, selected or not, then sends the
	/// first batch of at most 50.
	/// </summary>
	void OnBatchDecomposeButton_Clicked(object sender, EventArgs e)
	{
		string strDecomposeList = string.Empty;
		for (int i = 0; i < m_listHero.Count; i++)
		{
			if (m_listHero[i].m_tCardData.specHero.nHeroGrade <= 3)
			{
				strDecomposeList = string.Format("{0}{1};", strDecomposeList, m_listHero[i].m_tCardData.nCardUID);
			}
		}

		string strBatchList = GetSendDecomposeUIDList(strDecomposeList);

		SendBatchDecomposeCommand(strBatchList);
	}

	/// <summary>
	/// Queues only the selected heroes, then sends the first batch of at most 50.
	/// </summary>
	void OnSelectDecomposeButton_Clicked(object sender, EventArgs e)
	{
		string strDecomposeList = string.Empty;

		for (int i = 0; i < m_listHero.Count; i++)
		{
			if (m_listHero[i].IsSelectedHero() == true)
			{
				strDecomposeList = string.Format("{0}{1};", strDecomposeList, m_listHero[i].m_tCardData.nCardUID);
			}
		}

		string strBatchList = GetSendDecomposeUIDList(strDecomposeList);

		SendBatchDecomposeCommand(strBatchList);
	}

	/// <summary>
	/// Returns the first 50 entries of a 'uid;uid;' string in the same format and overwrites
	/// m_strDecomposeList with the rest. The empty piece after the trailing ';' is dropped.
	/// Example: 120 UIDs return 50 and leave 70; the next call returns 50 and leaves 20; the one
	/// after returns 20 and leaves an empty string. Empty input returns an empty string.
	/// </summary>
	public string GetSendDecomposeUIDList(string strTotalDecomposeList)
	{
		string[] strcardList = strTotalDecomposeList.Split(new char[] {';'});

		string strSendDecomposeList = string.Empty;
		string strRestDecomposeList = string.Empty; // 최대 50개 분해 

		for (int i = 0; i < strcardList.Length; i++)
		{
			if (strcardList[i] != string.Empty)
			{
				if (i < 50)
				{
					strSendDecomposeList = string.Format("{0}{1};", strSendDecomposeList, strcardList[i]);
				}
				else
				{
					strRestDecomposeList = string.Format("{0}{1};", strRestDecomposeList, strcardList[i]);
				}
			}

		}

		m_strDecomposeList = strRestDecomposeList;

		return strSendDecomposeList;
	}

	/// <summary>
	/// An empty list sends no request, so pressing a button with nothing to decompose does nothing.
	/// </summary>
	public void SendBatchDecomposeCommand(string strDecomposeList)
	{
		if (strDecomposeList != string.Empty) // not select
		{
			HEROCardBatchDecomposeCommand command = new HEROCardBatchDecomposeCommand();
			command.strCardUIDList = strDecomposeList;
			command.Completed += OnBatchDecompose_Completed;
			command.Send();
		}
	}

	/// <summary>
	/// On success, plays the effect, then either sends the next batch from m_strDecomposeList or,
	/// when nothing is left, rebuilds the grid. On any other result it only logs, so no further
	/// batch is sent and the grid is not rebuilt.
	/// </summary>
	void OnBatchDecompose_Completed(object sender, EventArgs e)
	{
		HEROCardBatchDecomposeCommand command = (HEROCardBatchDecomposeCommand)sender;
		Response response = command.response;
		HEROCardBatchDecomposeResponse result = response as HEROCardBatchDecomposeResponse;

		if(result.strSuccess == "true")
		{
			Singleton<DGFXManager>.Instance.PlayFX("ui_hero_decompose_1", new Vector2(kContentWidth/2, kContentHeight/2), false);

			if (m_strDecomposeList != string.Empty)
			{
				string strBatchList = GetSendDecomposeUIDList(m_strDecomposeList);

				SendBatchDecomposeCommand(strBatchList);
			}
			else // 초기화 
			{
				InitBatchDecompose();
			}
		}
		else
		{
			Debug.Log("error");
		}
	}

	/// <summary>
	/// Closes this popup and reopens the hero screen.
	/// </summary>
	void OnBackButtonClicked(object sender, EventArgs e)
	{
		Close(10);
		MainApp.instance.GamePlayer.OpenHero();

	}

	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		// Makes this popup visible again when the closing sender is a GLUIPopup.
		if(sender is GLUIPopup) visible = true;
	}

	/// <summary>
	/// Callers then call InitBatchDecompose to fill the grid.
	/// </summary>
	public static UIHeroBatchDecompose Create()
	{
		return GLUtil.CreateComponent<UIHeroBatchDecompose>();
	}
}
