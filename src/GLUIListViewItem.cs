using UnityEngine;


/// <summary>
/// One row of a GLUIListView; the list sets its index and calls OnLoad once it is shown.
/// </summary>
public class GLUIListViewItem : GLUILayer
{
	#region Variables

	protected int m_nItemIndex = -1;
	protected GLUIListView m_listView;

	#endregion

	#region Public properties

	public virtual int itemIndex
	{
		get { return m_nItemIndex; }
		set { m_nItemIndex = value; }
	}

	public virtual GLUIListView listView
	{
		get { return m_listView; }
		set { m_listView = value; }
	}

	public virtual Transform parentTransform
	{
		get { return transform.parent; }
		set { transform.SetParent(value, false); }
	}

	#endregion

	#region Public methods

	public virtual void DestroyGameObject()
	{
		Destroy();
	}

	public virtual void OnLoad()
	{
	}

	#endregion
}
