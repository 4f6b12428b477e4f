/*
 * Shows one battle friend as a 1440×230 row with a background, avatar, name, challenge and league
 * lines, three hero thumbnails, HP/attack/speed totals, a friendship icon and an action button.
 * OnAwake builds each child once with placeholder text. InitStageFriendBar or
 * InitBattleResultFriendBar then fills the children from a STRUCT_BATTLEFRIEND and decides what
 * the button does. The stored friend is shared with Update, which polls the user image manager
 * each frame and swaps in the avatar and display name once that user's image has loaded.
 */
using UnityEngine;

public class UILayerStageFriendBar : GLUILayer {

    GLUISprite			m_sprMainBG;
    GLUISprite          m_sprUserImage;

    GLUILabel			m_labelUserName;

    GLUILabel			m_labelUserLevel;
    GLUILabel           m_labelUserChallenge;

    UIlayerHeroThumbnail[]	    m_layerHeroThumbnail;

    GLUISprite			m_sprHP;
    GLUILabel			m_labelHP;

    GLUISprite			m_sprAttack;
    GLUILabel			m_labelAttack;

    GLUISprite			m_sprSpeed;
    GLUILabel			m_labelSpeed;

    GLUIButton          m_btnSelect;
    GLUILabel           m_labelSelect;
    GLUILabel           m_labelSelect2;

