/*
 * Draws one hero card, or an empty slot, as a tile and keeps the tile's own state for the screens
 * that list cards. OnAwake makes each child once, adds the transparent event button last and then
 * shows an empty slot. The target mark is set on every fill. Selection, the formation badge, the
 * tint and the drag flag are set by callers and stay across cards, except that an empty slot
 * clears selection and badge. Update hands the tile to a UIHeroFormation parent while a drag is
 * allowed and the button is held, and CompareTo gives the sort order for tile lists.
 */
using UnityEngine;
using System;

/// <summary>
/// Hero card tile, 160x210: grade background, hero thumbnail, stars, compose count and name. A
/// transparent button over the tile carries the card as userData and reports taps to the handler
/// given to SetButtonEvent. A null card shows an empty slot.
/// </summary>
public class UIlayerHeroThumbnail : GLUILayer
{
	public const int kContentWidth = 160;
	public const int kContentHeight = 210;

	/// <summary>
	/// Also given to the event button as userData, so a click handler can read the card from the
	/// sender; null for an empty slot.
	/// </summary>
	public STRUCT_CARDDATA m_tCardData;

	private GLUISprite m_sprBG;
	private GLUISprite m_sprTarget;
	private GLUISprite m_sprHero;
	private UILayerHeroStar m_layerStars;
	private GLUILabel m_labelComposeCount;
	private GLUILabel m_labelHeroName;
	private UILayerMiniStateBoard m_layerOrder;
	private GLUISprite m_sprSelect;
	private GLUIButton m_btnEvent;

