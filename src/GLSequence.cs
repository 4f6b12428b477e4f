/*
 * Runs its child actions one after another and repeats the whole list loopCount times, where 0
 * means it never finishes by itself. Children are started with no owner, so GLActionManager never
 * sees them. The sequence forwards its own deltas to the current child, and time that a child
 * overshoots is handed straight to the next child in the same update. Pause, resume and stop pass
 * through to whichever child is current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GLSequence : GLAction {

	#region constructor
	
	public GLSequence()
	{
		
	}

	#endregion

	#region Variables
	
	protected List<GLAction> m_actions = new List<GLAction>();
	
	protected int m_nCurrentLoopCount;
	
	protected int m_nLoopCount = 1;
	
	/// <summary>
	/// Index of the current child; it is -1 before the first start and whenever a loop wraps, so
	/// the next search begins at child 0.
	/// </summary>
	protected int m_nRunningActionIndex = -1;
	
	protected float m_fOverflowedPlaytime;

    #endregion

    #region Protected methods

    protected override void OnFinish()
	{
		base.OnFinish();
		
		// The last child's overshoot becomes this sequence's overflow, so an enclosing sequence
		// can carry it on.
		m_fOverflowedPlaytime = m_actions[m_actions.Count - 1].overflowedPlaytime;
	}
	
	protected override void OnPause()
	{
		base.OnPause();
		
		m_actions[m_nRunningActionIndex].Pause();
	}

	protected override void OnResume()
	{
		base.OnResume();
		
		m_actions[m_nRunningActionIndex].Resume();
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// check actions
		if (m_actions.Count == 0)
		{
			throw new System.InvalidOperationException();
		}

        // loop
        m_nCurrentLoopCount = 1;

		// start first action
        m_nRunningActionIndex = 0;
        // There is no immediate update here: the child's first delta comes from OnUpdate, not from
        // Time.time.
        m_actions[m_nRunningActionIndex].Start(null, false);
	}

	protected override void OnStop()
	{
		base.OnStop();

        // stop running action
        m_actions[m_nRunningActionIndex].Stop();
	}

	protected override void OnUpdate(float fDeltaTime)
	{
		base.OnUpdate(fDeltaTime);
		
		GLAction action = m_actions[m_nRunningActionIndex];
		action.Update(fDeltaTime);

		if (action.running || action.paused)
		{
		    return;
		}

        // Take children A and B of 1 s each, with A at 0.8 s and a delta of 0.5. A reaches 1.3 s
        // and finishes with 0.3 of overflow. B is then started and updated by 0.3, is still
        // running, and the method returns.
        fDeltaTime = action.overflowedPlaytime;

        while (true)
        {
            // start next action
            for (int j = m_nRunningActionIndex + 1; j < m_actions.Count; j++)
            {
                m_nRunningActionIndex = j;
                action = m_actions[m_nRunningActionIndex];

                action.Start(null, false);
                action.Update(fDeltaTime);

                if (action.running || action.paused)
                {
                    return;
                }

                fDeltaTime = action.overflowedPlaytime;
            }

            // check loop count
            if (m_nLoopCount > 0 && m_nCurrentLoopCount == m_nLoopCount)
            {
                Finish();
                break;
            }

            // increase loop count
            ++m_nCurrentLoopCount;

            // reset running action
            m_nRunningActionIndex = -1;
        }
	}
	
	#endregion

	#region Public properties
	
	public virtual int actionCount
	{
		get
		{
			return m_actions.Count;
		}
	}
	
	public virtual int loopCount
	{
		get
		{
			return m_nLoopCount;
		}
		set
		{
			if (running || paused)

			{
				throw new System.InvalidOperationException();
			}
			
			if (value < 0)
			{
				throw new System.ArgumentOutOfRangeException();
			}
			
			m_nLoopCount = value;
		}
	}
	
	public override float overflowedPlaytime
	{
		get
		{
			return (finished) ? m_fOverflowedPlaytime : 0.0f;
		}
	}
	
	public override GLAction reverse
	{
		get
		{
			GLSequence actionReverse = new GLSequence();
			
			actionReverse.loopCount = m_nLoopCount;
			
			for (int i = m_actions.Count - 1; i >= 0; --i)
			{
				// Children are added last to first, each replaced by its own reverse; a child
				// whose reverse throws NotSupportedException makes this throw too.
				actionReverse.AddAction(m_actions[i].reverse);
			}
			
			return actionReverse;
		}
	}
	
	#endregion

    #region Public methods

    public virtual GLAction ActionAt(int nIndex)
	{
		return m_actions[nIndex];
	}
	
	public virtual void AddAction(GLAction action)
	{
		if (running || paused)
		{
			throw new System.InvalidOperationException();
		}
		
		if (null == action)
		{
			throw new System.ArgumentNullException();
		}
		
		// An action that already has a parent or is already running is rejected, so each action
		// belongs to at most one sequence.
		if (null != action.parent || action.running)
		{
			throw new System.ArgumentException();
		}
		
		action.parent = this;
		m_actions.Add(action);
	}
	
	public virtual void AddActions(IEnumerable<GLAction> actions)
	{
		if (running || paused)
		{
			throw new System.InvalidOperationException();
		}
		
		if (null == actions)
		{
			throw new System.ArgumentNullException();
		}
		
		foreach (GLAction action in actions)
		{
			// A failing action stops the loop, and the actions before it stay added.
			AddAction(action);
		}
	}
	
	public static GLSequence Create(IEnumerable<GLAction> actions)
	{
		return Create(actions, 1);
	}
	
	public static GLSequence Create(IEnumerable<GLAction> actions, int nLoopCount)
	{
		GLSequence sequence = new GLSequence();
		
		sequence.AddActions(actions);
		sequence.loopCount = nLoopCount;
		
		return sequence;
	}
	#endregion
}
