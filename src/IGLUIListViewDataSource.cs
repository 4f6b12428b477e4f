/*
 * Supplies a list view's row count, shared row size and new rows.
 */
using UnityEngine;


public interface IGLUIListViewDataSource
{
	int ListViewItemCount(GLUIListView listView);
	Vector2 ListViewItemSize(GLUIListView listView);
	GLUIListViewItem CreateListViewItem(GLUIListView listView);
}
