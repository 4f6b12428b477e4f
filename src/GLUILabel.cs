/*
 * Keeps the label's settings in fields and mirrors them into a TextMesh that OnAwake adds to the
 * node's GameObject. OnAwake pushes the cached fields to the mesh, lets the base place the
 * Transform, then applies colour and estimates the size. The text and fontSize setters estimate
 * the size again. Assigning contentSize moves the Transform and raises BoundingSizeChanged when
 * the new size differs.
 */
using UnityEngine;


/// <summary>
/// A text node drawn by a TextMesh from the content's bottom-left corner; the content size is
/// estimated from the text (half the font size per character of the longest line, the font size
/// per line).
/// </summary>
public class GLUILabel : GLUINode
{
	#region Variables

	/// <summary>
	/// Null until OnAwake; the alignment, font, fontSize and text setters write to it, so they rely
	/// on Awake having run.
	/// </summary>
	protected TextMesh m_xTextMesh;
	protected string m_strText = string.Empty;
	protected int m_nFontSize = 30;
	protected Font m_xFont;
	protected Color m_tColor = Color.white;
	protected bool m_bOutline;
	protected Color m_tOutlineColor = Color.black;
	protected float m_fOutlineOffset = 1.0f;
	protected TextAlignment m_eAlignment = TextAlignment.Left;

	#endregion

	#region Protected methods

	protected override void OnAwake()
	{
		m_xTextMesh = gameObject.AddComponent<TextMesh>();
		m_xTextMesh.anchor = TextAnchor.LowerLeft;
		m_xTextMesh.alignment = m_eAlignment;
		m_xTextMesh.fontSize = m_nFontSize;
		m_xTextMesh.text = m_strText;
		base.OnAwake();
		UpdateColor();
		UpdateContentSize();
	}

	protected override void OnOpacityChanged()
	{
		base.OnOpacityChanged();
		UpdateColor();
	}

	protected virtual void UpdateColor()
	{
		Color c = m_tColor;
		// Example: a colour alpha of 0.8 under an on-screen opacity of 0.5 gives the mesh an alpha
		// of 0.4.
		c.a *= opacity;
		m_xTextMesh.color = c;
	}

	protected virtual void UpdateContentSize()
	{
		// Splits on '\n' only, so "ab\ncde" at size 30 has a longest line of 3 and 2 lines, giving
		// (45, 60); empty text still counts as one line and gives (0, 30).
		string[] strLines = m_strText.Split('\n');
		int nMax = 0;
		foreach (string str in strLines)
		{
			if (str.Length > nMax)
			{
				nMax = str.Length;
			}
		}
		contentSize = new Vector2(0.5f * m_nFontSize * nMax, m_nFontSize * strLines.Length);
	}

	#endregion

	#region Public properties

	public virtual TextAlignment alignment
	{
		get { return m_eAlignment; }
		set
		{
			m_eAlignment = value;
			m_xTextMesh.alignment = value;
		}
	}

	public virtual Color color
	{
		get { return m_tColor; }
		set
		{
			m_tColor = value;
			UpdateColor();
		}
	}

	public virtual Font font
	{
		get { return m_xFont; }
		set
		{
			m_xFont = value;
			// The size estimate does not use the font, so changing it leaves contentSize as it is.
			m_xTextMesh.font = value;
		}
	}

	public virtual int fontSize
	{
		get { return m_nFontSize; }
		set
		{
			m_nFontSize = value;
			m_xTextMesh.fontSize = value;
			UpdateContentSize();
		}
	}

	/// <summary>
	/// The outline is kept but not drawn by the stand-in text mesh.
	/// </summary>
	public virtual bool isOutline
	{
		get { return m_bOutline; }
		set { m_bOutline = value; }
	}

	public virtual Color outlineColor
	{
		get { return m_tOutlineColor; }
		set { m_tOutlineColor = value; }
	}

	public virtual float outlineOffset
	{
		get { return m_fOutlineOffset; }
		set { m_fOutlineOffset = value; }
	}

	public virtual string text
	{
		get { return m_strText; }
		set
		{
			// Null is stored as empty, so the Split in UpdateContentSize always has a string.
			m_strText = (value != null) ? value : string.Empty;
			m_xTextMesh.text = m_strText;
			UpdateContentSize();
		}
	}

	#endregion

	#region Public methods

	public static GLUILabel Create()
	{
		return GLUtil.CreateComponent<GLUILabel>();
	}

	#endregion
}
