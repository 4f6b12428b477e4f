/*
 * Turns position, anchor, contentSize and scale into boundingRect, which UpdateTransform writes to
 * the Transform. LocalToParent and ParentToLocal apply the same mapping, and WorldToLocal chains
 * ParentToLocal down from the root. AddChild and RemoveChild keep m_parent and m_children in step
 * with the Transform hierarchy. Opacity multiplies down the tree when read, and PropagateOpacity
 * calls OnOpacityChanged over a subtree when a node's own opacity or its parent changes.
 * DestroyNode marks the node and destroys its GameObject; Unity's OnDestroy then unlinks it from
 * its parent, also for child GameObjects destroyed along with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A node of the UI tree on its own GameObject. Position is in the parent's content space and the
/// anchor point (0..1 of contentSize) sits at it; the Transform's origin is the content's
/// bottom-left corner.
/// </summary>
public class GLUINode : MonoBehaviour
{
	#region Variables

	protected Vector2 m_tPosition = Vector2.zero;
	protected Vector2 m_tAnchor = Vector2.zero;
	protected Vector2 m_tContentSize = Vector2.zero;
	protected Vector2 m_tScale = Vector2.one;
	protected float m_fNodeOpacity = 1.0f;
	/// <summary>
	/// Written into the Transform by UpdateTransform; AddChild sets it from the child count and
	/// ArrangeDepth replaces it.
	/// </summary>
	protected float m_fLocalZ;
	protected int m_nUserTag;
	protected object m_userData;
	/// <summary>
	/// Set at once by DestroyNode, before Unity removes the GameObject, so UpdateNode and
	/// GLUILayer's touch dispatch skip the node in the meantime.
	/// </summary>
	protected bool m_bDestroyed;
	protected GLUINode m_parent;
	protected List<GLUINode> m_children = new List<GLUINode>();

	#endregion

	#region Events

	public event EventHandler BoundingSizeChanged;

	#endregion

	#region Unity messages

	void Awake()
	{
		OnAwake();
	}

	void OnDestroy()
	{
		if (m_parent != null)
		{
			// When RemoveChild has already taken the node out, this Remove finds nothing; m_parent
			// is left as it is.
			m_parent.m_children.Remove(this);
		}
		m_bDestroyed = true;
		// This also covers nodes destroyed along with a parent GameObject, which never pass
		// through DestroyNode.
		GLActionManager.instance.StopAllActions(this);
	}

	#endregion

	#region Protected methods

	protected virtual void OnAwake()
	{
		UpdateTransform();
	}

	protected virtual void OnUpdate()
	{
	}

	protected virtual void OnContentResize()
	{
	}

	/// <summary>
	/// Called when the opacity seen on screen changes, its own or an ancestor's.
	/// </summary>
	protected virtual void OnOpacityChanged()
	{
	}

	protected virtual void RaiseBoundingSizeChanged()
	{
		if (BoundingSizeChanged != null)
		{
			BoundingSizeChanged(this, EventArgs.Empty);
		}
	}

	protected virtual void UpdateTransform()
	{
		Vector2 tCorner = boundingRect.min;
		// Example: contentSize (100, 50), scale (-1, 1), anchor (0, 0) and position (10, 0) move
		// the corner from x 10 to x 110, and the mirrored content then spans 10..110.
		if (m_tScale.x < 0.0f) tCorner.x -= m_tContentSize.x * m_tScale.x;
		if (m_tScale.y < 0.0f) tCorner.y -= m_tContentSize.y * m_tScale.y;
		transform.localPosition = new Vector3(tCorner.x, tCorner.y, m_fLocalZ);
		transform.localScale = new Vector3(m_tScale.x, m_tScale.y, 1.0f);
	}

	protected void PropagateOpacity()
	{
		OnOpacityChanged();
		// A copy, so an OnOpacityChanged override that adds or removes children does not break the
		// loop.
		foreach (GLUINode child in m_children.ToArray())
		{
			child.PropagateOpacity();
		}
	}

	/// <summary>
	/// Gives each node a world z below the one drawn before it, in tree order, so later nodes are
	/// nearer; returns the next free z.
	/// </summary>
	public virtual float ArrangeDepth(float fParentZ, float fZ)
	{
		// Example: ArrangeDepth(0, 0) on a root whose children are A and B, where A has child C,
		// gives world z values of 0 for the root, -0.01 for A, -0.02 for C and -0.03 for B, so
		// each child follows the whole subtree before it.
		m_fLocalZ = fZ - fParentZ;
		Vector3 v = transform.localPosition;
		if (v.z != m_fLocalZ)
		{
			transform.localPosition = new Vector3(v.x, v.y, m_fLocalZ);
		}
		float fNext = fZ - 0.01f;
		foreach (GLUINode child in m_children)
		{
			fNext = child.ArrangeDepth(fZ, fNext);
		}
		return fNext;
	}

	/// <summary>
	/// Runs OnUpdate over the visible subtree once a frame (driven by GLApplication).
	/// </summary>
	public virtual void UpdateNode()
	{
		// visible reads activeSelf, so a hidden node skips its whole subtree; the copy in the loop
		// lets OnUpdate change the children.
		if (m_bDestroyed || !visible)
		{
			return;
		}
		OnUpdate();
		foreach (GLUINode child in m_children.ToArray())
		{
			child.UpdateNode();
		}
	}

	#endregion

	#region Public properties

	public virtual Vector2 anchor
	{
		get { return m_tAnchor; }
		set
		{
			m_tAnchor = value;
			UpdateTransform();
		}
	}

	public virtual Rect boundingRect
	{
		get
		{
			Vector2 tSize = boundingSize;
			// Example: position (100, 100), anchor (0.5, 0.5), contentSize (40, 20) and scale (2,
			// 1) give a bounding size of (80, 20) and the rect (60, 90, 80, 20).
			return new Rect(m_tPosition.x - m_tAnchor.x * tSize.x, m_tPosition.y - m_tAnchor.y * tSize.y, tSize.x, tSize.y);
		}
	}

	public virtual Vector2 boundingSize
	{
		get { return new Vector2(Mathf.Abs(m_tContentSize.x * m_tScale.x), Mathf.Abs(m_tContentSize.y * m_tScale.y)); }
	}

	public virtual int childrenCount
	{
		get { return m_children.Count; }
	}

	public virtual Vector2 contentSize
	{
		get { return m_tContentSize; }
		set
		{
			if (m_tContentSize == value)
			{
				return;
			}
			m_tContentSize = value;
			UpdateTransform();
			OnContentResize();
			RaiseBoundingSizeChanged();
		}
	}

	public virtual bool destroyed
	{
		get { return m_bDestroyed; }
	}

	public virtual float nodeOpacity
	{
		get { return m_fNodeOpacity; }
		set
		{
			// The value is clamped before the comparison, so setting 1.5 on a fully opaque node
			// changes nothing and notifies nobody.
			value = Mathf.Clamp01(value);
			if (m_fNodeOpacity == value)
			{
				return;
			}
			m_fNodeOpacity = value;
			PropagateOpacity();
		}
	}

	/// <summary>
	/// The opacity seen on screen: the node's own times its ancestors'.
	/// </summary>
	public virtual float opacity
	{
		// Example: a node at 0.4 under a parent whose on-screen opacity is 0.5 shows at 0.2.
		get { return (m_parent != null) ? m_parent.opacity * m_fNodeOpacity : m_fNodeOpacity; }
	}

	public virtual GLUINode parent
	{
		get { return m_parent; }
	}

	public virtual Vector2 position
	{
		get { return m_tPosition; }
		set
		{
			m_tPosition = value;
			UpdateTransform();
		}
	}

	public virtual Vector2 scale
	{
		get { return m_tScale; }
		set
		{
			if (m_tScale == value)
			{
				return;
			}
			m_tScale = value;
			UpdateTransform();
			RaiseBoundingSizeChanged();
		}
	}

	public virtual object userData
	{
		get { return m_userData; }
		set { m_userData = value; }
	}

	public virtual int userTag
	{
		get { return m_nUserTag; }
		set { m_nUserTag = value; }
	}

	public virtual bool visible
	{
		get { return gameObject.activeSelf; }
		set
		{
			if (gameObject.activeSelf != value)
			{
				gameObject.SetActive(value);
			}
		}
	}

	#endregion

	#region Public methods

	public virtual void AddChild(GLUINode child)
	{
		if (child == null)
		{
			throw new ArgumentNullException();
		}
		if (child.m_parent != null)
		{
			// Detaching first unparents the Transform and refreshes opacity before this node takes
			// the child.
			child.m_parent.RemoveChild(child, false);
		}
		child.m_parent = this;
		m_children.Add(child);
		// Example: the third child gets -0.03, a depth that lasts until ArrangeDepth runs.
		child.m_fLocalZ = -0.01f * m_children.Count;
		child.transform.SetParent(transform, false);
		child.UpdateTransform();
		child.PropagateOpacity();
	}

	public virtual GLUINode ChildAt(int nIndex)
	{
		return m_children[nIndex];
	}

	public virtual void Destroy()
	{
		DestroyNode();
	}

	public virtual GLUINode GetChildByUserTag(int nUserTag)
	{
		foreach (GLUINode child in m_children)
		{
			if (child.userTag == nUserTag)
			{
				return child;
			}
		}
		return null;
	}

	public virtual Vector2 LocalToParent(Vector2 tLocal)
	{
		Rect r = boundingRect;
		// With the example under UpdateTransform, local x 0 maps to 110 and local x 100 maps to
		// 10, matching the mirrored Transform.
		return new Vector2(r.x + tLocal.x * m_tScale.x + ((m_tScale.x < 0.0f) ? r.width : 0.0f), r.y + tLocal.y * m_tScale.y + ((m_tScale.y < 0.0f) ? r.height : 0.0f));
	}

	public virtual Rect LocalToParent(Rect tLocal)
	{
		Vector2 a = LocalToParent(tLocal.min);
		Vector2 b = LocalToParent(tLocal.max);
		return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
	}

	public virtual Vector2 ParentToLocal(Vector2 tParent)
	{
		Vector2 tOrigin = LocalToParent(Vector2.zero);
		// An axis with zero scale maps to 0 instead of dividing by zero.
		return new Vector2((m_tScale.x != 0.0f) ? (tParent.x - tOrigin.x) / m_tScale.x : 0.0f, (m_tScale.y != 0.0f) ? (tParent.y - tOrigin.y) / m_tScale.y : 0.0f);
	}

	public virtual Vector2 WorldToLocal(Vector2 tWorld)
	{
		Vector2 t = (m_parent != null) ? m_parent.WorldToLocal(tWorld) : ParentSpaceOfWorld(tWorld);
		return ParentToLocal(t);
	}

	public virtual void RemoveAllChildren(bool bDestroy)
	{
		foreach (GLUINode child in m_children.ToArray())
		{
			RemoveChild(child, bDestroy);
		}
	}

	public virtual void RemoveChild(GLUINode child, bool bDestroy)
	{
		if (child == null || !m_children.Remove(child))
		{
			return;
		}
		child.m_parent = null;
		if (bDestroy)
		{
			child.DestroyNode();
		}
		else
		{
			child.transform.SetParent(null, false);
			child.PropagateOpacity();
		}
	}

	public virtual void RunAction(GLAction action)
	{
		action.Start(this);
	}

	public virtual void SetAnchor(float fX, float fY)
	{
		anchor = new Vector2(fX, fY);
	}

	public virtual void SetContentSize(float fWidth, float fHeight)
	{
		contentSize = new Vector2(fWidth, fHeight);
	}

	public virtual void SetPosition(float fX, float fY)
	{
		position = new Vector2(fX, fY);
	}

	public virtual void SetScale(float fX, float fY)
	{
		scale = new Vector2(fX, fY);
	}

	public virtual void StopAllActions()
	{
		GLActionManager.instance.StopAllActions(this);
	}

	#endregion

	#region Private methods

	void DestroyNode()
	{
		// A repeated call does nothing, so this method stops actions and destroys the GameObject
		// once per node.
		if (m_bDestroyed)
		{
			return;
		}
		m_bDestroyed = true;
		StopAllActions();
		UnityEngine.Object.Destroy(gameObject);
	}

	Vector2 ParentSpaceOfWorld(Vector2 t)
	{
		Transform tr = transform.parent;
		if (tr == null)
		{
			return t;
		}
		Vector3 v = tr.position;
		// Only the parent Transform's translation is taken out; its rotation and scale are not.
		return new Vector2(t.x - v.x, t.y - v.y);
	}

	#endregion
}
