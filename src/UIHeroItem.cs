/*
 * Shows the player's stored items as a full-screen popup. OnAwake builds the fixed layout:
 * background, board, stone inventory scroll layer, goods bar, title, back button and an empty-box
 * label. InitHeroItem must then be called to fill the scroll layer from the player's item list and
 * to decide whether the empty label shows. UIHeroMain uses it in this order: create, InitHeroItem,
 * then Open. The on-screen back button and the platform back key both end in OnBackButtonClicked.
 */
using UnityEngine;

#region UIHeroItem
public class UIHeroItem : GLUIPopup
{
	#region member
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	private UILayerGoodsBar	m_layerGoodsBar;

	private GLUILabel 		m_labelTitle;

	// 버튼
	private GLUIButton m_btnBack;

	private GLUILabel m_labelNoItem;

	private UIScrollLayerStoneInventory	m_scrollStoneInventory;
	#endregion

	#region method
	protected override void OnAwake()
	{
		base.OnAwake();

		name = "hero_item";

		// A centered anchor plus half the virtual screen size puts the popup's middle at the
		// screen's middle.
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

		GLUISprite BackGround = GLUISprite.Create();
		BackGround.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
		// Stretches the background to exactly 1920 by 1080 whatever its source size; for example,
		// a 960-wide sprite gets an x scale of 1920/960 = 2.
		BackGround.SetScale((float)kContentWidth / BackGround.contentSize.x, (float)kContentHeight / BackGround.contentSize.y);
		AddChild(BackGround);

		GLUISprite sprBoard = GLUISprite.Create();
		sprBoard.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
		// Stretches the board to 1860 by 920 from (30,30), leaving a 30-unit margin on both sides
		// of the 1920-wide popup.
		sprBoard.SetScale(1860 / sprBoard.contentSize.x, 920 / sprBoard.contentSize.y);
		sprBoard.SetPosition(30, 30);
		AddChild(sprBoard);

		// Each widget kept in a field is built only while that field is still null, so none of
		// them is added twice.
		if(m_scrollStoneInventory == null)
		{
			m_scrollStoneInventory = UIScrollLayerStoneInventory.Create();
			m_scrollStoneInventory.SetPosition(50, 40);
			AddChild(m_scrollStoneInventory);
		}

		if (m_layerGoodsBar == null)
		{
			m_layerGoodsBar = UILayerGoodsBar.Create();
			// Anchor (0,1) at y 1080 pins the bar's top-left corner to the popup's top edge.
			m_layerGoodsBar.SetPosition(0, 1080);
			m_layerGoodsBar.SetAnchor(0, 1);
			AddChild(m_layerGoodsBar);
			m_layerGoodsBar.SetUnvisible(51);
		}

		if (m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0, 0.5f);
			m_labelTitle.SetPosition(80, 1034);
			m_labelTitle.fontSize = 60;
			m_labelTitle.color = DGUTIL.ToColor("FFEE93");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_inventory");
			AddChild(m_labelTitle);
		}


		if (m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();
			m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
			m_btnBack.SetAnchor(0.5f, 0.5f);
			m_btnBack.SetPosition(1823, 1033);
			// Scales the back button to a 100 by 100 box whatever its sprite size.
			m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
			m_btnBack.Clicked += this.OnBackButtonClicked;
			m_btnBack.SetSound("btn_common_2");
			AddChild(m_btnBack);
		}

		if(m_labelNoItem == null)
		{
			m_labelNoItem = GLUILabel.Create();
			m_labelNoItem.SetAnchor(0.5f, 0.5f);
			// Centers the label horizontally: contentSize.x is 1920 here, so x is 960.
			m_labelNoItem.SetPosition(contentSize.x/2, 460);
			m_labelNoItem.fontSize = 60;
			m_labelNoItem.text = Singleton<SpecManager>.Instance.GetText_Value("ui_empty_itembox");
			m_labelNoItem.isOutline = true;
			m_labelNoItem.outlineColor = DGUTIL.ToColor("000000");
			m_labelNoItem.outlineOffset = 2.0f;
			AddChild(m_labelNoItem);
		}
	}

	/// <summary>
	/// Adds every entry of the player's item list to the scroll layer and then initializes it; call
	/// this after Create and before Open.
	/// </summary>
	public void InitHeroItem()
	{
		for (int i = 0; i < MainApp.instance.GamePlayer.listItemData.Count; i++)
		{
			m_scrollStoneInventory.AddStone_Inventory(MainApp.instance.GamePlayer.listItemData.Values[i]);
		}

		// The empty-box label shows only when the list has no entries; otherwise the scroll layer
		// fills the board.
		if (MainApp.instance.GamePlayer.listItemData.Count == 0)
		{
			m_labelNoItem.visible = true;
		}
		else
		{
			m_labelNoItem.visible = false;
		}

		// Runs only after every item has been added, so the layer is initialized with the full
		// set.
		m_scrollStoneInventory.InitLayer_StoneInventory();
		m_layerGoodsBar.InitGoodsBar();
	}

	/// <summary>
	/// Maps the platform back key to the back button: Escape on Android, and Backspace on any other
	/// platform except iPhone. It acts only when the parent is a GLUIColorLayer.
	/// </summary>
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape) && this.parent is GLUIColorLayer)
			{
				GLUIColorLayer colorLayer = (parent as GLUIColorLayer);
				for (int i = 0; i < colorLayer.childrenCount; i++)
				{
					// A visible child of the layer with a smaller z than this popup makes the
					// method return without closing, and hidden ones are skipped. This popup is
					// itself one of the children, but z > z is false, so it never blocks itself.
					if(colorLayer.ChildAt(i).visible == false) continue;

					if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
					{
						return;
					}
				}

				OnBackButtonClicked(null, null);
				AudioManager.instance.PlaySfx("btn_common_2");
			}
		}
		else if (Application.platform != RuntimePlatform.IPhonePlayer && Input.GetKeyUp(KeyCode.Backspace) && this.parent is GLUIColorLayer)
		{
			GLUIColorLayer colorLayer = (parent as GLUIColorLayer);
			for (int i = 0; i < colorLayer.childrenCount; i++)
			{
				if(colorLayer.ChildAt(i).visible == false) continue;

				if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
				{
					return;
				}
			}

			OnBackButtonClicked(null, null);
			AudioManager.instance.PlaySfx("btn_common_2");
		}
	}

	private void OnBackButtonClicked(System.Object sender, System.EventArgs e)
	{
		// Closes at once, passing 10 to Close, without the slide-out animation.
		Close(10);
	}

	private void OnCloseAniFinished(System.Object sender, System.EventArgs e)
	{
		Close(10);
	}

	private void OnCloseButton_Clicked(System.Object sender, System.EventArgs e)
	{
		// Slides the popup left by one full virtual screen width over 0.2 seconds, and closing
		// waits for the Finished event.
		GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		action.Finished += this.OnCloseAniFinished;
		RunAction(action);
	}

	private void OnSubPopup_Closed(System.Object sender, System.EventArgs e)
	{
		// Shows this popup again when the sender of the close event is a popup.
		if (sender is GLUIPopup)
		{
			visible = true;
		}
	}

	#endregion

	#region static method
	// 생성
	public static UIHeroItem Create()
		{
			return GLUtil.CreateComponent<UIHeroItem>();
		}
	#endregion
}
#endregion
