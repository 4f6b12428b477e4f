/*
 * Builds a fixed 130 by 130 tile that shows one goods entry as a background frame, an optional
 * thumbnail and an outlined count label. OnAwake creates the child sprites and the label once, and
 * initLayer_GoodsIcon must run after it because it uses them without null checks.
 * initLayer_GoodsIcon chooses the frames and the number by goods type, looking up hero and item
 * data through SpecManager and sprite sheets through TK2DSCManager. A tile can be set up again by
 * calling initLayer_GoodsIcon with new values.
 */
using UnityEngine;
using System;
using System.IO;

public class UILayerGoodsIcon : GLUILayer
{
	
   	public const int kContentWidth  = 130;
	public const int kContentHeight = 130;	
	
	GLUISprite m_sprMainBG = null;
	GLUISprite m_sprThumbnail = null;
	GLUISprite m_sprBoard = null;
	GLUILabel m_labelCount = null;
	
	/// <summary>
	/// Set only when a hero or item lookup succeeds; the other branches keep whatever values were
	/// stored before.
	/// </summary>
	int m_nGoodsType = 0;	
	int m_nGoodsValue = 0;
	int m_nGoodsCount = 0;
	
	
	
	protected override void OnAwake()
	{
		base.OnAwake();

		// Comes before the children are built, because their position and scale are read from
		// contentSize.
		SetContentSize(kContentWidth, kContentHeight);
		
		m_nGoodsType = 0;
		m_nGoodsValue = 0;

		if(m_sprMainBG == null)
		{
			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
			// Stretches any frame to fill the tile; for example, a 65 by 65 frame gets a scale of
			// 2 on each axis to cover 130 by 130.
			m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
			
			AddChild(m_sprMainBG);
		}
		
		if(m_sprThumbnail == null)
		{
			m_sprThumbnail = GLUISprite.Create();
			AddChild(m_sprThumbnail);
		}
		
		if(m_sprBoard == null)
		{
			m_sprBoard = GLUISprite.Create();
			
			AddChild(m_sprBoard);
		}
		
		
		if(m_labelCount == null)
		{
			m_labelCount = GLUILabel.Create();
			// The x value of 65 is half of kContentWidth, so with anchor (0.5, 0) the label is
			// centred horizontally and its bottom edge sits 5 units up.
			m_labelCount.SetPosition(65f, 5f);
			m_labelCount.SetAnchor(0.5f, 0.0f);
			m_labelCount.fontSize = 35;
			m_labelCount.color = DGUTIL.ToColor("FFFFFF");
			m_labelCount.isOutline = true;
			m_labelCount.outlineColor = DGUTIL.ToColor("000000");
			m_labelCount.outlineOffset = 2.0f;
			AddChild(m_labelCount);
			
			// Stays hidden until initLayer_GoodsIcon has a count to show.
			m_labelCount.visible = false;
		}
	}
	
	public void initLayer_GoodsIcon(int nGoodsType, int nGoodsValue, int nGoodsCount)
	{
		// The thumbnail and count label are hidden first, so a reused tile shows no leftover
		// picture or number. Only the branches that have something to show turn them back on.
		m_sprThumbnail.visible = false;
		m_labelCount.visible = false;
		
		// If the hero lookup fails or returns ID 0, the background keeps its previous frame and
		// the tile shows no thumbnail.
		if (nGoodsType == DGDEFINE.GOODS_TYPE_HEROCARD)
		{
			SPEC_HERO heroData = Singleton<SpecManager>.Instance.GetSpec_Hero(nGoodsValue);
			if(heroData != null && heroData.nHeroID != 0) 
			{
				m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_thumb_grade_{0}", heroData.nHeroGrade));
				m_sprMainBG.SetAnchor(0.5f, 0.5f);
				m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
				m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
				
				m_sprThumbnail.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", heroData.strHeroThumbFolder)), heroData.strHeroThumb);
				// Scales to a fixed 130 on each axis rather than to contentSize, which matches
				// only while kContentWidth and kContentHeight stay 130.
				m_sprThumbnail.SetScale(130f / m_sprThumbnail.contentSize.x, 130f / m_sprThumbnail.contentSize.y);
				m_sprThumbnail.visible = true;

				m_nGoodsType = nGoodsType;
				m_nGoodsValue = nGoodsValue;
				
				// Clears the text, but the label was already hidden above.
				m_labelCount.text = string.Empty;
			}
		} else if (nGoodsType == DGDEFINE.GOODS_TYPE_ITEM)
		{
			SPEC_ITEM itemData = Singleton<SpecManager>.Instance.GetSpec_Item(nGoodsValue);
			
			if(itemData != null && itemData.nItemID != 0) {
				
				m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_thumb_grade_{0}", itemData.nGrade));
				m_sprMainBG.SetAnchor(0.5f, 0.5f);
				m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
				m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
				
				string strThumb = itemData.strImageName;
				// The thumbnail is set only when the name exists in the SCItem sheet; otherwise
				// the item shows just its grade background.
				if (Singleton<TK2DSCManager>.Instance.IsValidSpriteName("SCItem", strThumb))
				{
					m_sprThumbnail.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCItem"), strThumb);
					m_sprThumbnail.SetScale(130f / m_sprThumbnail.contentSize.x, 130f / m_sprThumbnail.contentSize.y);
					m_sprThumbnail.visible = true;
				}
				
				m_nGoodsType = nGoodsType;
				m_nGoodsValue = nGoodsValue;
				
				// A count of zero or less leaves the label hidden.
				if (nGoodsCount > 0)
				{
					m_labelCount.visible = true;
					m_labelCount.text = string.Format("{0}", nGoodsCount);
				}
			}
		}
		else if(nGoodsType < 5000)
		{
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeRewardIconString(nGoodsType));
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
			m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
			
			if (nGoodsValue > 0)
			{
				m_labelCount.visible = true;
				m_labelCount.text = string.Format("{0}", nGoodsValue);
			}
		}
		else
		{
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeRewardIconString(nGoodsType));
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
			m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
			
			if (nGoodsCount > 0)
			{
				m_labelCount.visible = true;
				m_labelCount.text = string.Format("{0}", nGoodsCount);
			}
		}
	}
	
	void OnDetailButton_Clicked(System.Object sender, EventArgs e)
	{
	}
	
	/// <summary>
	/// The new keyword hides the base Create, so this call returns the component typed as
	/// UILayerGoodsIcon.
	/// </summary>
	public static new UILayerGoodsIcon Create()
    {
        return GLUtil.CreateComponent<UILayerGoodsIcon>();
    }
 }
