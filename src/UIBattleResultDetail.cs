/*
 * A full-screen popup that shows per-unit battle result panels for two sides and lets the player
 * switch between them. OnAwake builds a stretched background, nine hero and nine enemy panel
 * layers in a grid, and two buttons that each carry a pair of stacked labels. Hero panels start
 * visible and enemy panels start hidden. InitBattleResuitDetail then fills the panels from the
 * caller's arrays and marks one MVP. The change button flips which set is shown, and the back
 * button, or a back key on non-iOS platforms, closes the popup.
 */
using UnityEngine;
using System;

public class UIBattleResultDetail : GLUIPopup
{
	GLUIButton					m_btnBack;
	GLUILabel					m_labelBack1;
	GLUILabel					m_labelBack2;
	
	GLUIButton					m_btnChange;
	GLUILabel					m_labelChange1;
	GLUILabel					m_labelChange2;

	public const	int	kContentWidth = 1920;
	public const	int	kContentHeight = 1080;
	/// <summary>
	/// Nine slots per side; the arrays passed to InitBattleResuitDetail must not be longer than
	/// this.
	/// </summary>
	UILayerBattleDetail[]	m_xHeroDetail = new UILayerBattleDetail[ 9 ];
	UILayerBattleDetail[]	m_xEnemyDetail = new UILayerBattleDetail[ 9 ];

	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize( (float)kContentWidth, (float)kContentHeight );
		SetAnchor( 0.5f, 0.5f );
		position = GLScreen.virtualSize * 0.5f;
		GLUISprite xBackSprite = GLUISprite.Create();	
		xBackSprite.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "BG_pause" );
		xBackSprite.SetAnchor( 0.5f, 0.5f );
		xBackSprite.SetPosition( contentSize.x*0.5f, contentSize.y*0.5f );
		// The scale factors stretch the background frame to exactly the 1920x1080 content size,
		// whatever the frame's own size.
		xBackSprite.SetScale( kContentWidth / xBackSprite.contentSize.x, kContentHeight / xBackSprite.contentSize.y );
		AddChild( xBackSprite );

		for( int i=0; i<m_xHeroDetail.Length; i++ ) 
		{
			if( m_xHeroDetail[i] == null )
			{
				m_xHeroDetail[i] = UILayerBattleDetail.Create();
				// Panels are laid out in columns of five: i/5 picks the column and i%5 picks the
				// row, stepping down 190 from y=850. For example, i=6 gives x=140+830=970 and
				// y=850-190=660.
				m_xHeroDetail[i].SetPosition( 140 + 830 * (i/5), 850 - i % 5 * 190 );
				// Hero panels are initialised with null so they show an empty layout until real
				// data arrives; enemy panels skip this and stay hidden.
				m_xHeroDetail[i].InitLayer_BattleResult( null );
				AddChild( m_xHeroDetail[i] );
			}
		}
		for( int i=0; i<m_xEnemyDetail.Length; i++ ) 
		{
			if( m_xEnemyDetail[i] == null )
			{
				m_xEnemyDetail[i] = UILayerBattleDetail.Create();
				m_xEnemyDetail[i].SetPosition( 140 + 830 * (i/5), 850 - i % 5 * 190 );
				m_xEnemyDetail[i].visible = false;
				AddChild( m_xEnemyDetail[i] );
			}
		}

		if( m_btnBack == null )
		{
			m_btnBack = GLUIButton.Create();
			
			m_btnBack.SetRegularSpriteFrame( GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_sky_2_normal" );
			m_btnBack.SetRegularSpriteFrame( GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_sky_2_press" );
			m_btnBack.Clicked += new EventHandler( OnBackButton_Clicked );
			m_btnBack.SetPosition ( 1510, 90 );
			m_btnBack.SetSound("btn_common_2");
			// The button is scaled to 290x140. The label offsets of +145 and +68/+70 are roughly
			// half of those sizes, so the center-anchored labels sit near the button's middle.
			m_btnBack.SetScale( 290 / m_btnBack.contentSize.x, 140 / m_btnBack.contentSize.y );			
			AddChild( m_btnBack );
		}
		if( m_labelBack1 == null )
		{
			m_labelBack1 = GLUILabel.Create();
			m_labelBack1.fontSize = 60;
			m_labelBack1.SetAnchor( 0.5f, 0.5f );
			m_labelBack1.SetPosition( m_btnBack.position.x+145, m_btnBack.position.y+68 );
			m_labelBack1.color = DGUTIL.ToColor( "298b99" );
			m_labelBack1.isOutline = true;
			m_labelBack1.outlineOffset = 2;
			m_labelBack1.outlineColor = DGUTIL.ToColor( "00698c" );
			m_labelBack1.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_result_button_3" );
			AddChild( m_labelBack1 );
		}
		// This plain, lighter label repeats the outlined label's text 2 units higher, giving a
		// layered two-tone caption; the same pattern is used for the change button.
		if( m_labelBack2 == null )
		{
			m_labelBack2 = GLUILabel.Create();
			m_labelBack2.fontSize = 60;
			m_labelBack2.SetAnchor( 0.5f, 0.5f );
			m_labelBack2.SetPosition( m_btnBack.position.x+145, m_btnBack.position.y+70 );
			m_labelBack2.color = DGUTIL.ToColor( "d2fffd" );
			m_labelBack2.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_result_button_3" );
			AddChild( m_labelBack2 );
		}
		
		if( m_btnChange == null )
		{
			m_btnChange = GLUIButton.Create();
			
			m_btnChange.SetRegularSpriteFrame( GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_sky_2_normal" );
			m_btnChange.SetRegularSpriteFrame( GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_sky_2_press" );
			m_btnChange.Clicked += new EventHandler( OnChange_Clicked );
			m_btnChange.SetPosition ( 1190, 90 );
			m_btnChange.SetScale( 290 / m_btnChange.contentSize.x, 140 / m_btnChange.contentSize.y );			
			AddChild( m_btnChange );
		}
		if( m_labelChange1 == null )
		{
			m_labelChange1 = GLUILabel.Create();
			m_labelChange1.fontSize = 60;
			m_labelChange1.SetAnchor( 0.5f, 0.5f );
			m_labelChange1.SetPosition( m_btnChange.position.x+145, m_btnChange.position.y+68 );
			m_labelChange1.color = DGUTIL.ToColor( "298b99" );
			m_labelChange1.isOutline = true;
			m_labelChange1.outlineOffset = 2;
			m_labelChange1.outlineColor = DGUTIL.ToColor( "00698c" );
			m_labelChange1.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_information_btn_2" );
			AddChild( m_labelChange1 );
		}
		if( m_labelChange2 == null )
		{
			m_labelChange2 = GLUILabel.Create();
			m_labelChange2.fontSize = 60;
			m_labelChange2.SetAnchor( 0.5f, 0.5f );
			m_labelChange2.SetPosition( m_btnChange.position.x+145, m_btnChange.position.y+70 );
			m_labelChange2.color = DGUTIL.ToColor( "d2fffd" );
			m_labelChange2.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_information_btn_2" );
			AddChild( m_labelChange2 );
		}
	}

	void OnChange_Clicked(object sender, EventArgs e)
	{
		// The first hero panel's visibility serves as the toggle state. The two sets are always
		// switched as a whole so they stay opposite, and the caption changes to name the view the
		// next click will show.
		if ( m_xHeroDetail[0].visible )
		{			
			for( int i=0; i<m_xEnemyDetail.Length; i++ ) 
			{
				m_xEnemyDetail[i].visible = true;
			}
			for( int i=0; i<m_xHeroDetail.Length; i++ )
			{
				m_xHeroDetail[i].visible = false;
			}

			m_labelChange1.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_information_btn_3" );
			m_labelChange2.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_information_btn_3" );
		}
		else
		{
			for( int i=0; i<m_xEnemyDetail.Length; i++ ) 
			{
				m_xEnemyDetail[i].visible = false;
			}
			for( int i=0; i<m_xHeroDetail.Length; i++ )
			{
				m_xHeroDetail[i].visible = true;
			}

			m_labelChange1.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_information_btn_2" );
			m_labelChange2.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_battle_information_btn_2" );
		}
	}

	public void InitBattleResuitDetail( UILayerHero[] arrayHero, UILayerHero[] arrayEnemy, bool bStageClear )
	{
		// Only a null hero array stops the call. Slots past an array's length keep whatever they
		// showed before.
		if( arrayHero == null ) return;

		for( int i=0; i<arrayHero.Length; i++ ) 
		{
			m_xHeroDetail[i].InitLayer_BattleResult( arrayHero[i] );
		}
		for( int i=0; i<arrayEnemy.Length; i++ ) 
		{
			m_xEnemyDetail[i].InitLayer_BattleResult( arrayEnemy[i] );
		}

		// The MVP is the highest MVP point total on the winning side: heroes on a clear, enemies
		// otherwise. The comparison is strict, so the earliest unit wins ties; points [5,8,8] pick
		// index 1. If the chosen array is empty, index stays 0 and slot 0 is marked.
		int index = 0;
		if( bStageClear )
		{		
			for( int i=0; i<arrayHero.Length; i++ )
			{
				if( i == 0 ) index = 0;
				else if( arrayHero[i].GetBattleData().GetMvpPoint() > arrayHero[index].GetBattleData().GetMvpPoint() )
				{
					index = i;
				}
			}
			m_xHeroDetail[index].SetMVP();
		}
		else
		{
			for( int i=0; i<arrayEnemy.Length; i++ )
			{
				if( i == 0 ) index = 0;
				else if( arrayEnemy[i].GetBattleData().GetMvpPoint() > arrayEnemy[index].GetBattleData().GetMvpPoint() )
				{
					index = i;
				}
			}
			m_xEnemyDetail[index].SetMVP();
		}
	}

	void OnBackButton_Clicked(object sender, EventArgs e)
	{
		Close( 10 );
	}

	void OnCloseAniFinished(object sender, EventArgs e)
	{
		// The close-animation handler takes the same close path as the back button.
		Close( 10 );
	}

	void Update()
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				// The back key only acts when the popup's parent is a GLUIColorLayer.
				if( parent is GLUIColorLayer )
				{
					GLUIColorLayer xColorLayer = parent as GLUIColorLayer;
					// The scan covers every visible child of the parent, including this popup. It
					// bails out if any of them has a smaller z than this popup, so only the
					// visible child with the lowest z responds to the key.
					for( int i=0; i<xColorLayer.childrenCount; i++ )
					{
						if( xColorLayer.ChildAt(i).visible == false ) continue;
						
						if( transform.position.z > xColorLayer.ChildAt( i ).transform.position.z ) return;
					}
					OnBackButton_Clicked( null, null );
					// The button sound is played by hand here, because calling the handler
					// directly does not go through the button's own click sound.
					AudioManager.instance.PlaySfx( "btn_common_2" );
				}
			}
		}
		else if( Application.platform != RuntimePlatform.IPhonePlayer )
		{
			if (Input.GetKeyUp(KeyCode.Backspace))
			{
				if( parent is GLUIColorLayer )
				{
					GLUIColorLayer xColorLayer = parent as GLUIColorLayer;
					for( int i=0; i<xColorLayer.childrenCount; i++ )
					{
						if( xColorLayer.ChildAt(i).visible == false ) continue;
						
						if( transform.position.z > xColorLayer.ChildAt( i ).transform.position.z ) return;
					}
					OnBackButton_Clicked( null, null );
					AudioManager.instance.PlaySfx( "btn_common_2" );
				}
			}
		}
	}

	
	public static UIBattleResultDetail Create()
	{		
		// The popup is built through GLUtil.CreateComponent instead of a constructor, as the
		// component-based UI elements here are.
		return GLUtil.CreateComponent<UIBattleResultDetail>();
	}
}