	private bool m_bSelected = false;
	private bool m_bDragFlag = false;
	/// <summary>
	/// 0 is no formation, 1 the player's formation and 2 a friend's card, as SetOrderIndex takes
	/// it; CompareTo sorts by this first.
	/// </summary>
	private int m_nOrderIndex = 0;
	private Color m_tColor = Color.white;

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);

		if (m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			AddChild(m_sprBG);
		}

		if (m_sprTarget == null)
		{
			m_sprTarget = GLUISprite.Create();
			m_sprTarget.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_prop_press");
			m_sprTarget.SetScale(kContentWidth / m_sprTarget.contentSize.x, kContentHeight / m_sprTarget.contentSize.y);
			m_sprTarget.visible = false;
			AddChild(m_sprTarget);
		}

		if (m_sprHero == null)
		{
			m_sprHero = GLUISprite.Create();
			m_sprHero.SetAnchor(0.5f, 0.0f);
			// The bottom-centre anchor at x 80, half the tile width, centres the hero and stands
			// it 50 up, above the name row at y 28.
			m_sprHero.SetPosition(80, 50);
			AddChild(m_sprHero);
		}

		if (m_layerStars == null)
		{
			m_layerStars = UILayerHeroStar.Create();
			m_layerStars.SetScale(0.5f, 0.5f);
			AddChild(m_layerStars);
		}

		if (m_labelComposeCount == null)
		{
			m_labelComposeCount = GLUILabel.Create();
			m_labelComposeCount.SetAnchor(1.0f, 1.0f);
			m_labelComposeCount.SetPosition(152, 205);
			m_labelComposeCount.fontSize = 28;
			m_labelComposeCount.color = DGUTIL.ToColor("ffffff");
			m_labelComposeCount.isOutline = true;
			m_labelComposeCount.outlineColor = DGUTIL.ToColor("000000");
			m_labelComposeCount.outlineOffset = 2.0f;
			AddChild(m_labelComposeCount);
		}

		if (m_labelHeroName == null)
		{
			m_labelHeroName = GLUILabel.Create();
			m_labelHeroName.alignment = TextAlignment.Center;
			m_labelHeroName.SetAnchor(0.5f, 0.5f);
			m_labelHeroName.SetPosition(80, 28);
			m_labelHeroName.fontSize = 24;
			AddChild(m_labelHeroName);
		}

		if (m_layerOrder == null)
		{
			m_layerOrder = UILayerMiniStateBoard.Create();
			m_layerOrder.SetAnchor(0.0f, 1.0f);
			m_layerOrder.SetPosition(4, 206);
			m_layerOrder.visible = false;
			AddChild(m_layerOrder);
		}

		if (m_sprSelect == null)
		{
			m_sprSelect = GLUISprite.Create();
			m_sprSelect.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_check");
			m_sprSelect.SetScale(60 / m_sprSelect.contentSize.x, 60 / m_sprSelect.contentSize.y);
			m_sprSelect.SetAnchor(1.0f, 1.0f);
			m_sprSelect.SetPosition(160, 160);
			m_sprSelect.visible = false;
			AddChild(m_sprSelect);
		}

		if (m_btnEvent == null)
		{
			m_btnEvent = GLUIButton.Create();
			m_btnEvent.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
			m_btnEvent.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
			m_btnEvent.SetContentSize(kContentWidth, kContentHeight);
			m_btnEvent.SetSound("btn_hero_1");
			AddChild(m_btnEvent);
		}

		// Runs after every child exists, since the fill touches each of them, so a new tile starts
		// as an empty slot.
		initLayer_HeroThumbnail(null);
	}

	public void Update()
	{
		// A drag starts while the pressed button of a draggable tile is held on the formation screen.
		if (m_bDragFlag == false || m_tCardData == null)
		{
			return;
		}

		// Only the direct parent is checked. The call repeats on every frame that the button stays
		// pressed and OnClickedAble allows it, so UIHeroFormation can receive one press on several
		// frames.
		if (m_btnEvent.state == GLUIButton.kState_HightLight && parent is UIHeroFormation && (parent as UIHeroFormation).OnClickedAble())
		{
			(parent as UIHeroFormation).OnClickedObject(this);
		}
	}

	/// <summary>
	/// bTargetHero marks the card being replaced. The formation index and type are the callers'
	/// context; the tile looks the same for each.
	/// </summary>
	public void initLayer_HeroThumbnail(STRUCT_CARDDATA tCardData, bool bTargetHero = false, int nFormationIndex = 0, int nFormationType = 98)
	{
		m_tCardData = tCardData;
		// The card, userData and target mark are set before the empty check, so an empty slot's
		// button carries null and can still show the target mark.
		m_btnEvent.userData = tCardData;
		InitTargetFlag(bTargetHero);

		// A card without a spec or with hero ID 0 is shown as empty too, and the tint from
		// nodeColorRGB is kept.
		if (tCardData == null || tCardData.specHero == null || tCardData.specHero.nHeroID == 0)
		{
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_thumb_card");
			m_sprBG.SetScale(kContentWidth / m_sprBG.contentSize.x, kContentHeight / m_sprBG.contentSize.y);
			m_sprHero.visible = false;
			m_layerStars.visible = false;
			m_labelComposeCount.visible = false;
			m_labelHeroName.text = string.Empty;
			SelectHero(false);
			SetOrderIndex(0, false);
			return;
		}

		SPEC_HERO specHero = tCardData.specHero;

		// A hero of grade 3 gets the frame "sprite_thumb_card_3"; the hero picture comes from the
		// atlas named "SC" plus its thumb folder.
		m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_thumb_card_{0}", specHero.nHeroGrade));
		m_sprBG.SetScale(kContentWidth / m_sprBG.contentSize.x, kContentHeight / m_sprBG.contentSize.y);

		m_sprHero.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", specHero.strHeroThumbFolder)), specHero.strHeroThumb);
		m_sprHero.SetScale(140f / m_sprHero.contentSize.x, 140f / m_sprHero.contentSize.y);
		m_sprHero.visible = true;

		m_layerStars.initLayer(tCardData.nCardGrade);
		m_layerStars.SetAnchor(0.5f, 0.5f);
		m_layerStars.SetPosition(80, 62);
		m_layerStars.visible = true;

		// A compose count of 0 shows no "+0".
		m_labelComposeCount.visible = tCardData.nCardComposeCount > 0;
		m_labelComposeCount.text = string.Format("+{0}", tCardData.nCardComposeCount);

		m_labelHeroName.text = DGUTIL.StringResize(Singleton<SpecManager>.Instance.GetText_Value(specHero.strHeroTextID), 5);
		m_labelHeroName.color = DGDEFINE.GetHeroGradeColor(specHero.nHeroGrade);
	}

	public int GetCardUID()
	{
		return (m_tCardData != null) ? m_tCardData.nCardUID : 0;
	}

	public void SelectHero(bool bSelect)
	{
		m_bSelected = bSelect;
		m_sprSelect.visible = bSelect;
	}

	public bool IsSelectedHero()
	{
		return m_bSelected;
	}

	/// <summary>
	/// 0 is a card in no formation, 1 one in the player's formation, 2 a friend's card. bShow
	/// puts the badge on the tile.
	/// </summary>
	public void SetOrderIndex(int nOrderIndex, bool bShow)
	{
		m_nOrderIndex = nOrderIndex;
		// The badge shows only for a positive index with bShow; its title is the friend deck text
		// for 2 and the formation text for any other index.
		m_layerOrder.visible = bShow && nOrderIndex > 0;
		m_layerOrder.initLayer(Singleton<SpecManager>.Instance.GetText_Value((nOrderIndex == 2) ? "ui_frienddeck_title" : "ui_hero_formation"));
	}

	public int GetOrderIndex()
	{
		return m_nOrderIndex;
	}

	public void SetDragFlag(bool bDrag)
	{
		m_bDragFlag = bDrag;
	}

	public void SetButtonEvent(EventHandler xEvent)
	{
		if (xEvent != null)
		{
			// Removing first keeps one subscription when the same handler is given twice; a null
			// handler is ignored, and handlers given earlier stay attached.
			m_btnEvent.Clicked -= xEvent;
			m_btnEvent.Clicked += xEvent;
		}
	}

	public void InitTargetFlag(bool bTarget)
	{
		m_sprTarget.visible = bTarget;
	}

	/// <summary>
	/// Tints the background and the hero; it stays for later cards until set again.
	/// </summary>
	public Color nodeColorRGB
	{
		get { return m_tColor; }
		set
		{
			// Only the background and hero sprites take the tint; stars, labels and badge keep
			// their colours.
			m_tColor = value;
			m_sprBG.color = value;
			m_sprHero.color = value;
		}
	}

	/// <summary>
	/// Cards in a formation first, then higher hero grade, more stars, higher compose count, lower
	/// hero ID and lower card UID.
	/// </summary>
	public virtual int CompareTo(UIlayerHeroThumbnail other)
	{
		if (other == null)
		{
			return 0;
		}

		// A negative result puts this tile first, so index 2 sorts before 1 and 1 before 0.
		if (m_nOrderIndex != other.m_nOrderIndex)
			return (m_nOrderIndex > other.m_nOrderIndex) ? -1 : 1;

		// With equal indexes, a tile without a card goes after one with a card, and two empty
		// tiles tie.
		if (m_tCardData == null || other.m_tCardData == null)
			return (m_tCardData == other.m_tCardData) ? 0 : ((m_tCardData == null) ? 1 : -1);

		// The later steps read specHero of both cards, so each card must carry one here.
		if (m_tCardData.specHero.nHeroGrade != other.m_tCardData.specHero.nHeroGrade)
			return (m_tCardData.specHero.nHeroGrade > other.m_tCardData.specHero.nHeroGrade) ? -1 : 1;

		if (m_tCardData.nCardGrade != other.m_tCardData.nCardGrade)
			return (m_tCardData.nCardGrade > other.m_tCardData.nCardGrade) ? -1 : 1;

		if (m_tCardData.nCardComposeCount != other.m_tCardData.nCardComposeCount)
			return (m_tCardData.nCardComposeCount > other.m_tCardData.nCardComposeCount) ? -1 : 1;

		if (m_tCardData.specHero.nHeroID != other.m_tCardData.specHero.nHeroID)
			return (m_tCardData.specHero.nHeroID < other.m_tCardData.specHero.nHeroID) ? -1 : 1;

		// When two grade-4 heroes have equal stars and compose counts, hero IDs 105 and 210 put
		// 105 first. With the same hero ID, the comparison falls back to card UID, so 12 comes
		// before 40.
		return m_tCardData.nCardUID.CompareTo(other.m_tCardData.nCardUID);
	}

	public static new UIlayerHeroThumbnail Create()
	{
		return GLUtil.CreateComponent<UIlayerHeroThumbnail>();
	}
}
