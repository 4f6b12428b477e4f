/*
 * Makes a touchable button from a centred sprite and a centred label that change with the button's
 * state. Each touch or setting change calls UpdateState, which picks the frame and label colour
 * for the state given by the touch flags. While the size is not fixed, a new frame also resizes
 * the button, which re-centres its children in OnContentResize.
 */
using System;
using UnityEngine;


/// <summary>
/// A layer showing a sprite frame per state (regular or selected set) and a centred label; raises
/// Clicked on a touch that begins and ends inside it. Its content size follows the shown frame
/// until SetContentSize fixes it, then the frame is stretched over it.
/// </summary>
public class GLUIButton : GLUILayer
{
	#region Constants

	/// <summary>
	/// Index into the three-entry frame and colour arrays; any other value passed to the setters
	/// throws IndexOutOfRangeException.
	/// </summary>
	public const int kState_Normal = 0;
	public const int kState_HightLight = 1;
	public const int kState_Dim = 2;

	public enum ButtonState { Up, Down, Disabled }
	public enum ButtonState_Start { E_STATE_RELEASE, E_STATE_PRESS }
	public enum State { Normal, Selected }
	public enum EActivatedState { Normal, Pressed }

	#endregion

	#region Variables

	protected GLSpriteFrame[] m_xRegularFrames = new GLSpriteFrame[3];
	protected GLSpriteFrame[] m_xSelectedFrames = new GLSpriteFrame[3];
	protected Color[] m_tRegularColors = new Color[3];
	protected bool[] m_bRegularColors = new bool[3];
	protected GLUISprite m_sprFrame;
	protected GLUILabel m_label;
	protected string m_strSound;
	protected bool m_bSelected;
	protected bool m_bPressed;
	protected bool m_bFixedSize;

	#endregion

	#region Events

	public event EventHandler Clicked;

	#endregion

	#region Protected methods

	protected override void OnAwake()
	{
		base.OnAwake();
		m_sprFrame = GLUISprite.Create();
		m_sprFrame.SetAnchor(0.5f, 0.5f);
		AddChild(m_sprFrame);
		m_label = GLUILabel.Create();
		m_label.SetAnchor(0.5f, 0.5f);
		m_label.alignment = TextAlignment.Center;
		AddChild(m_label);
	}

	protected override void OnContentResize()
	{
		base.OnContentResize();
		m_sprFrame.SetPosition(m_tContentSize.x * 0.5f, m_tContentSize.y * 0.5f);
		m_sprFrame.contentSize = m_tContentSize;
		m_label.SetPosition(m_tContentSize.x * 0.5f, m_tContentSize.y * 0.5f);
	}

	protected override bool OnTouchBegan(GLTouchInfo touchInfo)
	{
		if (!HitTest(touchInfo.localPosition))
		{
			return false;
		}
		// Touches outside the hit area are refused; an accepted touch shows the highlighted state.
		m_bPressed = true;
		UpdateState();
		return true;
	}

	protected override void OnTouchMoved(GLTouchInfo touchInfo)
	{
		// Sliding out of the button drops the highlight and sliding back in restores it; the state
		// is updated only on a change.
		bool b = HitTest(touchInfo.localPosition);
		if (b != m_bPressed)
		{
			m_bPressed = b;
			UpdateState();
		}
	}

	protected override void OnTouchEnded(GLTouchInfo touchInfo)
	{
		// The press is released before the hit test, so the button un-highlights even when the
		// finger lifts outside; the sound and Clicked follow only for a release inside.
		m_bPressed = false;
		UpdateState();
		if (!HitTest(touchInfo.localPosition))
		{
			return;
		}
		if (!string.IsNullOrEmpty(m_strSound))
		{
			AudioManager.instance.PlaySfx(m_strSound);
		}
		if (Clicked != null)
		{
			Clicked(this, EventArgs.Empty);
		}
	}

	protected override void OnTouchCanceled(GLTouchInfo touchInfo)
	{
		m_bPressed = false;
		UpdateState();
	}

	protected virtual void UpdateState()
	{
		int n = state;
		GLSpriteFrame[] xFrames = m_bSelected ? m_xSelectedFrames : m_xRegularFrames;
		GLSpriteFrame[] xOthers = m_bSelected ? m_xRegularFrames : m_xSelectedFrames;
		// Tries the shown set, then the other set. E.g. selected and dimmed tries selected[Dim],
		// selected[Normal], regular[Dim], then regular[Normal]; if all are null the current frame
		// stays.
		GLSpriteFrame xFrame = xFrames[n] ?? xFrames[kState_Normal] ?? xOthers[n] ?? xOthers[kState_Normal];
		if (xFrame != null && xFrame != m_sprFrame.spriteFrame)
		{
			m_sprFrame.spriteFrame = xFrame;
			if (m_bFixedSize)
			{
				m_sprFrame.contentSize = m_tContentSize;
			}
			else
			{
				// Goes through the base setter, so following the frame's size does not mark the
				// size as fixed.
				base.contentSize = xFrame.size;
			}
		}
		// Uses the state's colour if set, else the Normal colour if set; with neither, the label
		// keeps its colour.
		int nColor = m_bRegularColors[n] ? n : kState_Normal;
		if (m_bRegularColors[nColor])
		{
			m_label.color = m_tRegularColors[nColor];
		}
	}

	#endregion

	#region Public properties

	public override Vector2 contentSize
	{
		get { return base.contentSize; }
		set
		{
			// Once set, the size stays fixed and later frames are stretched to it.
			m_bFixedSize = true;
			base.contentSize = value;
		}
	}

	public virtual int fontSize
	{
		get { return m_label.fontSize; }
		set { m_label.fontSize = value; }
	}

	public virtual GLUILabel label
	{
		get { return m_label; }
	}

	public virtual bool selected
	{
		get { return m_bSelected; }
		set
		{
			m_bSelected = value;
			UpdateState();
		}
	}

	/// <summary>
	/// kState_Dim while touch is off, kState_HightLight while pressed, else kState_Normal.
	/// </summary>
	public virtual int state
	{
		get { return !m_bTouchEnabled ? kState_Dim : (m_bPressed ? kState_HightLight : kState_Normal); }
	}

	public virtual string text
	{
		get { return m_label.text; }
		set { m_label.text = value; }
	}

	public override bool touchEnabled
	{
		get { return base.touchEnabled; }
		set
		{
			base.touchEnabled = value;
			if (!value)
			{
				// Disabling clears the press, so re-enabling shows Normal rather than a stale
				// highlight.
				m_bPressed = false;
			}
			UpdateState();
		}
	}

	#endregion

	#region Public methods

	public virtual void SetRegularColor(int nState, Color tColor)
	{
		m_tRegularColors[nState] = tColor;
		m_bRegularColors[nState] = true;
		UpdateState();
	}

	public virtual void SetRegularSpriteFrame(int nState, tk2dSpriteCollectionData scd, string strSpriteName)
	{
		m_xRegularFrames[nState] = new GLSpriteFrame(scd, strSpriteName);
		UpdateState();
	}

	public virtual void SetSelectedSpriteFrame(int nState, tk2dSpriteCollectionData scd, string strSpriteName)
	{
		m_xSelectedFrames[nState] = new GLSpriteFrame(scd, strSpriteName);
		UpdateState();
	}

	public virtual void SetSound(string strSound)
	{
		m_strSound = strSound;
	}

	public static GLUIButton Create()
	{
		return GLUtil.CreateComponent<GLUIButton>();
	}

	#endregion
}
