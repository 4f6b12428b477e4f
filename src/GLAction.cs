/*
 * Implements the shared lifecycle of an animated action as a four-state machine. Start makes the
 * action running and, when an owner node is given, registers it with GLActionManager. Update
 * measures elapsed time and forwards it to OnUpdate only while the action is running. Pause and
 * Resume switch between running and paused, and Finish and Stop end the action and unregister it.
 * Each public step calls its On* hook before changing m_nStatus, and parent links let a container
 * action own children that it drives itself.
 */
using UnityEngine;

public abstract class GLAction {

	#region Constants
	
	public const int kStatus_Stopped = 0;
	public const int kStatus_Running = 1;
	public const int kStatus_Paused = 2;
	public const int kStatus_Finished = 3;
	
	#endregion

	#region Variables
	
	/// <summary>
	/// Holds one of the kStatus_ constants; its default of 0 means a new action starts out stopped.
	/// </summary>
	protected int m_nStatus;
	protected GLAction m_parent;
    protected GLUINode m_owner;
	/// <summary>
	/// Time.time at the last measured update; OnStart and OnResume reset it so the next Update
	/// counts only time since then.
	/// </summary>
	protected float m_fCurrentTime;
	protected float m_fPlaytime;
	protected int m_nUserTag;
    protected object m_userData;
	
	#endregion

	#region Protected methods
	
	protected GLAction()
	{
			
	}

    /// <summary>
    /// OnFinish runs while the status is still running, then the action is unregistered, and the
    /// Finished event fires last, when finished already reads true.
    /// </summary>
    protected virtual void Finish()
    {
        if (!running)
        {
            return;
        }

        // status
        OnFinish();
        m_nStatus = kStatus_Finished;
        
        // remove from action manager
        if (m_owner != null)
        {
            GLActionManager.instance.RemoveAction(this);
        }
        
        // event
        if (null != Finished)
        {
            Finished(this, System.EventArgs.Empty);
        }
    }
	
	protected virtual void OnFinish()
	{
		
	}
	
	protected virtual void OnPause()
	{
		
	}
	
	protected virtual void OnResume()
	{
		// Resetting here drops the paused span: paused at time 5 and resumed at 8, the next Update
		// measures from 8, not 5.
		m_fCurrentTime = Time.time;
	}
	
	protected virtual void OnStart()
	{
		m_fCurrentTime = Time.time;
		m_fPlaytime = 0.0f;
	}
	
	protected virtual void OnStop()
	{
		
	}

	protected virtual void OnUpdate(float fDeltaTime)
	{
		m_fPlaytime += fDeltaTime;
	}
	
	#endregion

	#region Public events
	
	public event System.EventHandler Finished;
	
	#endregion
	
	#region Public properties
	
	public virtual bool finished
	{
		get
		{
			return m_nStatus == kStatus_Finished;
		}
	}
	
	public abstract float overflowedPlaytime
	{
		get;
	}

    public virtual GLUINode owner
    {
        get
        {
            return m_owner;
        }
    }
	
	public virtual GLAction parent
	{
		get
		{
			return m_parent;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			m_parent = value;
		}
	}
	
	public virtual bool paused
	{
		get
		{
			return m_nStatus == kStatus_Paused;
		}
	}

	public virtual float playtime
	{
		get
		{
			return m_fPlaytime;
		}
	}
	
	public abstract GLAction reverse
	{
		get;
	}
	
	public virtual GLAction root
	{
		get
		{
			// Starts from the parent, so an action with no parent yields null rather than itself;
			// for A inside B inside C, A.root and B.root are both C.
			GLAction action0 = m_parent;
			
			if (null == action0)
			{
				return null;
			}
			
			while (null != action0.parent)
			{
				action0 = action0.parent;
			}
			
			return action0;
		}
	}
	
	public virtual bool running
	{
		get
		{
			return m_nStatus == kStatus_Running;
		}
	}
	
	public virtual bool stopped
	{
		get
		{
			return m_nStatus == kStatus_Stopped;
		}
	}

    public virtual object userData
    {
        get
        {
            return m_userData;
        }
        set
        {
            m_userData = value;
        }
    }

    public virtual int userTag
    {
        get
        {
            return m_nUserTag;
        }
        set
        {
            m_nUserTag = value;
        }
    }

	#endregion
	
	#region Public methods
	
	public virtual void Pause()
	{
        if (!running) 
		{
			return;
		}

        OnPause();
        m_nStatus = kStatus_Paused;
	}
	
	public virtual void Resume()
	{
		if (!paused)
		{
			return;
		}
		
		OnResume();
		m_nStatus = kStatus_Running;
	}

    public virtual void Start(GLUINode owner)
    {
        this.Start(owner, true);
    }

    public virtual void Start(GLUINode owner, bool bUpdateNow)
    {
        // A stopped or finished action may be started again, and OnStart then clears its playtime;
        // with a null owner it is never registered, so whoever started it must call Update.
        if (running || paused)
        {
            return;
        }

        // owner
        m_owner = owner;

		OnStart();
		m_nStatus = kStatus_Running;

        // add to action manager
        if (m_owner != null)
        {
            GLActionManager.instance.AddAction(this);
        }

        // update now
        if (bUpdateNow)
        {
            // This runs right after OnStart set m_fCurrentTime, so within the same frame its delta
            // is 0, which still lets a zero-duration interval action finish at once.
            Update();
        }
    }

    public virtual void Stop()
    {
        // Unlike Finish, stopping raises no Finished event.
        if (!running && !paused)
        {
            return;
        }

        OnStop();
        m_nStatus = kStatus_Stopped;

        // remove from action manager
        if (m_owner != null)
        {
            GLActionManager.instance.RemoveAction(this);
        }
    }
	
	public virtual void Update()
	{
		float fLastTime = m_fCurrentTime;
		m_fCurrentTime = Time.time;
		float fDeltaTime = m_fCurrentTime - fLastTime;
		
		Update(fDeltaTime);
	}
	
	public virtual void Update(float fDeltaTime)
	{
		if (!running)
		{
			return;
		}
		
		OnUpdate(fDeltaTime);
	}
	
	#endregion
}
