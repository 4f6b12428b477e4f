/*
 * Shows a scrolling list of fixed-size items that a data source supplies, and keeps only the items
 * whose slots fall inside the visible scroll range as children of the container. The data source,
 * direction, gap and padding setters recompute the container's content size and mark the layout
 * invalid. Scroll, resize and content-resize callbacks also mark it invalid. On each update, if
 * the flag is set, LayoutItems removes out-of-range items, repositions the rest and creates the
 * missing ones. Removed items go into a pool for reuse when recycling is on, and are destroyed
 * otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GLUIListView : GLUIScrollView
{
	public const int kDirection_Horizontal = 1;
	public const int kDirection_Vertical = 2;

	protected IGLUIListViewDataSource m_dataSource;
	protected int m_nItemGap;
	protected bool m_bItemRecycling;
	protected bool m_bInvalidContainerLayout;

	protected int m_nDirection = GLUIListView.kDirection_Vertical;
	protected GLRectEdge m_tPadding = GLRectEdge.zero;

	/// <summary>
	/// Hidden items parented to this list view's transform and waiting for reuse; only
	/// RemoveItemFromContainer adds to it, and only while recycling is enabled.
	/// </summary>
	protected LinkedList<GLUIListViewItem> m_itemPool = new LinkedList<GLUIListViewItem>();
	/// <summary>
	/// Items currently added to the container; ExistsInVisibleItems keeps each index here at most
	/// once.
	/// </summary>
	protected LinkedList<GLUIListViewItem> m_visibleItems = new LinkedList<GLUIListViewItem>();

	public GLUIListView() {}


	// Properties
	public virtual IGLUIListViewDataSource dataSource
	{
		set
		{
			if (value == null) throw new ArgumentNullException();
			if (m_dataSource == value) return;
			m_dataSource = value;
			// Refresh removes every visible item so the next layout rebuilds all of them from the
			// new source.
			Refresh();
		}
		get { return m_dataSource; }
	}

	public virtual int direction
	{
		set
		{
			if (!IsValidDirection(value)) throw new ArgumentException();
			if (m_nDirection == value) return;
			m_nDirection = value;
			// Only the axis that matches the direction scrolls; the other is disabled.
			horizontalScrollEnabled = m_nDirection == GLUIListView.kDirection_Horizontal;
			verticalScrollEnabled = m_nDirection == GLUIListView.kDirection_Vertical;
			UpdateContainerContentSize();
			InvalidateContainerLayout();
		}
		get { return m_nDirection; }
	}

	public virtual int itemCount
	{
		get { return (m_dataSource != null)? m_dataSource.ListViewItemCount(this) : 0; }
	}

	public virtual int itemGap
	{
		set
		{
			if (value < 0) throw new ArgumentOutOfRangeException();
			if (m_nItemGap == value) return;
			m_nItemGap = value;
			UpdateContainerContentSize();
			InvalidateContainerLayout();
		}
		get { return m_nItemGap; }
	}

	public virtual bool itemRecycling
	{
		// Only affects later removals and creations; items already in the pool stay there.
		set { m_bItemRecycling = value; }
		get { return m_bItemRecycling; }
	}

	public virtual Vector2 itemSize
	{
		get { return (m_dataSource != null)? m_dataSource.ListViewItemSize(this) : Vector2.zero; }
	}

	public virtual GLRectEdge padding
	{
		set
		{
			if (m_tPadding == value) return;
			m_tPadding = value;
			UpdateContainerContentSize();
			InvalidateContainerLayout();
		}
		get { return m_tPadding; }
	}


	// Methods
	protected virtual void AddItemToPool(GLUIListViewItem item)
	{
		if (item == null) throw new ArgumentNullException();
		// Without this guard the same item could sit in the pool twice and be handed out to two
		// indices.
		if (m_itemPool.Contains(item)) return;
		item.visible = false;
		// Reparents the item to the list view so it stays in the hierarchy after the container
		// releases it.
		item.parentTransform = transform;
		m_itemPool.AddLast(item);
	}

	protected virtual void ClearVisibleItems()
	{
		foreach (GLUIListViewItem itemView in m_visibleItems) RemoveItemFromContainer(itemView);
		m_visibleItems.Clear();
	}

	protected virtual GLUIListViewItem CreateItem()
	{
		GLUIListViewItem item = null;
		// The pool is tried first; the data source is asked only if that yields nothing, and the
		// result is null if there is no source.
		if (m_bItemRecycling) item = GetItemFromPool();
		if (item == null && m_dataSource != null) item = m_dataSource.CreateListViewItem(this);
		return item;
	}

	protected virtual bool ExistsInVisibleItems(int nItemIndex)
	{
		foreach (GLUIListViewItem itemView in m_visibleItems)
		{
			if (itemView.itemIndex == nItemIndex)
			{
				return true;
			}
		}
		return false;
	}

	protected virtual GLUIListViewItem GetItemFromPool()
	{
		GLUIListViewItem item = null;
		if (m_itemPool.Count > 0)
		{
			item = m_itemPool.First.Value;
			m_itemPool.RemoveFirst();
		}
		return item;
	}

	protected virtual void InvalidateContainerLayout()
	{
		m_bInvalidContainerLayout = true;
	}

	protected virtual void LayoutItems()
	{
		Vector2 scrollPosition = this.scrollPosition;
		Vector2 itemSize = this.itemSize;
		Vector2 contentSize = this.contentSize;

		float fBegin = 0f;
		float fEnd = 0f;
		// With a zero item size both stay -1, so no new items are created and every visible item
		// with index 0 or above is removed.
		int nFromItemIndex = -1;
		int nToItemIndex = -1;
		if (m_nDirection == GLUIListView.kDirection_Horizontal)
		{
			float fScale = m_container.scale.x;
			if (fScale > 0f)
			{
				// Converts the scroll window into container-local units by undoing the scale and
				// padding; with a scale of 0 or less the window stays [0, 0].
				fBegin = scrollPosition.x / fScale - m_tPadding.left;
				fEnd = (scrollPosition.x + contentSize.x) / fScale - m_tPadding.left;
			}
			if (itemSize.x > 0f)
			{
				// Item i spans [i*(size+gap), i*(size+gap)+size]. For size 40, gap 10, fBegin 45
				// and fEnd 150: from = floor(55/50) = 1, which skips item 0 because 45 is in its
				// trailing gap. to = floor(149/50) = 2, because the -1 excludes item 3, which
				// starts exactly at 150.
				nFromItemIndex = Mathf.FloorToInt((fBegin + m_nItemGap) / (itemSize.x + m_nItemGap));
				nToItemIndex = Mathf.FloorToInt((fEnd - 1f) / (itemSize.x + m_nItemGap));
			}
		}
		else
		{
			float fScale = m_container.scale.y;
			if (fScale > 0f)
			{
				fBegin = scrollPosition.y / fScale - m_tPadding.top;
				fEnd = (scrollPosition.y + contentSize.y) / fScale - m_tPadding.top;
			}
			if (itemSize.y > 0f)
			{
				nFromItemIndex = Mathf.FloorToInt((fBegin + m_nItemGap) / (itemSize.y + m_nItemGap));
				nToItemIndex = Mathf.FloorToInt((fEnd - 1f) / (itemSize.y + m_nItemGap));
			}
		}

		GLUIListViewItem itemView = null;
		LinkedListNode<GLUIListViewItem> itemViewNode = m_visibleItems.First;
		LinkedListNode<GLUIListViewItem> nextItemViewNode = null;
		while (itemViewNode != null)
		{
			// Next is read before the node can be removed, so the walk survives the removal.
			nextItemViewNode = itemViewNode.Next;
			itemView = itemViewNode.Value;

			if (itemView.itemIndex < nFromItemIndex || itemView.itemIndex > nToItemIndex)
			{
				m_visibleItems.Remove(itemViewNode);
				RemoveItemFromContainer(itemView);
			}
			else
			{
				// Kept items are repositioned because a gap, padding or item count change can move
				// them.
				itemView.position = PositionOfItem(itemView.itemIndex);
			}

			itemViewNode = nextItemViewNode;
		}

		GLUIListViewItem newItemView = null;
		int nItemCount = itemCount;
		for (int i = nFromItemIndex; i <= nToItemIndex; ++i)
		{
			// The range can run past either end of the list, so it is clamped here, and indices
			// that already have an item are skipped.
			if (i < 0 || i >= nItemCount || ExistsInVisibleItems(i)) continue;

			newItemView = CreateItem();
			// If no item can be made, the index is left empty until a later layout.
			if (newItemView == null) continue;

			newItemView.visible = true;
			newItemView.listView = this;
			newItemView.itemIndex = i;
			// A zero anchor makes the position the item's bottom-left corner, which is the point
			// PositionOfItem computes.
			newItemView.anchor = new Vector2(0, 0);
			newItemView.position = PositionOfItem(i);

			m_container.AddChild(newItemView);

			m_visibleItems.AddLast(newItemView);
			// OnLoad runs after the item is in the container and in the visible list, with its
			// index set.
			newItemView.OnLoad();
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		horizontalScrollEnabled = m_nDirection == GLUIListView.kDirection_Horizontal;
		verticalScrollEnabled = m_nDirection == GLUIListView.kDirection_Vertical;
	}

	protected override void OnContainer_BoundingSizeChanged(object sender, EventArgs e)
	{
		base.OnContainer_BoundingSizeChanged(sender, e);
		InvalidateContainerLayout();
	}

	protected override void OnContentResize()
	{
		base.OnContentResize();
		InvalidateContainerLayout();
	}

	protected override void OnScrolled()
	{
		base.OnScrolled();
		InvalidateContainerLayout();
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		ValidateContainerLayout();
	}

	protected virtual Vector2 PositionOfItem(int nItemIndex)
	{
		int nItemCount = itemCount;
		Vector2 itemSize = this.itemSize;
		Vector2 itemPosition = Vector2.zero;
		if (m_nDirection == GLUIListView.kDirection_Horizontal)
		{
			itemPosition.x = m_tPadding.left + nItemIndex * (itemSize.x + m_nItemGap);
			itemPosition.y = m_tPadding.bottom;
		}
		else
		{
			itemPosition.x = m_tPadding.left;
			// In vertical mode index 0 is at the top, because y grows from the bottom. With 5
			// items, height 40 and gap 10, item 0 is at y = 4*50 = 200 and item 4 is at y = 0.
			itemPosition.y = m_tPadding.bottom + (nItemCount - nItemIndex - 1) * (itemSize.y + m_nItemGap);
		}
		return itemPosition;
	}

	public virtual void Refresh()
	{
		ClearVisibleItems();
		UpdateContainerContentSize();
		InvalidateContainerLayout();
	}

	protected virtual void RemoveItemFromContainer(GLUIListViewItem item)
	{
		if (item == null) return;
		m_container.RemoveChild(item, false);
		if (m_bItemRecycling) AddItemToPool(item);
		else item.DestroyGameObject();
	}

	public virtual void ScrollToItem(int nItemIndex)
	{
		Vector2 itemSize = this.itemSize;
		Vector2 itemPosition = PositionOfItem(nItemIndex);
		// Adds the item height to use the item's top edge, then converts that point into the
		// parent's coordinates before computing the scroll offset.
		itemPosition.y += itemSize.y;
		itemPosition = m_container.LocalToParent(itemPosition);
		if (m_nDirection == GLUIListView.kDirection_Horizontal)
		{
			ScrollBy(itemPosition.x, 0f);
		}
		else
		{
			ScrollBy(0f, contentSize.y - itemPosition.y);
		}
	}

	public virtual void SetPadding(float fLeft, float fTop, float fRight, float fBottom)
	{
		padding = new GLRectEdge(fLeft, fTop, fRight, fBottom);
	}

	protected virtual void UpdateContainerContentSize()
	{
		int nItemCount = itemCount;
		Vector2 itemSize = this.itemSize;
		// Padding on both sides is always included. For example, 3 vertical items of height 40
		// with gap 10 and top/bottom padding of 5 give a height of 10 + 120 + 20 = 150.
		Vector2 contentSize = new Vector2(m_tPadding.left + m_tPadding.right, m_tPadding.top + m_tPadding.bottom);
		if (m_nDirection == GLUIListView.kDirection_Horizontal)
		{
			// The count check keeps an empty list from getting a negative gap term of -gap.
			if (nItemCount > 0) contentSize.x += nItemCount * itemSize.x + (nItemCount - 1) * m_nItemGap;
			contentSize.y += itemSize.y;
		}
		else
		{
			contentSize.x += itemSize.x;
			if (nItemCount > 0) contentSize.y += nItemCount * itemSize.y + (nItemCount - 1) * m_nItemGap;
		}
		m_container.contentSize = contentSize;
	}

	protected virtual void ValidateContainerLayout()
	{
		if (!m_bInvalidContainerLayout) return;
		LayoutItems();
		// The flag is cleared only after layout, so LayoutItems runs at most once per update
		// however many invalidations came before it.
		m_bInvalidContainerLayout = false;
	}

	public static GLUIListView Create()
	{
		return GLUtil.CreateComponent<GLUIListView>();
	}

	/// <summary>
	/// The data source setter runs first and throws on null. Refresh only marks the layout invalid,
	/// so the later settings apply before any items are created on the next update.
	/// </summary>
	public static GLUIListView Create(IGLUIListViewDataSource dataSource, int nDirection, int nItemGap, bool bItemRecycling)
	{
		GLUIListView listView = GLUtil.CreateComponent<GLUIListView>();
		listView.dataSource = dataSource;
		listView.direction = nDirection;
		listView.itemGap = nItemGap;
		listView.itemRecycling = bItemRecycling;
		return listView;
	}

	public static bool IsValidDirection(int nDirection)
	{
		return nDirection == kDirection_Horizontal || nDirection == kDirection_Vertical;
	}
}
