/*
 * Shows a scrollable board of message bars, one per server message, inside a fixed 922 by 630
 * viewport. OnAwake builds the scroll view with its container layer and a centred empty-notice
 * label. InitLayer_MessageBoard then discards the old bars, builds one bar per message in list
 * order and calls ResetBarPosition. ResetBarPosition sizes the container to fit every bar and
 * stacks the bars from its top edge down. The empty-notice label is shown only when the message
 * list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerMessageBoard : GLUILayer
{
	// ------------------------------------------------------------
	// member
	// ------------------------------------------------------------

	// 스크롤
	GLUIScrollView m_scrollMessage					= null;
	/// <summary>
	/// Container layer scrolled by m_scrollMessage; every bar is its child, and its height is
	/// recalculated by ResetBarPosition.
	/// </summary>
	GLUILayer m_layerMessage						= null;

	GLUILabel m_labelNoMessage						= null;

	/// <summary>
	/// Container height from the last ResetBarPosition call; it is never below 630, the viewport
	/// height.
	/// </summary>
	float m_fTotalSizeY 							= 0f;

	/// <summary>
	/// Bars in the same order as the server list, which is also their top-to-bottom order on
	/// screen.
	/// </summary>
	List<UILayerMessageBar> m_listMessage 			= new List<UILayerMessageBar>();

	// ------------------------------------------------------------
	// public method
	// ------------------------------------------------------------

	/**
	 * \ingroup ui_func
	 * \brief 생성자
	 */
	public UILayerMessageBoard()
	{
	}

	// ------------------------------------------------------------
	/// \name virtual method.
	// ------------------------------------------------------------
	//@{

	/// <summary>
	/// 초기화한다.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize( 922f, 630f );

		m_layerMessage = GLUILayer.Create();

		m_layerMessage.SetContentSize( 922f , 630f );

		m_scrollMessage = GLUIScrollView.Create();
		m_scrollMessage.container = m_layerMessage;
		m_scrollMessage.contentSize = new Vector2( 922f, 630f );
		m_scrollMessage.SetPosition( 0f, 0f );
		m_scrollMessage.useGUILayout = true;
		m_scrollMessage.springEnabled = false;
		m_scrollMessage.inertiaEnabled = true;

		this.AddChild( m_scrollMessage );

		// InitLayer_MessageBoard toggles this label, so OnAwake must have run before that method
		// is called.
		if( m_labelNoMessage == null )
		{
			m_labelNoMessage = GLUILabel.Create();
			m_labelNoMessage.SetAnchor( 0.5f , 0.5f );
			m_labelNoMessage.SetPosition( this.contentSize.x / 2f , this.contentSize.y / 2f );
			m_labelNoMessage.fontSize = 60;
			m_labelNoMessage.text = (Singleton<SpecManager>.Instance.GetText_Value("ui_empty_notice"));
			m_labelNoMessage.isOutline = true;
			m_labelNoMessage.outlineColor = DGUTIL.ToColor("000000");
			m_labelNoMessage.outlineOffset = 2f;

			this.AddChild( m_labelNoMessage );
		}
	}

	//@}

	// ------------------------------------------------------------
	// public method.
	// ------------------------------------------------------------
	#region public method.

	public void InitLayer_MessageBoard( List<STRUCT_SERVERMESSAGE> listMessage  )
	{
		// Both the list and the container children are cleared, so calling this again replaces the
		// bars rather than appending duplicates.
		m_listMessage.Clear();
		m_layerMessage.RemoveAllChildren( true );

		for( int i = 0 ; i < listMessage.Count ; i++ )
		{
			UILayerMessageBar layerMessageBar = UILayerMessageBar.Create();
			layerMessageBar.InitLayer_MessageBar( listMessage[ i ] );

			m_listMessage.Add( layerMessageBar );

			// With anchor (0, 1), the y set in ResetBarPosition places each bar's top edge.
			layerMessageBar.SetAnchor( 0.0f , 1.0f );

			m_layerMessage.AddChild( layerMessageBar );
		}

		// This must follow the loop, because positions depend on every bar's contentSize after
		// InitLayer_MessageBar has run.
		ResetBarPosition();

		if( listMessage.Count == 0 )
		{
			m_labelNoMessage.visible = true;
		}
		else
		{
			m_labelNoMessage.visible = false;
		}
		
		m_scrollMessage.ScrollTo( 0f , 0f );
	}
	
	public void ResetBarPosition()
	{
		m_fTotalSizeY = 0f;
		
		int nCount = m_listMessage.Count;
		
		for( int i = 0 ; i < nCount ; i++ )
		{
			// Each bar takes its own height plus a 10 gap; three 150-high bars give 480.
			m_fTotalSizeY += ( m_listMessage[ i ].contentSize.y + 10f );
		}

		// Short lists are raised to the viewport height, so the bars still start at the top; the
		// 480 from three bars becomes 630.
		if( m_fTotalSizeY < 630f )
		{
			m_fTotalSizeY = 630f;
		}
		
		m_layerMessage.SetContentSize( 922f , m_fTotalSizeY );
		
		float fOffsetY = 10f;
		
		for( int i = 0 ; i < nCount ; i++ )
		{
			// The y value counts down from the top. With a total of 630 and 150-high bars, the
			// bars are placed at 620, 460 and 300.
			m_listMessage[ i ].SetPosition( 5f, m_fTotalSizeY - fOffsetY );
			fOffsetY += ( m_listMessage[ i ].contentSize.y + 10f );
		}
		
	}	
	#endregion public method.

	/**
	 * \ingroup ui_func
	 * \brief UILayerMessageBoard 을 생성한다.
	 */
	public static UILayerMessageBoard Create()
	{
		return GLUtil.CreateComponent< UILayerMessageBoard >();
	}
	
}