    /// <summary>
    /// Friend shown by the row. Each Init call replaces it, and Update, the select handler and the
    /// friend-request handler read it for the UID.
    /// </summary>
    STRUCT_BATTLEFRIEND m_tBattleFriend;
    public STRUCT_BATTLEFRIEND tBattleFriend { get { return m_tBattleFriend; } }
    GLUISprite          m_sprFriendShip;
    GLUILabel           m_labelFriendShip;
    string              m_strBarType;
    protected override void OnAwake()
    {
        base.OnAwake ();
		// Child positions below are in this 1440×230 space. The background is centred at (720,
		// 115) and scaled to fill it exactly.
		SetContentSize (1440f,230f);
        // A fresh empty struct gives Update something non-null to read before either Init method
        // runs. Update does nothing while the UID it holds is 0.
        m_tBattleFriend = new STRUCT_BATTLEFRIEND();
        m_strBarType = string.Empty;
        if( m_sprMainBG == null )
		{
			m_sprMainBG = GLUISprite.Create ();
            m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_list_bar");
            m_sprMainBG.SetAnchor(0.5f, 0.5f);
            m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
            // Scale is the target size divided by the frame's own size, so any frame fills
            // 1440×230. The same pattern fits the avatar to 148×148 and the stat icons to 40×40.
            m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
            AddChild(m_sprMainBG);
		}

        if (m_sprUserImage == null )
        {
            m_sprUserImage = GLUISprite.Create();
            // The white placeholder stays until Update finds the loaded avatar. Update only swaps
            // when the current frame is non-null, so a frame has to be set here.
            m_sprUserImage.SetSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
            m_sprUserImage.SetAnchor(0, 0 );
            m_sprUserImage.SetPosition( 50f, 44f );
            m_sprUserImage.SetScale( 148f / m_sprUserImage.contentSize.x, 148f / m_sprUserImage.contentSize.y);
            AddChild( m_sprUserImage );

        }

        if( m_labelUserName == null )
        {
            m_labelUserName = GLUILabel.Create();
            m_labelUserName.SetAnchor(0, 0.5f);
            m_labelUserName.SetPosition(220f, 85f);
            m_labelUserName.fontSize = 40;
            m_labelUserName.color = DGUTIL.ToColor("FFFFFF");
            m_labelUserName.isOutline = true;
            m_labelUserName.outlineOffset = 1f;
            m_labelUserName.outlineColor = DGUTIL.ToColor("864725");
            // This placeholder name and the placeholder stat numbers below are overwritten by the
            // Init methods.
            m_labelUserName.text = "USER NAME";
            AddChild(m_labelUserName);
        }

        if (m_labelUserChallenge == null)
        {
            m_labelUserChallenge = GLUILabel.Create();
            m_labelUserChallenge.SetAnchor(0, 0.5f);
            m_labelUserChallenge.SetPosition(220f, 178f);
            m_labelUserChallenge.color = DGUTIL.ToColor("FDAC2D");
            m_labelUserChallenge.fontSize = 28;
            AddChild(m_labelUserChallenge);
        }
        if( m_labelUserLevel == null )
        {
            m_labelUserLevel = GLUILabel.Create();
            m_labelUserLevel.SetAnchor(0, 0.5f);
            m_labelUserLevel.SetPosition(220f, 138f);
            m_labelUserLevel.color = DGUTIL.ToColor("FDAC2D");
            m_labelUserLevel.fontSize = 28;
            m_labelUserLevel.text = "LV 99";
            AddChild(m_labelUserLevel);
        }

		if( m_layerHeroThumbnail == null )
		{
			// Three thumbnails are placed 170 units apart going left from x 820 (820, 650, 480).
			// Both Init methods index tCardData over the same 0..2 range, so the friend's card
			// data needs at least three entries.
			m_layerHeroThumbnail = new UIlayerHeroThumbnail[3];
			for( int i = 0; i < m_layerHeroThumbnail.Length ; ++i)
			{
				m_layerHeroThumbnail[i] = UIlayerHeroThumbnail.Create();
                m_layerHeroThumbnail [i].SetPosition ( 820f - 170f*i, 14f);
				AddChild(m_layerHeroThumbnail[i]);
			}
		}

		if( m_sprHP  == null )
		{
			m_sprHP = GLUISprite.Create ();
			m_sprHP.SetSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCCommon"), "sprite_hero_hp");
            m_sprHP.SetAnchor(0, 0.5f);
            m_sprHP.SetPosition(1000f, 190f);
            m_sprHP.SetScale(40f / m_sprHP.contentSize.x, 40f / m_sprHP.contentSize.y);
            AddChild(m_sprHP);
		}
		
		if( m_labelHP == null )
		{
			m_labelHP = GLUILabel.Create ();
			m_labelHP.SetAnchor(0f, 0.5f);
            m_labelHP.SetPosition(1050f, 190f);
			m_labelHP.fontSize = 30;
			m_labelHP.color = DGUTIL.ToColor("864725");
			m_labelHP.text = "99999";
			AddChild(m_labelHP);
		}
		
		if( m_sprAttack  == null )
		{
			m_sprAttack = GLUISprite.Create ();
			m_sprAttack.SetSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCCommon"), "sprite_hero_att");
            m_sprAttack.SetAnchor(0, 0.5f);
            m_sprAttack.SetPosition(1000f, 120f);
            m_sprAttack.SetScale(40f / m_sprAttack.contentSize.x, 40f / m_sprAttack.contentSize.y);
            AddChild(m_sprAttack);
		}
		
		if( m_labelAttack == null )
		{
			m_labelAttack = GLUILabel.Create ();
			m_labelAttack.SetAnchor(0f, 0.5f);
            m_labelAttack.SetPosition(1050f, 120f);
			m_labelAttack.fontSize = 30;
			m_labelAttack.color = DGUTIL.ToColor("864725");
			m_labelAttack.text = "88888";
			AddChild(m_labelAttack);
		}
		
		if( m_sprSpeed  == null )
		{
			m_sprSpeed = GLUISprite.Create ();
			m_sprSpeed.SetSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCCommon"), "sprite_hero_speed");
            m_sprSpeed.SetAnchor(0, 0.5f);
            m_sprSpeed.SetPosition(1000f, 50f);
            m_sprSpeed.SetScale(40f / m_sprSpeed.contentSize.x, 40f / m_sprSpeed.contentSize.y);
            AddChild(m_sprSpeed);
		}
		
		if( m_labelSpeed == null )
		{
			m_labelSpeed = GLUILabel.Create ();
			m_labelSpeed.SetAnchor(0f, 0.5f);
            m_labelSpeed.SetPosition(1050f, 50f);
			m_labelSpeed.fontSize = 30;
			m_labelSpeed.color = DGUTIL.ToColor("864725");
            m_labelSpeed.text = "77777";
			AddChild(m_labelSpeed);
		}

        if (m_sprFriendShip == null)
        {
            m_sprFriendShip = GLUISprite.Create();
            m_sprFriendShip.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_friendship");
            m_sprFriendShip.SetPosition(30f, 170f);
            m_sprFriendShip.SetScale(40f / m_sprFriendShip.contentSize.x, 40f / m_sprFriendShip.contentSize.y);
            // Hidden until an Init method finds the friend in the player's friend list.
            m_sprFriendShip.visible = false;
            AddChild(m_sprFriendShip);
        }

        if (m_labelFriendShip == null)
        {
            m_labelFriendShip = GLUILabel.Create();
            m_labelFriendShip.SetAnchor(0.5f, 0.5f);
            m_labelFriendShip.SetPosition(830f, 124f);
            m_labelFriendShip.fontSize = 30;
            m_labelFriendShip.color = DGUTIL.ToColor("FFFFFF");
            AddChild(m_labelFriendShip);
        }

        if (m_btnSelect == null)
        {
            m_btnSelect = GLUIButton.Create();
            // Frame slots 0, 1 and 2 get the normal, pressed and disabled art.
            // InitBattleResultFriendBar replaces slot 2 for existing friends.
            m_btnSelect.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_normal");
            m_btnSelect.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_press");
            m_btnSelect.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnSelect.SetAnchor(0.5f, 0.5f);
            m_btnSelect.SetPosition(1290f, 120f);
            m_btnSelect.SetScale(228f / m_btnSelect.contentSize.x, 96f / m_btnSelect.contentSize.y);
            AddChild(m_btnSelect);
        }

        // Both caption labels share the button's centre. In the battle-result layout they carry
        // the same text, with this one moved 4 units lower and outlined so the pair reads as a
        // two-tone caption.
        if ( m_labelSelect2 == null)
        {
            m_labelSelect2 = GLUILabel.Create();
            m_labelSelect2.SetAnchor(0.5f, 0.5f);
            m_labelSelect2.SetPosition(1290f, 120f);
            m_labelSelect2.fontSize = 50;
            m_labelSelect2.color = DGUTIL.ToColor("FFFFFF");
            AddChild(m_labelSelect2);
        }

        if ( m_labelSelect == null)
        {
            m_labelSelect = GLUILabel.Create();
            m_labelSelect.SetAnchor(0.5f, 0.5f);
            m_labelSelect.SetPosition(1290f, 120f);
            m_labelSelect.fontSize = 50;
            m_labelSelect.color = DGUTIL.ToColor("FFFFFF");
            // Fixed default caption used by the stage-selection layout, where only this label has
            // text.
            m_labelSelect.text = "선택";
            AddChild(m_labelSelect);
        }
    }
    /// <summary>
    /// Fills the row for choosing a stage helper and wires the button to OnSelectButton_Clicked.
    /// When tBattleFriend is null, the field becomes null and every child keeps its previous
    /// content.
    /// </summary>
    public void InitStageFriendBar (STRUCT_BATTLEFRIEND tBattleFriend)
    {
        m_tBattleFriend = tBattleFriend;
        
        if ( m_tBattleFriend != null)
        {
            m_btnSelect.Clicked += new System.EventHandler(OnSelectButton_Clicked);

            m_labelUserName.text = m_tBattleFriend.tUserData.strGameNickName;
            for (int i = 0; i < m_layerHeroThumbnail.Length; i++)
            {
                m_layerHeroThumbnail[i].initLayer_HeroThumbnail(m_tBattleFriend.tCardData[i], false, 0, 98);
            }
            m_labelHP.text = tBattleFriend.GetHP().ToString();
            m_labelAttack.text = tBattleFriend.GetAttack().ToString();
            m_labelSpeed.text = tBattleFriend.GetSpeed().ToString();
            // The challenge line is title text, a space, the clear count, then the grade text with
            // no space before it. For example, a count of 12 gives "<title> 12<grade>".
            m_labelUserChallenge.text = string.Format("{0} {1}{2}",
               Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_title"),
               m_tBattleFriend.tUserData.nChallengeClearNumber,
               Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_grade"));
            // A ranking of 0 is shown as a dash in place of a number.
            if (tBattleFriend.tUserData.nLeagueRanking != 0)
            {
                m_labelUserLevel.text = string.Format("리그 {0} 위", tBattleFriend.tUserData.nLeagueRanking);
            }
            else
            {
                m_labelUserLevel.text = string.Format("리그 - 위");
            }

            // Friendship is looked up on the player when Init runs, so the icon reflects the
            // friend list at that moment.
            if (MainApp.instance.GamePlayer.IsFriend(tBattleFriend.tUserData.nUserUID))
            {
                m_sprFriendShip.visible = true;
            }
            else
            {
                m_sprFriendShip.visible = false;
            }
        }
    }
    /// <summary>
    /// Battle-result variant. The whole row is hidden when the friend is null or has UID 0.
    /// Otherwise it fills the same data as InitStageFriendBar and turns the button into a
    /// friend-status control.
    /// </summary>
    public void InitBattleResultFriendBar(STRUCT_BATTLEFRIEND tBattleFriend, int nFriendShip )
    {
        m_tBattleFriend = tBattleFriend;
        // Label positions are reset on each call. The second caption sits 4 units lower so its
        // outlined copy shows beneath the main text.
        m_labelSelect.SetPosition(1290f, 120f);
        m_labelSelect2.SetPosition(1290f, 116f);
        if (m_tBattleFriend != null && m_tBattleFriend.tUserData.nUserUID != 0)
        {
            visible = true;
            m_labelUserName.text = m_tBattleFriend.tUserData.strGameNickName;
            for (int i = 0; i < m_layerHeroThumbnail.Length; i++)
            {
                m_layerHeroThumbnail[i].initLayer_HeroThumbnail(m_tBattleFriend.tCardData[i], false, 0, 98);
            }
            m_labelHP.text = tBattleFriend.GetHP().ToString();
            m_labelAttack.text = tBattleFriend.GetAttack().ToString();
            m_labelSpeed.text = tBattleFriend.GetSpeed().ToString();

            m_labelUserChallenge.text = string.Format("{0} {1}{2}",
                Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_title"),
                m_tBattleFriend.tUserData.nChallengeClearNumber,
                Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_grade"));
            if (tBattleFriend.tUserData.nLeagueRanking != 0)
            {
                m_labelUserLevel.text = string.Format("리그 {0} 위", tBattleFriend.tUserData.nLeagueRanking);
            }
            else
            {
                m_labelUserLevel.text = string.Format("리그 - 위");
            }

            // Existing friends get a non-touchable button showing green art in the disabled slot.
            // Other users get an enabled button that sends a friend request.
            if ( MainApp.instance.GamePlayer.IsFriend(tBattleFriend.tUserData.nUserUID)  )
            {
                m_sprFriendShip.visible = true;
                m_btnSelect.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_green_normal");
                m_btnSelect.touchEnabled = false;
                // Rescaled to 230×110 after the disabled frame changes, because the fit depends on
                // the frame's own size. The same size is applied after a successful request.
                m_btnSelect.SetScale(230f / m_btnSelect.contentSize.x, 110f / m_btnSelect.contentSize.y);
                m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_myfriend");
                m_labelSelect.color = DGUTIL.ToColor("cbff9c");
                m_labelSelect2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_myfriend");
                m_labelSelect2.color = DGUTIL.ToColor("19a807");
                m_labelSelect2.isOutline = true;
                m_labelSelect2.outlineOffset = 2f;
                m_labelSelect2.outlineColor = DGUTIL.ToColor("3e8834");
            }
            else
            {
                m_sprFriendShip.visible = false;
                m_btnSelect.touchEnabled = true;
                m_btnSelect.Clicked += new System.EventHandler(OnAddFriend_Clicked);
                m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_tab_call");
                m_labelSelect.color = DGUTIL.ToColor("fffacd");
                m_labelSelect2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_tab_call");
                m_labelSelect2.color = DGUTIL.ToColor("b88337");
                m_labelSelect2.isOutline = true;
                m_labelSelect2.outlineOffset = 2f;
                m_labelSelect2.outlineColor = DGUTIL.ToColor("8c4f00");
            }
        }
        else
        {
            visible = false;
        }
    }
    /// <summary>
    /// Confirms this friend as the stage helper. It closes the sub-popup and stores the friend on
    /// the player before building the formation list with argument 1, then opens the battle main
    /// screen.
    /// </summary>
    void OnSelectButton_Clicked(object sender, System.EventArgs e)
    {
        MainApp.instance.GamePlayer.CloseSubPopup();
        MainApp.instance.GamePlayer.SetCurrentStageFriend(m_tBattleFriend);
        MainApp.instance.GamePlayer.InitBattleFormationList(1);
        MainApp.instance.GamePlayer.OpenBattleMain();
    }
    /// <summary>
    /// Sends a friend request for the shown user, and the reply arrives in
    /// OnFriendRequestUser_Completed. m_tBattleFriend is set here because only
    /// InitBattleResultFriendBar subscribes this handler, and only after its null and UID checks.
    /// </summary>
    void OnAddFriend_Clicked(object sender, System.EventArgs e)
    {
        HEROFriendRequestUserCommand command = new HEROFriendRequestUserCommand();

        command.nAckUserUID = m_tBattleFriend.tUserData.nUserUID;

        command.Completed +=
            new System.EventHandler(OnFriendRequestUser_Completed);
        command.Send();
    }
    /// <summary>
    /// Only a success string of exactly "true" changes the row. In that case the caption switches
    /// to the requested text in grey and the button is disabled. Any other reply leaves the button
    /// touchable.
    /// </summary>
    void OnFriendRequestUser_Completed(object sender, System.EventArgs e)
    {
        HEROFriendRequestUserCommand command = (HEROFriendRequestUserCommand)sender;
        Response res = command.response;
        HEROFriendRequestUserResponse responseLogin = res as HEROFriendRequestUserResponse;
        if (responseLogin.strSuccess == "true")
        {
            m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_requested");
            m_labelSelect2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_requested");
            m_labelSelect2.color = DGUTIL.ToColor("939393");
            m_labelSelect2.isOutline = true;
            m_labelSelect2.outlineOffset = 2f;
            m_labelSelect2.outlineColor = DGUTIL.ToColor("7d7d7d");
            m_labelSelect.color = DGUTIL.ToColor("efefec");
            m_btnSelect.touchEnabled = false;
            m_btnSelect.SetScale(230f / m_btnSelect.contentSize.x, 110f / m_btnSelect.contentSize.y);
        }
    }
    /// <summary>
    /// Runs every frame. It reads the avatar and name for the shown user from
    /// DGUserImageDataManager, which UILayerStageFriendBoard fills through AddUserImageData.
    /// Nothing happens until a friend with a non-zero UID is stored and that user's image reports
    /// loaded.
    /// </summary>
    void Update()
    {
        if (m_tBattleFriend != null && m_tBattleFriend.tUserData.nUserUID != 0)
        {
            DGUserImageData userImageData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(m_tBattleFriend.tUserData.nUserUID.ToString());
            if (userImageData != null && userImageData.IsLoadImage())
            {
                // Swaps only when the loaded frame differs from the current one, so after the
                // first swap this is just a comparison. Anchor, position and scale are redone
                // because the new frame's size changes the fit to 148×148.
                if (m_sprUserImage.spriteFrame != null && m_sprUserImage.spriteFrame != userImageData.GetSpriteFrame(true))
                {
                    m_sprUserImage.spriteFrame = userImageData.GetSpriteFrame(true);
                    m_sprUserImage.SetAnchor(0, 0);
                    m_sprUserImage.SetPosition(50f, 44f);
                    m_sprUserImage.SetScale(148f / m_sprUserImage.contentSize.x, 148f / m_sprUserImage.contentSize.y);

                }

                // userData caches the raw name so the resize runs only when the name changes. The
                // label then shows the name passed through StringResize with 15, replacing the
                // nickname set by Init.
                if (m_labelUserName.userData == null || m_labelUserName.userData != userImageData.strUserName)
                {
                    m_labelUserName.text = DGUTIL.StringResize(userImageData.strUserName, 15);
                    m_labelUserName.userData = userImageData.strUserName;
                }

            }
        }
    }
    /// <summary>
    /// Factory used by UILayerStageFriendBoard.AddStageFriendBar.
    /// </summary>
    public static UILayerStageFriendBar Create ()
	{
		return GLUtil.CreateComponent<UILayerStageFriendBar> ();
	}
}
