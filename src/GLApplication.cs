/*
 * Runs the UI frame loop for one current scene layer. Each Update first raises finished HTTP
 * requests, then routes touches, steps actions and updates the scene's nodes; LateUpdate then
 * re-arranges the scene's depths. Touches are routed by finger: a Began touch goes to the scene,
 * and only if the scene accepts it do that finger's later Moved, Ended or Canceled phases reach
 * it.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// The application object: holds the scene and drives it each frame (HTTP completions, touches,
/// actions, node updates, drawing order).
/// </summary>
public class GLApplication : MonoBehaviour
{
	#region Variables

	private static GLApplication s_instance;

	protected GLUILayer m_scene;
	protected Dictionary<int, GLUILayer> m_touchLayers = new Dictionary<int, GLUILayer>();

	#endregion

	#region Public properties

	public static GLApplication instance
	{
		get { return s_instance; }
	}

	public virtual GLUILayer scene
	{
		get { return m_scene; }
		set
		{
			if (m_scene == value)
			{
				return;
			}
			if (m_scene != null)
			{
				m_scene.Destroy();
			}
			m_scene = value;
			// Finger mappings point at the old scene, so they are dropped and those fingers' later
			// phases are ignored.
			m_touchLayers.Clear();
			if (m_scene != null)
			{
				m_scene.transform.SetParent(transform, false);
			}
		}
	}

	#endregion

	#region Unity messages

	void Awake()
	{
		s_instance = this;
		OnAwake();
	}

	void OnDestroy()
	{
		OnDestroyed();
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	protected void Update()
	{
		GLHttpRequest.CompletePendingRequests();
		ProcessTouches();
		GLActionManager.instance.Update();
		if (m_scene != null)
		{
			m_scene.UpdateNode();
		}
	}

	void LateUpdate()
	{
		if (m_scene != null && !m_scene.destroyed)
		{
			// Depths are spread between the application's z and 0.01 below it.
			m_scene.ArrangeDepth(transform.position.z, transform.position.z - 0.01f);
		}
	}

	#endregion

	#region Protected methods

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnDestroyed()
	{
	}

	protected virtual void ProcessTouches()
	{
		for (int i = 0; i < Input.touchCount; ++i)
		{
			DispatchTouch(new GLTouch(Input.GetTouch(i)));
		}
	}

	protected virtual void DispatchTouch(GLTouch touch)
	{
		GLUILayer layer;
		if (touch.phase == TouchPhase.Began)
		{
			if (m_scene != null && m_scene.ProcessTouchBegan(touch))
			{
				m_touchLayers[touch.fingerId] = m_scene;
			}
			return;
		}
		// Fingers whose Began the scene refused are ignored here; a Stationary phase gets past
		// this check but matches no branch below.
		if (!m_touchLayers.TryGetValue(touch.fingerId, out layer))
		{
			return;
		}
		if (touch.phase == TouchPhase.Moved)
		{
			layer.ProcessTouchMoved(touch);
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			m_touchLayers.Remove(touch.fingerId);
			layer.ProcessTouchEnded(touch);
		}
		else if (touch.phase == TouchPhase.Canceled)
		{
			m_touchLayers.Remove(touch.fingerId);
			layer.ProcessTouchCanceled(touch);
		}
	}

	#endregion
}
