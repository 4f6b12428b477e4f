using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A node that takes touches. A touch goes to the children first, top-most first; the layer that
/// claims a touch on Began gets its Moved, Ended and Canceled.
/// </summary>
public class GLUILayer : GLUINode
{
	#region Variables

	protected List<GLTouchInfo> m_claimedTouchInfoes = new List<GLTouchInfo>();
	protected bool m_bTouchEnabled = true;
	protected bool m_bClipped;

	#endregion

	#region Public properties

	/// <summary>
	/// A clipped layer takes touches only inside its content rectangle.
	/// </summary>
	public virtual bool clipped
	{
		get { return m_bClipped; }
		set { m_bClipped = value; }
	}

	public virtual bool touchEnabled
	{
		get { return m_bTouchEnabled; }
		set { m_bTouchEnabled = value; }
	}

	#endregion

	#region Protected methods

	protected virtual bool HitTest(Vector2 tLocalPosition)
	{
		return tLocalPosition.x >= 0.0f && tLocalPosition.y >= 0.0f && tLocalPosition.x <= m_tContentSize.x && tLocalPosition.y <= m_tContentSize.y;
	}

	/// <summary>
	/// The claimed touch of the same finger brought up to this touch, dropped from the claimed ones
	/// when bRelease; null when none.
	/// </summary>
	GLTouchInfo UpdateClaimedTouchInfo(GLTouch touch, bool bRelease)
	{
		GLTouchInfo touchInfo = m_claimedTouchInfoes.Find(t => t.touch.fingerId == touch.fingerId);
		if (touchInfo != null)
		{
			touchInfo.touch = touch;
			touchInfo.localPosition = WorldToLocal(touch.position);
			if (bRelease)
			{
				m_claimedTouchInfoes.Remove(touchInfo);
			}
		}
		return touchInfo;
	}

	/// <summary>
	/// Offers a touch to the layers under a node, top-most first, through nodes that are not layers.
	/// </summary>
	protected static GLUILayer DispatchTouchBegan(GLUINode node, GLTouch touch)
	{
		for (int i = node.childrenCount - 1; i >= 0; --i)
		{
			GLUINode child = node.ChildAt(i);
			if (child.destroyed || !child.visible)
			{
				continue;
			}
			GLUILayer layer = child as GLUILayer;
			if (layer != null)
			{
				if (layer.ProcessTouchBegan(touch))
				{
					return layer;
				}
			}
			else
			{
				layer = DispatchTouchBegan(child, touch);
				if (layer != null)
				{
					return layer;
				}
			}
		}
		return null;
	}

	protected virtual bool OnTouchBegan(GLTouchInfo touchInfo)
	{
		GLUILayer layer = DispatchTouchBegan(this, touchInfo.touch);
		if (layer == null)
		{
			return false;
		}
		touchInfo.childToClaimTouch = layer;
		return true;
	}

	protected virtual void OnTouchMoved(GLTouchInfo touchInfo)
	{
		if (touchInfo.childToClaimTouch != null)
		{
			touchInfo.childToClaimTouch.ProcessTouchMoved(touchInfo.touch);
		}
	}

	protected virtual void OnTouchEnded(GLTouchInfo touchInfo)
	{
		if (touchInfo.childToClaimTouch != null)
		{
			touchInfo.childToClaimTouch.ProcessTouchEnded(touchInfo.touch);
		}
	}

	protected virtual void OnTouchCanceled(GLTouchInfo touchInfo)
	{
		if (touchInfo.childToClaimTouch != null)
		{
			touchInfo.childToClaimTouch.ProcessTouchCanceled(touchInfo.touch);
		}
	}

	#endregion

	#region Public methods

	public static GLUILayer Create()
	{
		return GLUtil.CreateComponent<GLUILayer>();
	}

	/// <summary>
	/// Touch positions are in screen (world) space; returns true when this layer claims the touch.
	/// </summary>
	public virtual bool ProcessTouchBegan(GLTouch touch)
	{
		if (m_bDestroyed || !visible || !m_bTouchEnabled)
		{
			return false;
		}
		Vector2 tLocal = WorldToLocal(touch.position);
		if (m_bClipped && !HitTest(tLocal))
		{
			return false;
		}
		GLTouchInfo touchInfo = new GLTouchInfo(touch, tLocal);
		if (!OnTouchBegan(touchInfo))
		{
			return false;
		}
		m_claimedTouchInfoes.Add(touchInfo);
		return true;
	}

	public virtual void ProcessTouchMoved(GLTouch touch)
	{
		GLTouchInfo touchInfo = UpdateClaimedTouchInfo(touch, false);
		if (touchInfo != null)
		{
			OnTouchMoved(touchInfo);
		}
	}

	public virtual void ProcessTouchEnded(GLTouch touch)
	{
		GLTouchInfo touchInfo = UpdateClaimedTouchInfo(touch, true);
		if (touchInfo != null)
		{
			OnTouchEnded(touchInfo);
		}
	}

	public virtual void ProcessTouchCanceled(GLTouch touch)
	{
		GLTouchInfo touchInfo = UpdateClaimedTouchInfo(touch, true);
		if (touchInfo != null)
		{
			OnTouchCanceled(touchInfo);
		}
	}

	#endregion
}
