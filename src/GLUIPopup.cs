using System;
using UnityEngine;


/// <summary>
/// A screen or dialog opened on the application's scene, above what is there; it takes every touch
/// that reaches it, so layers below it get none.
/// </summary>
public class GLUIPopup : GLUILayer
{
	protected int m_nCloseState;

	public event EventHandler Closed;

	public virtual int closeState
	{
		get { return m_nCloseState; }
	}

	protected override bool OnTouchBegan(GLTouchInfo touchInfo)
	{
		base.OnTouchBegan(touchInfo);
		return true;
	}

	public virtual void Open()
	{
		GLApplication.instance.scene.AddChild(this);
		visible = true;
	}

	public virtual void Close(int nCloseState)
	{
		m_nCloseState = nCloseState;
		Destroy();

		if (Closed != null)
		{
			Closed(this, EventArgs.Empty);
		}
	}
}
