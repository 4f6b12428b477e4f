/*
 * Provides a fixed 950 by 560 event page that holds event data. The data starts as an empty
 * STRUCT_EVENT and is replaced only by a non-null argument to InitEventPage.
 */
using UnityEngine;

public class UILayerEventPage : GLUILayer 
{
	public const int kContentWidth = 950;
	public const int kContentHeight = 560;
	
	public STRUCT_EVENT tEvent;
	
	
	protected override void OnAwake ()
	{
		base.OnAwake();
		tEvent = new STRUCT_EVENT();
		SetContentSize(kContentWidth,kContentHeight);
	}

	public void Update()
	{
	}


	public void InitEventPage(STRUCT_EVENT tEventData)
	{
		if(tEventData != null)
		{
			tEvent = tEventData;
		}
	}
	
	public static UILayerEventPage Create()
	{
		return	GLUtil.CreateComponent< UILayerEventPage > ();
	}
	
	
}
