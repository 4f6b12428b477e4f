/*
 * Base for actions without a duration: once finished, all of their playtime counts as overflow for
 * whatever runs next.
 */
using UnityEngine;




public abstract class GLInstantAction : GLAction {
	
	#region Protected methods
	
	protected GLInstantAction()
	{
		
	}

	#endregion
	
	#region Public properties
	
	public override float overflowedPlaytime
	{
		get
		{
			return (finished) ? m_fPlaytime : 0.0f;
		}
	}
	
	#endregion
}
