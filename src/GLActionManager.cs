/*
 * Keeps one shared registry of active actions grouped by owner node, which GLAction fills on Start
 * and empties on Finish or Stop. Update advances every registered action through its parameterless
 * Update. The per-owner methods pause, resume or stop all actions of one node. Every loop walks a
 * copied array because those calls can remove entries from the lists being walked.
 */
using UnityEngine;

using System.Collections.Generic;


public class GLActionManager {

	#region Class properties

	public static GLActionManager instance
	{
		get
		{
			return s_instance;
		}
	}

	#endregion

	#region Variables

	private static GLActionManager s_instance = new GLActionManager();

	/// <summary>
	/// An owner's entry exists only while its list is non-empty; RemoveAction deletes the key when
	/// the last action leaves.
	/// </summary>
	private Dictionary<GLUINode, List<GLAction>> m_ownerActionsDic = new Dictionary<GLUINode, List<GLAction>>();

	#endregion

	#region Constructors

	// singleton instance
	private GLActionManager()
	{
	}

	#endregion

	#region Public methods

	public void AddAction(GLAction action)
	{
		// check precondition
		if (null == action)
		{
			throw new System.ArgumentNullException();
		}

		// An ownerless action, such as a sequence child, is driven by its parent and is rejected
		// below with ArgumentException.
		GLUINode owner = action.owner;

		// old action will not enter action manager
		if (null == owner)
		{
			throw new System.ArgumentException();
		}

		// get Action list
		List<GLAction> actions;

		// No search for duplicates is made; GLAction.Start calls this only after its own
		// running-or-paused guard.
		if (!m_ownerActionsDic.TryGetValue(owner, out actions))
		{
			actions = new List<GLAction>();
			m_ownerActionsDic[owner] = actions;
		}

		// insert action     

		actions.Add(action);
	}

	public void PauseAllActions(GLUINode owner)
	{
		// check precondition

		if (null == owner)
		{
			return;
		}

		// get user actions
		List<GLAction> actions;

		if (!m_ownerActionsDic.TryGetValue(owner, out actions))
		{
			return;
		}

		// pause actions

		foreach (GLAction action in actions.ToArray())
		{
			action.Pause();
		}
	}

	public void RemoveAction(GLAction action)
	{

		// check precondition

		if (null == action || action.owner == null)
		{
			return;
		}

		GLUINode owner = action.owner;

		// get user actions
		List<GLAction> actions;

		if (!m_ownerActionsDic.TryGetValue(owner, out actions))
		{
			return;
		}

		// remmove action
		actions.Remove(action);

		// remove user
		if (actions.Count == 0)
		{
			m_ownerActionsDic.Remove(owner);
		}

	}

	public void ResumeAllActions(GLUINode owner)
	{
		// check precondition
		if (null == owner)
		{
			return;
		}

		// get user actions
		List<GLAction> actions;

		if (!m_ownerActionsDic.TryGetValue(owner, out actions))
		{
			return;
		}

		// resume actions
		foreach (GLAction action in actions.ToArray())
		{
			action.Resume();
		}
	}

	public void StopAllActions(GLUINode owner)
	{
		// check precondition
		if (null == owner)
		{
			return;
		}

		// get user actions
		List<GLAction> actions;

		if (!m_ownerActionsDic.TryGetValue(owner, out actions))
		{
			return;
		}

		// stop actions
		foreach (GLAction action in actions.ToArray())
		{
			// Stop calls RemoveAction, which edits this very list, so iterating the copy is
			// required here.
			action.Stop();
		}
	}

	public void Update()
	{
		// get all user actions array

		Dictionary<GLUINode, List<GLAction>>.ValueCollection values = m_ownerActionsDic.Values;

		if (values.Count == 0)
		{
			return;
		}

		// Snapshotting every list first means an action that finishes during this pass and calls
		// RemoveAction, even emptying and deleting its owner's entry, does not disturb the
		// enumeration.
		GLAction[][] allActionItemss = new GLAction[values.Count][];

		int i = 0;
		foreach (List<GLAction> actions in values)
		{
			allActionItemss[i++] = actions.ToArray();
		}

		// update actions
		foreach (GLAction[] actionItems in allActionItemss)
		{
			foreach (GLAction action in actionItems)
			{
				action.Update();
			}
		}
	}

	#endregion
}
