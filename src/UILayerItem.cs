/*
 * Draws one 160 by 210 item tile with a grade background, item image, name and count, and can add
 * a transparent full-tile button that opens an item info popup. OnAwake builds the widgets;
 * initLayer_Item fills them and stores the item that OnItemClicked and CompareTo read.
 */
using UnityEngine;

public class UILayerItem : GLUILayer
{
	// Content
	public const int kContentWidth = 160;
	public const int kContentHeight = 210;
	
	private GLUISprite m_sprBG;
	private GLUISprite m_sprItem;
	private GLUILabel m_labelItemName;
	private GLUILabel m_labelCount;
	
	public STRUCT_ITEM m_tItem;
	public GLUIButton m_btnEvent;
	/**
	 * Constructor
	 */
	public UILayerItem() : base()
	{
		
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(160, 210);
		
		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			AddChild(m_sprBG);
		}
		
		if(m_sprItem == null)
		{
			m_sprItem = GLUISprite.Create();
			// Anchor (0.5, 0) puts the image's bottom centre at x 80, the middle of the 160-wide
			// tile.
			m_sprItem.SetAnchor(0.5f, 0);
			m_sprItem.SetPosition(80, 65);
			AddChild(m_sprItem);
		}
		
		if(m_labelItemName == null)
		{
			m_labelItemName = GLUILabel.Create();
			m_labelItemName.SetPosition(80, 32);
			m_labelItemName.alignment = TextAlignment.Center;
			m_labelItemName.SetAnchor(0.5f, 0.5f);
			m_labelItemName.fontSize = 32;
			AddChild(m_labelItemName);
		}
		
		if(m_labelCount == null)
		{
			m_labelCount = GLUILabel.Create();
			m_labelCount.SetPosition(142, 75);
			// Anchor (1, 0) makes (142, 75) the count's bottom-right corner, so longer numbers
			// grow leftward.
			m_labelCount.SetAnchor(1, 0);
			m_labelCount.font = DGUTIL.CommonFont("CWCL");
			m_labelCount.fontSize = 25;
			m_labelCount.color = DGUTIL.ToColor("ffffff");
			AddChild(m_labelCount);
		}
	}
	
	public void initLayer_Item(STRUCT_ITEM tItem, bool bAbleClick = false)
	{
		if(tItem != null){
			m_tItem = tItem;
			
			// The background frame name carries the grade, so grade 3 picks sprite_thumb_card_3.
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_thumb_card_{0}", tItem.specItem.nGrade));
			
			m_sprItem.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCItem"), tItem.specItem.strImageName);
			
			m_labelItemName.text = DGUTIL.StringResize(Singleton<SpecManager>.Instance.GetText_Value(tItem.specItem.strTitleTextID), 5);
			m_labelItemName.color = DGDEFINE.GetItemGradeColor(tItem.specItem.nGrade);
			
			m_labelCount.text = tItem.nItemCount.ToString();
			
			if(bAbleClick){
				// Created once; later calls with true reuse it, and calls with false leave it in
				// place.
				if(m_btnEvent == null){
					m_btnEvent = GLUIButton.Create();
					m_btnEvent.SetRegularSpriteFrame((int)GLUIButton.ButtonState.Up, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
					// Sizing the button to the tile's 160 by 210 makes the whole tile clickable.
					m_btnEvent.SetContentSize(contentSize.x, contentSize.y);
					m_btnEvent.Clicked += OnItemClicked;
					AddChild(m_btnEvent);
				}
			}
		}
	}
	
	private void OnItemClicked (object sender, System.EventArgs e)
	{
		var popupItemInfo = UIPopupItemInfo.Create();
		popupItemInfo.InitItemInfoPopup(m_tItem);
		popupItemInfo.Open();
	}
	
	/// <summary>
	/// Changes only the shown count; m_tItem keeps its own nItemCount.
	/// </summary>
	public void SetItemCount(int nCount)
	{
		m_labelCount.text = nCount.ToString();
	}
	
	/// <summary>
	/// Orders by grade descending, then item ID ascending: grade 5 sorts before grade 3, and of two
	/// grade 3 items with IDs 10 and 20, the one with 10 returns -1. A null other gives 0.
	/// </summary>
	public virtual int CompareTo(UILayerItem other)
    {
		if(other == null)
		{
			return 0;
		}
		
        if (m_tItem.specItem.nGrade > other.m_tItem.specItem.nGrade)
            return -1;
		
        if (m_tItem.specItem.nGrade < other.m_tItem.specItem.nGrade)
            return 1;
		
        if (m_tItem.specItem.nItemID < other.m_tItem.specItem.nItemID)
            return -1;
		
        return 1;
    }
	
	public static UILayerItem Create()
	{
		return GLUtil.CreateComponent<UILayerItem>();
	}
}
