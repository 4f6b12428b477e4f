/*
 * OnAwake puts a GLSprite on a child GameObject, then lets the base place the node's Transform and
 * applies colour. Assigning a frame passes its collection and id to the sprite and takes its size
 * as contentSize. Any size change reaches UpdateSprite through OnContentResize, which re-centres
 * the sprite and stretches it to fill the content. Colour alpha is scaled by the on-screen opacity
 * and refreshed when that opacity changes.
 */
using UnityEngine;


/// <summary>
/// A node showing one sprite frame, stretched over its content size, through a GLSprite on a child
/// GameObject centred in the content.
/// </summary>
public class GLUISprite : GLUINode
{
	#region Variables

	protected GLSprite m_xSprite;
	protected GLSpriteFrame m_xSpriteFrame;
	protected Color m_tColor = Color.white;

	#endregion

	#region Protected methods

	protected override void OnAwake()
	{
		GameObject go = new GameObject("GLSprite");
		go.transform.SetParent(transform, false);
		m_xSprite = go.AddComponent<GLSprite>();
		base.OnAwake();
		UpdateColor();
	}

	protected override void OnContentResize()
	{
		base.OnContentResize();
		UpdateSprite();
	}

	protected override void OnOpacityChanged()
	{
		base.OnOpacityChanged();
		UpdateColor();
	}

	protected virtual void UpdateColor()
	{
		Color c = m_tColor;
		c.a *= opacity;
		m_xSprite.color = c;
	}

	protected virtual void UpdateSprite()
	{
		m_xSprite.transform.localPosition = new Vector3(m_tContentSize.x * 0.5f, m_tContentSize.y * 0.5f, 0.0f);
		Vector2 tSize = (m_xSpriteFrame != null) ? m_xSpriteFrame.size : Vector2.zero;
		// Example: a 32×16 frame in a 64×16 content is scaled by (2, 1) and centred at (32, 8); a
		// zero or missing frame size leaves the scale at 1.
		m_xSprite.scale = new Vector3((tSize.x != 0.0f) ? m_tContentSize.x / tSize.x : 1.0f, (tSize.y != 0.0f) ? m_tContentSize.y / tSize.y : 1.0f, 1.0f);
	}

	#endregion

	#region Public properties

	public virtual Color color
	{
		get { return m_tColor; }
		set
		{
			m_tColor = value;
			UpdateColor();
		}
	}

	public virtual GLSpriteFrame spriteFrame
	{
		get { return m_xSpriteFrame; }
		set
		{
			m_xSpriteFrame = value;
			if (value == null)
			{
				m_xSprite.SetSprite(null, -1);
			}
			else
			{
				m_xSprite.SetSprite(value.spriteCollectionData, value.spriteId);
				contentSize = value.size;
			}
			// Runs even when contentSize was unchanged or the frame is null, the cases where
			// OnContentResize does not fire.
			UpdateSprite();
		}
	}

	#endregion

	#region Public methods

	public virtual void SetSpriteFrame(tk2dSpriteCollectionData scd, string strSpriteName)
	{
		spriteFrame = new GLSpriteFrame(scd, strSpriteName);
	}

	public static GLUISprite Create()
	{
		return GLUtil.CreateComponent<GLUISprite>();
	}

	#endregion
}
