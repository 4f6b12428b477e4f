/*
 * Draws one 800x134 row of a challenge ranking list: rank, user picture, name, level, clear count
 * and registration date. InitLayer_ChallengeRankBar stores the entry and writes every field that
 * comes straight from it. Update then polls DGUserImageDataManager each frame with the entry's
 * user UID. Once that user's image data reports loaded, it swaps in the picture and the name.
 * Until then the labels keep the placeholder texts set in OnAwake.
 */
using UnityEngine;

public class UILayerChallengeRankBar : GLUILayer {

	private GLUISprite		m_sprMainBG;
	private GLUISprite		m_sprUserImage;
	private GLUILabel		m_labelUserName;
	private GLUILabel		m_labelUserLevel;
	private GLUILabel		m_labelUserChallenge;
	private GLUILabel		m_labelRegDate;
	private GLUILabel		m_labelRanking;

	/// <summary>
	/// Kept so Update can look up the user each frame. A UID of zero disables that lookup.
	/// </summary>
	private STRUCT_CHALLENGE	m_tChallengeData;

	public UILayerChallengeRankBar() : base() {

	}

	protected override void OnAwake() {
		base.OnAwake();
		SetContentSize( 800.0f, 134.0f );

		if ( null == m_sprMainBG ) {

			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( "SCChallenge" ), "sprite_challenge_rank_list" );
			m_sprMainBG.SetAnchor( 0.5f, 0.5f );
			m_sprMainBG.SetPosition( contentSize.x/2.0f, contentSize.y/2.0f );
			m_sprMainBG.SetScale( 800.0f / m_sprMainBG.contentSize.x, 134.0f / m_sprMainBG.contentSize.y );
			AddChild( m_sprMainBG );
		}

