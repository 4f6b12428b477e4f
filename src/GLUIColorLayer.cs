using UnityEngine;


/// <summary>
/// A layer with a fill colour (drawn as nothing here).
/// </summary>
public class GLUIColorLayer : GLUILayer
{
	protected Color m_tFillColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);

	public virtual Color fillColor
	{
		get { return m_tFillColor; }
		set { m_tFillColor = value; }
	}

	public static new GLUIColorLayer Create()
	{
		return GLUtil.CreateComponent<GLUIColorLayer>();
	}
}
