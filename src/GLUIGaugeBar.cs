/*
 * Draws a gauge from two tinted white sprites and a label. The back covers the whole size, and the
 * fill's width is that width times a rate in 0..1. Both resizing and SetRate recompute the fill.
 */
using UnityEngine;


/// <summary>
/// A bar of a fixed size: a dark back, a coloured fill from the left whose width follows the rate,
/// and a centred label.
/// </summary>
public class GLUIGaugeBar : GLUINode
{
	#region Variables

	protected GLUISprite m_sprBack;
	protected GLUISprite m_sprFill;
	protected GLUILabel m_label;
	protected float m_fRate;

	#endregion

	#region Protected methods

	protected override void OnAwake()
	{
		base.OnAwake();
		m_sprBack = GLUISprite.Create();
		m_sprBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
		m_sprBack.color = Color.black;
		AddChild(m_sprBack);
		m_sprFill = GLUISprite.Create();
		m_sprFill.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
		AddChild(m_sprFill);
		m_label = GLUILabel.Create();
		m_label.SetAnchor(0.5f, 0.5f);
		m_label.alignment = TextAlignment.Center;
		AddChild(m_label);
	}

	protected override void OnContentResize()
	{
		base.OnContentResize();
		m_sprBack.contentSize = m_tContentSize;
		m_label.SetPosition(m_tContentSize.x * 0.5f, m_tContentSize.y * 0.5f);
		UpdateFill();
	}

	protected virtual void UpdateFill()
	{
		m_sprFill.contentSize = new Vector2(m_tContentSize.x * m_fRate, m_tContentSize.y);
		// A zero rate hides the fill rather than drawing it zero wide.
		m_sprFill.visible = m_fRate > 0.0f;
	}

	#endregion

	#region Public properties

	public virtual GLUILabel label
	{
		get { return m_label; }
	}

	#endregion

	#region Public methods

	public virtual void SetRate(float fValue, float fMax)
	{
		// E.g. 30 of 120 gives 0.25, so a 200-wide bar has a fill 50 wide; 150 of 120 clamps to 1;
		// a max of 0 or less gives 0.
		m_fRate = (fMax > 0.0f) ? Mathf.Clamp01(fValue / fMax) : 0.0f;
		UpdateFill();
	}

	public static GLUIGaugeBar Create(Vector2 tSize, Color tColor, bool bLabelVisible)
	{
		GLUIGaugeBar bar = GLUtil.CreateComponent<GLUIGaugeBar>();
		bar.m_sprFill.color = tColor;
		bar.m_label.visible = bLabelVisible;
		// Set last, after the fill colour and the label visibility.
		bar.contentSize = tSize;
		return bar;
	}

	#endregion
}
