/*
 * Small 100 by 38 badge made of a state sprite with white, centred text over it. OnAwake creates
 * the sprite and label once, and initLayer and GetText then write and read the label's text, so
 * OnAwake must run before either.
 */
using UnityEngine;

public class UILayerMiniStateBoard : GLUILayer
{
	// ------------------------------------------------------------
	// member
	// ------------------------------------------------------------
	public const int kContentWidth = 100;
	public const int kContentHeight = 38;

	GLUISprite 	m_sprUseHero					= null;
	GLUILabel 	m_labelUseHero					= null;

	// ------------------------------------------------------------
	// public method
	// ------------------------------------------------------------
	
	/// <summary>
	/// \ingroup ui_func
	/// \brief 생성자
	/// </summary>
	public UILayerMiniStateBoard()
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
		
		SetContentSize( kContentWidth, kContentHeight );

		// The null checks mean each child is created and added only once, even if OnAwake runs
		// again.
		if( m_sprUseHero == null )
		{
			m_sprUseHero = GLUISprite.Create();
			
			m_sprUseHero.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCCommon") , "sprite_state_selection" );
			
			this.AddChild( m_sprUseHero );
		}

		if ( m_labelUseHero == null )
		{
			m_labelUseHero = GLUILabel.Create();
			// With a centre anchor, the label sits at (50, 19), the middle of the 100 by 38 badge.
			m_labelUseHero.SetPosition( kContentWidth/2f , kContentHeight/2f );
			m_labelUseHero.SetAnchor( 0.5f , 0.5f );
			m_labelUseHero.alignment = TextAlignment.Center;

			m_labelUseHero.fontSize = 30;
			m_labelUseHero.color = DGUTIL.ToColor("ffffff");
			
			this.AddChild( m_labelUseHero );
		}

	}

	/// <summary>
	/// This relies on OnAwake having created the label. The text replaces whatever was shown
	/// before.
	/// </summary>
	public void initLayer( string strText )
	{
		m_labelUseHero.text = strText;
	}


	public string GetText( )
	{
		return m_labelUseHero.text;
	}

	//@}	

	// ------------------------------------------------------------
	// static method
	// ------------------------------------------------------------

	/// <summary>
	/// \ingroup ui_func
	/// \brief UILayerMiniStateBoard 을 생성한다.
	/// </summary>
	static public UILayerMiniStateBoard Create()
	{
		return GLUtil.CreateComponent< UILayerMiniStateBoard >();
	}

}