		if ( null == m_sprUserImage ) {

			m_sprUserImage = GLUISprite.Create();
			// This plain frame is a placeholder. Update only replaces a frame that is not null, so
			// assigning one here is what allows the real picture to be swapped in.
			m_sprUserImage.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "BG_white" );
			m_sprUserImage.SetAnchor( 0.0f, 0.0f );
			m_sprUserImage.SetPosition( 158.0f, 13.0f );
			m_sprUserImage.SetScale( 110.0f / m_sprUserImage.contentSize.x, 110.0f / m_sprUserImage.contentSize.y );
			AddChild( m_sprUserImage );
		}

		if ( null == m_labelUserName ) {

			m_labelUserName = GLUILabel.Create();
			m_labelUserName.SetAnchor( 0.0f, 0.5f );
			m_labelUserName.SetPosition( 294.0f, 34.0f );
			m_labelUserName.fontSize = 34;
			m_labelUserName.color = DGUTIL.ToColor("9D6F24");
			// Placeholder texts like this one, "LV 99" and "99999" stay visible until
			// InitLayer_ChallengeRankBar or Update overwrite them.
			m_labelUserName.text = "UNKNOWN";
			AddChild( m_labelUserName );
		}

		if ( null == m_labelUserChallenge ) {

			m_labelUserChallenge = GLUILabel.Create();
			m_labelUserChallenge.SetAnchor( 0.0f, 0.5f );
			m_labelUserChallenge.SetPosition( 294.0f, 110.0f );
			m_labelUserChallenge.fontSize = 24;
			m_labelUserChallenge.color = DGUTIL.ToColor("FFD400");
			m_labelUserChallenge.isOutline = true;
			m_labelUserChallenge.outlineOffset = 1.0f;
			m_labelUserChallenge.outlineColor = DGUTIL.ToColor("663D14");
			AddChild( m_labelUserChallenge );
		}

		if ( null == m_labelUserLevel ) {

			m_labelUserLevel = GLUILabel.Create();
			m_labelUserLevel.SetAnchor( 0.0f, 0.5f );
			m_labelUserLevel.SetPosition( 294.0f, 74.0f );
			m_labelUserLevel.fontSize = 24;
			m_labelUserLevel.color = DGUTIL.ToColor("FF9C00");
			m_labelUserLevel.isOutline = true;
			m_labelUserLevel.outlineOffset = 1.0f;
			m_labelUserLevel.outlineColor = DGUTIL.ToColor("663D14");
			m_labelUserLevel.text = "LV 99";
			AddChild( m_labelUserLevel );
		}

		if ( null == m_labelRanking ) {

			m_labelRanking = GLUILabel.Create();
			m_labelRanking.SetAnchor( 0.5f, 0.5f );
			m_labelRanking.SetPosition( 70.0f, contentSize.y/2.0f );
			m_labelRanking.fontSize = 30;
			m_labelRanking.color = DGUTIL.ToColor("FFFFFF");
			m_labelRanking.text = "99999";
			m_labelRanking.isOutline = true;
			m_labelRanking.outlineColor = DGUTIL.ToColor("000000");
			m_labelRanking.outlineOffset = 2.0f;
			AddChild( m_labelRanking );
		}

		if ( null == m_labelRegDate ) {

			m_labelRegDate = GLUILabel.Create();
			m_labelRegDate.SetAnchor( 0.5f, 0.5f );
			m_labelRegDate.SetPosition( 690.0f, contentSize.y/2.0f );
			m_labelRegDate.fontSize = 34;
			m_labelRegDate.color = DGUTIL.ToColor("330901");
			m_labelRegDate.text = "99999";
			m_labelRegDate.isOutline = true;
			m_labelRegDate.outlineColor = DGUTIL.ToColor("663D14");
			m_labelRegDate.outlineOffset = 1.0f;
			m_labelRegDate.alignment = TextAlignment.Center;
			AddChild( m_labelRegDate );
		}
	}

	public void InitLayer_ChallengeRankBar(STRUCT_CHALLENGE tChallenge) {

		m_tChallengeData = tChallenge;

		// The font shrinks as the rank gains digits: below 10 uses 50, below 100 uses 40, below
		// 1000 uses 35, and anything else uses 30. For example, rank 250 gets 35. Zero or negative
		// ranks fall into the first case.
		if(m_tChallengeData.nChallengeRanking < 10)
		{
			m_labelRanking.fontSize = 50;
		}				
		else if(m_tChallengeData.nChallengeRanking < 100)
		{
			m_labelRanking.fontSize = 40;
		}
		else if(m_tChallengeData.nChallengeRanking < 1000)
		{
			m_labelRanking.fontSize = 35;
		}
		else
		{
			m_labelRanking.fontSize = 30;
		}

		m_labelRanking.text = m_tChallengeData.nChallengeRanking.ToString();
		// The clear count sits directly between the title and grade texts: a space precedes it and
		// none follows.
		m_labelUserChallenge.text = string.Format("{0} {1}{2}", Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_title"), m_tChallengeData.nClearNumber, Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_grade"));
		m_labelUserLevel.text = string.Format("LV {0}", m_tChallengeData.nUserLevel);
		// The stored nRegDate is converted by DGUTIL.GetLocalDateTime and shown as date over time
		// on two lines, centred by the alignment set in OnAwake.
		m_labelRegDate.text = string.Format("{0}\n{1}", DGUTIL.GetLocalDateTime(m_tChallengeData.nRegDate).ToShortDateString(), DGUTIL.GetLocalDateTime(m_tChallengeData.nRegDate).ToShortTimeString());
	}

	private void Update() {

		if ( m_tChallengeData.nUserUID != 0 ) {

			DGUserImageData tUserImageData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData( m_tChallengeData.nUserUID.ToString() );

			if ( null != tUserImageData && tUserImageData.IsLoadImage() == true ) {

				// Comparing frames means anchor, position and scale are reapplied only when the
				// picture actually changes. Scale is recomputed because the loaded frame can
				// differ in size, while the box stays 110x110.
				if ( m_sprUserImage.spriteFrame != null &&
					m_sprUserImage.spriteFrame != tUserImageData.GetSpriteFrame() ) {

					m_sprUserImage.spriteFrame = tUserImageData.GetSpriteFrame();
					m_sprUserImage.SetAnchor( 0.0f, 0.0f );
					m_sprUserImage.SetPosition( 158.0f, 13.0f );
					m_sprUserImage.SetScale( 110.0f / m_sprUserImage.contentSize.x, 110.0f / m_sprUserImage.contentSize.y );
				}

				// userData holds the untrimmed name last applied. The label is therefore rewritten
				// only when the name in the data changes, not every frame, even though the shown
				// text is cut to 15 by StringResize.
				if ( null == m_labelUserName.userData ||
					m_labelUserName.userData != tUserImageData.strUserName ) {

					m_labelUserName.text = DGUTIL.StringResize( tUserImageData.strUserName, 15 );
					m_labelUserName.userData = tUserImageData.strUserName;
				}
			}
		}
	}

	/// <summary>
	/// Made through GLUtil.CreateComponent; the `new` hides the base Create so this type is
	/// returned.
	/// </summary>
	public static new UILayerChallengeRankBar Create() {
        return GLUtil.CreateComponent<UILayerChallengeRankBar>();
    }
}
