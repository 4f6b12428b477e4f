using UnityEngine;


/// <summary>
/// An interval action that tweens a target node; with no target set it acts on its owner.
/// </summary>
public abstract class GLTargetedIntervalAction : GLIntervalAction
{
	#region Variables

	protected GLUINode m_target;

	#endregion

	#region Protected methods

	protected override void OnStart()
	{
		if (m_target == null)
		{
			m_target = m_owner;
		}

		base.OnStart();
	}

	#endregion

	#region Public properties

	public virtual GLUINode target
	{
		get
		{
			return m_target;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}

			m_target = value;
		}
	}

	#endregion
}
