/*
 * Draws a 130 by 130 thumbnail tile for a hero or an item: a grade-specific background frame, a
 * centred picture and, for items, a "+n" enhance badge. OnAwake builds the three children with a
 * placeholder background and a hidden badge. initLayer_SimpleInfo later fills them from the spec
 * tables, using a data type code of 1 for heroes and 2 for items.
 */
using System;
using UnityEngine;
using LitJson;

public class UILayerSimpleInfo : GLUILayer
{
	public const int kContentWidth = 130;
	public const int kContentHeight = 130;
	
	GLUISprite m_sprMainBG;
	GLUISprite m_sprThumbnail;
	GLUILabel m_labelEnhanceCount;
	
	int m_nDataType;
	int m_nDataID;
	
	public static UILayerSimpleInfo Create()
	{
		return GLUtil.CreateComponent<UILayerSimpleInfo>();
	}

	protected override void OnAwake ()
	{
		base.OnAwake ();
		
		SetContentSize (kContentWidth, kContentHeight);
		// A type and ID of zero mark the tile as not yet filled; they change only when
		// initLayer_SimpleInfo finds a valid spec.
		m_nDataType = 0;
		m_nDataID = 0;
		
		if (m_sprMainBG == null)
		{
			m_sprMainBG = GLUISprite.Create ();
			m_sprMainBG.SetSpriteFrame (TK2DSCManager.Instance.GetData ("SCDGCommon"), "BG_darkgray");
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition (contentSize.x / 2f, contentSize.y / 2f);
			m_sprMainBG.SetScale (contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
			AddChild (m_sprMainBG);
		}

		if (m_sprThumbnail == null)
		{
			m_sprThumbnail = GLUISprite.Create();
			m_sprThumbnail.SetAnchor(0.5f, 0.5f);
			m_sprThumbnail.SetPosition (contentSize.x / 2f, contentSize.y / 2f);
			AddChild(m_sprThumbnail);
		}
		
		if (m_labelEnhanceCount == null)
		{
			m_labelEnhanceCount = GLUILabel.Create();
			// Anchored at its top-right corner at (120, 120), so the badge sits 10 units in from
			// the tile's top-right corner.
			m_labelEnhanceCount.SetPosition (120f, 120f);
			m_labelEnhanceCount.SetAnchor (1f, 1f);
			m_labelEnhanceCount.fontSize = 30;
			m_labelEnhanceCount.color = DGUTIL.ToColor("FFFFFF");
			m_labelEnhanceCount.text = "+1";
			m_labelEnhanceCount.isOutline = true;
			m_labelEnhanceCount.outlineColor = DGUTIL.ToColor("000000");
			m_labelEnhanceCount.outlineOffset = 2f;
			AddChild(m_labelEnhanceCount);
			m_labelEnhanceCount.visible = false;
		}
	}
	
	/// <summary>
	/// Any other type, a missing spec or a spec whose ID is 0 leaves the tile exactly as it was.
	/// </summary>
	public void initLayer_SimpleInfo(int nDataType, int nDataID)
	{
		if (nDataType == 1)
		{
			SPEC_HERO tHeroData = SpecManager.Instance.GetSpec_Hero(nDataID);

			if (tHeroData != null && tHeroData.nHeroID != 0)
			{
				m_sprMainBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), string.Format("sprite_thumb_grade_{0}", tHeroData.nHeroGrade));
				m_sprMainBG.SetAnchor(0.5f, 0.5f);
				m_sprMainBG.SetPosition (contentSize.x / 2f, contentSize.y / 2f);
				// The grade frame may differ in native size from the placeholder, so it is
				// rescaled to fill the tile again.
				m_sprMainBG.SetScale (contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);

				// The atlas name is built as "SC" followed by the hero's thumbnail folder.
				m_sprThumbnail.SetSpriteFrame(TK2DSCManager.Instance.GetData(string.Format("SC{0}", tHeroData.strHeroThumbFolder)), tHeroData.strHeroThumb);
				m_sprThumbnail.SetAnchor(0.5f, 0.5f);
				m_sprThumbnail.SetPosition (contentSize.x / 2f, contentSize.y / 2f);
				// Scaling to 114 by 114 leaves an 8-unit border of the grade background showing on
				// each side of the 130-unit tile.
				m_sprThumbnail.SetScale (114f / m_sprThumbnail.contentSize.x, 114f / m_sprThumbnail.contentSize.y);

				m_nDataType = nDataType;
				m_nDataID = nDataID;
			}
		}
		else if (nDataType == 2)
		{
			SPEC_ITEM tItemData = SpecManager.Instance.GetSpec_Item(nDataID);
			
			if (tItemData != null && tItemData.nItemID != 0)
			{
				m_sprMainBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), string.Format("sprite_thumb_grade_{0}", tItemData.nGrade));
				m_sprMainBG.SetAnchor(0.5f, 0.5f);
				m_sprMainBG.SetPosition (contentSize.x / 2f, contentSize.y / 2f);
				m_sprMainBG.SetScale (contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);

				string strItemSpriteName = tItemData.strImageName;
				
				// If the item's sprite name is not in the item atlas, the thumbnail keeps whatever
				// frame it had before.
				if (TK2DSCManager.Instance.IsValidSpriteName("SCItem", strItemSpriteName))
				{	// 스프라이트 확인
					m_sprThumbnail.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCItem"), strItemSpriteName);
					m_sprThumbnail.SetAnchor(0.5f, 0.5f);
					m_sprThumbnail.SetPosition (contentSize.x / 2f, contentSize.y / 2f);
					m_sprThumbnail.SetScale (114f / m_sprThumbnail.contentSize.x, 114f / m_sprThumbnail.contentSize.y);
				}
	
				m_nDataType = nDataType;
				m_nDataID = nDataID;
				
				// The badge is hidden first so a tile reused for an unenhanced item drops it; an
				// enhance level of 3 shows "+3".
				m_labelEnhanceCount.visible = false;
				if (tItemData.nEnhance > 0)
				{
					m_labelEnhanceCount.visible = true;
					m_labelEnhanceCount.text = string.Format("+{0}", tItemData.nEnhance);
				}
			}
		}
	}
	
	void OnDetailButton_Clicked(object sender, EventArgs e)
	{
	}
	
}
