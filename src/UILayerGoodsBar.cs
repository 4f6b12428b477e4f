/*
 * Builds and refreshes a horizontal top bar with two parts: a player profile block (portrait, VIP
 * badge, level, experience gauge, challenge floor, league rank and name) and counters for stamina,
 * ruby, gold and friendship. OnAwake creates every widget with placeholder text. InitGoodsBar then
 * fills the widgets from MainApp.instance.GamePlayer and the spec tables, so it must run after
 * OnAwake. Update keeps the stamina count and refill timer current, and applies the loaded
 * portrait and name. The stamina button starts a chain of popups that ends either in a purchase
 * command or in the store, and a successful purchase runs InitGoodsBar again.
 */
using UnityEngine;

public class UILayerGoodsBar : GLUILayer
{
	/// <summary>
	/// Profile widgets, all placed relative to m_sprUserImageBorder and shown or hidden together by
	/// the EXP goods type.
	/// </summary>
	private GLUISprite	m_sprUserImage = null;
	private GLUISprite	m_sprUserImageBorder = null;
	private GLUISprite	m_sprVIP = null;
	private GLUILabel m_labelChallenge = null;
	private GLUILabel m_labelLeague = null;
	private GLUILabel m_labelUserName = null;
	private GLUILabel m_labelUserLevel = null;
	private GLUILabel m_labelUserExp = null;
	private GLUISprite	m_sprUserExp = null;

	/// <summary>
	/// Stamina group: the button, the current/max count, and a refill countdown placed below them.
	/// </summary>
	private GLUIButton	m_btnStamina = null;
	private GLUILabel	m_labelStamina = null;
	private GLUILabel	m_labelStaminaRefill = null;

	private GLUIButton	m_btnGold = null;
	private GLUILabel	m_labelGold = null;
	private GLUIButton	m_btnRuby = null;
	private GLUILabel	m_labelRuby = null;

	private GLUIButton	m_btnSelect = null;
	private GLUISprite	m_sprFriendShip = null;
	private GLUILabel	m_labelFriendShip = null;


	public UILayerGoodsBar()
	{

	}

	// Invoked when created
	protected override void OnAwake()
	{
		base.OnAwake();

		// The bar is 1920 by 94 units. With the 26-unit margin added, the four goods columns start
		// at x = 462, 782, 1116 and 1462.
		SetContentSize(1920.0f, 94.0f);
		float fMarginX = 26.0f;
		float fPosX1 = 436.0f + fMarginX;
		float fPosX2 = 756.0f+ fMarginX;
		float fPosX3 = 1090.0f+ fMarginX;
		float fPosX4 = 1436.0f+ fMarginX;

		// background
		GLUISprite sprBackground = GLUISprite.Create();
		sprBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_bar");
		sprBackground.SetAnchor(0.5f, 1.0f);
		sprBackground.SetPosition(contentSize.x / 2, contentSize.y );
		// Stretches the background to 1868 units wide and the full 94-unit height, whatever the
		// frame's native size. Centred at x = 960, this leaves 26 units on each side of the 1920
		// width.
		sprBackground.SetScale(1868.0f / sprBackground.contentSize.x, contentSize.y / sprBackground.contentSize.y);
		AddChild(sprBackground);

		// user image
		if(m_sprUserImage == null) {
			m_sprUserImage = GLUISprite.Create();
			m_sprUserImage.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
			// Placed at the border position plus (40, 64), which works out to (66, -12). The
			// profile block therefore reaches below the bar's bottom edge.
			m_sprUserImage.SetPosition(fMarginX + 40.0f, contentSize.y - 170.0f + 64);
			// Scales whatever frame is set to an 80 by 80 square. Update repeats this step after
			// it swaps in a different frame.
			m_sprUserImage.SetScale(80.0f / m_sprUserImage.contentSize.x, 80.0f / m_sprUserImage.contentSize.y);
			AddChild(m_sprUserImage);
		}

		if(m_sprUserImageBorder == null) {
			m_sprUserImageBorder = GLUISprite.Create();
			m_sprUserImageBorder.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_profile_board");
			m_sprUserImageBorder.SetPosition(fMarginX, contentSize.y -170.0f);
			m_sprUserImageBorder.SetScale(648.0f / m_sprUserImageBorder.contentSize.x, 164.0f / m_sprUserImageBorder.contentSize.y);
			AddChild(m_sprUserImageBorder);


		}

		if(m_sprVIP == null) {
			m_sprVIP = GLUISprite.Create();
			m_sprVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_vip_0");
			// Reads the border's position, so the border must be created before this badge and
			// before the profile labels that follow.
			m_sprVIP.SetPosition(m_sprUserImageBorder.position.x + 36.0f, m_sprUserImageBorder.position.y + 30.0f);
			m_sprVIP.SetScale(90.0f / m_sprVIP.contentSize.x, 32.0f / m_sprVIP.contentSize.y);
			AddChild(m_sprVIP);
		}

		if(m_labelChallenge == null) {
			m_labelChallenge = GLUILabel.Create();
			m_labelChallenge.SetAnchor(0, 0.5f);
			m_labelChallenge.SetPosition(m_sprUserImageBorder.position.x + 150.0f,m_sprUserImageBorder.position.y + 24.0f);
			m_labelChallenge.color = DGUTIL.ToColor("FBA057");
			m_labelChallenge.fontSize = 30;
			m_labelChallenge.isOutline = true;
			m_labelChallenge.outlineColor = DGUTIL.ToColor("000000");
			m_labelChallenge.outlineOffset = 2.0f;
			// Placeholder text that InitGoodsBar replaces with the cleared floor count from the
			// player.
			m_labelChallenge.text = "시련의 탑 999층";

			AddChild(m_labelChallenge);
		}

		if(m_labelLeague == null) {
			m_labelLeague = GLUILabel.Create();
			m_labelLeague.SetAnchor(0, 0.5f);
			m_labelLeague.SetPosition(m_sprUserImageBorder.position.x + 380.0f,m_sprUserImageBorder.position.y + 24.0f);
			m_labelLeague.color = DGUTIL.ToColor("FFEE93");
			m_labelLeague.fontSize = 30;
			m_labelLeague.isOutline = true;
			m_labelLeague.outlineColor = DGUTIL.ToColor("000000");
			m_labelLeague.outlineOffset = 1.0f;
			m_labelLeague.text = "99999위";
			
			AddChild(m_labelLeague);
		}

		if(m_labelUserName == null) {
			m_labelUserName = GLUILabel.Create();
			m_labelUserName.SetAnchor(0.5f, 0.5f);
			m_labelUserName.SetPosition(m_sprUserImageBorder.position.x + 260.0f, m_sprUserImageBorder.position.y + 126.0f);
			m_labelUserName.color = DGUTIL.ToColor("FFFFFF");
			m_labelUserName.fontSize = 32;
			m_labelUserName.isOutline = true;
			m_labelUserName.outlineColor = DGUTIL.ToColor("000000");
			m_labelUserName.outlineOffset = 1.0f;
			m_labelUserName.text = "USER NAME";
			
			AddChild(m_labelUserName);
		}

		if(m_labelUserLevel == null) {
			m_labelUserLevel = GLUILabel.Create();
			m_labelUserLevel.SetAnchor(0.5f, 0.5f);
			m_labelUserLevel.SetPosition(m_sprUserImageBorder.position.x + 164.0f, m_sprUserImageBorder.position.y + 64.0f);
			m_labelUserLevel.color = DGUTIL.ToColor("FFE44F");
			m_labelUserLevel.fontSize = 30;
			m_labelUserLevel.isOutline = true;
			m_labelUserLevel.outlineColor = DGUTIL.ToColor("8C5600");
			m_labelUserLevel.outlineOffset = 1.0f;
			m_labelUserLevel.text = "LV99";
			AddChild(m_labelUserLevel);
		}

		if(m_sprUserExp == null) {
			m_sprUserExp = GLUISprite.Create();
			m_sprUserExp.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "sprite_lobby_profile_EXPgauge");
			// The bottom-left anchor keeps the gauge's left edge fixed when InitGoodsBar shrinks
			// its X scale to show progress.
			m_sprUserExp.SetAnchor(0.0f,0.0f);
			m_sprUserExp.SetPosition(m_sprUserImageBorder.position.x + 200.0f, m_sprUserImageBorder.position.y + 62.0f);
			m_sprUserExp.SetScale(200.0f / m_sprUserExp.contentSize.x, 30.0f / m_sprUserExp.contentSize.y);
			AddChild(m_sprUserExp);
		}

		if(m_labelUserExp == null) {
			m_labelUserExp = GLUILabel.Create();
			m_labelUserExp.SetAnchor(0.5f, 0.5f);
			m_labelUserExp.SetPosition(m_sprUserImageBorder.position.x + 300.0f,m_sprUserImageBorder.position.y + 78.0f);
			m_labelUserExp.color = DGUTIL.ToColor("F6FFE2");
			m_labelUserExp.fontSize = 24;
			m_labelUserExp.isOutline = true;
			m_labelUserExp.outlineColor = DGUTIL.ToColor("032714");
			m_labelUserExp.outlineOffset = 2.0f;
			m_labelUserExp.text = "999 / 999";
			
			AddChild(m_labelUserExp);
		}


		// stamina
		if(m_btnStamina == null) {
			m_btnStamina = GLUIButton.Create();
			m_btnStamina.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_stamina_normal");
			m_btnStamina.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_stamina_press");
			m_btnStamina.SetAnchor(0, 0.5f);
			m_btnStamina.SetPosition(fPosX1, contentSize.y / 2);
			m_btnStamina.Clicked += OnBuyStaminaButtonClicked;
			AddChild(m_btnStamina);
		}

		if(m_labelStamina == null) {
			m_labelStamina = GLUILabel.Create();
			// The counters are right-anchored, so a number of any length ends at the column start
			// plus a fixed offset, here 214.
			m_labelStamina.SetAnchor(1, 0.5f);
			m_labelStamina.SetPosition(fPosX1 + 214.0f,contentSize.y / 2);
			m_labelStamina.fontSize = 30;
			m_labelStamina.color = DGUTIL.ToColor("FFFFFF");
			m_labelStamina.text = "88888";
			AddChild(m_labelStamina);
		}

		if(m_labelStaminaRefill == null) {
			m_labelStaminaRefill = GLUILabel.Create();
			m_labelStaminaRefill.SetAnchor(0, 0.5f);
			// Left-aligned 34 units into the stamina column and 30 units below the vertical
			// centre, under the count.
			m_labelStaminaRefill.SetPosition(fPosX1 + 34.0f, contentSize.y / 2 - 30);
			m_labelStaminaRefill.fontSize = 24;
			m_labelStaminaRefill.color = DGUTIL.ToColor("FFEFAE");
			// Stays empty until Update finds stamina below the maximum.
			m_labelStaminaRefill.text = string.Empty;
			m_labelStaminaRefill.isOutline = true;
			m_labelStaminaRefill.outlineColor = DGUTIL.ToColor("000000");
			m_labelStaminaRefill.outlineOffset = 2.0f;
			AddChild(m_labelStaminaRefill);
		}

		// ruby
		if(m_btnRuby == null) {
			m_btnRuby = GLUIButton.Create();
			m_btnRuby.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_ruby_normal");
			m_btnRuby.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_ruby_press");
			m_btnRuby.SetAnchor(0, 0.5f);
			m_btnRuby.SetPosition(fPosX2, contentSize.y / 2);
			m_btnRuby.Clicked += OnRubyButton_Clicked;
			AddChild(m_btnRuby);
		}

		if(m_labelRuby == null) {
			m_labelRuby = GLUILabel.Create();
			m_labelRuby.SetAnchor(1, 0.5f);
			m_labelRuby.SetPosition(fPosX2 + 228.0f,contentSize.y / 2);
			m_labelRuby.fontSize = 30;
			m_labelRuby.color = DGUTIL.ToColor("FFFFFF");
			m_labelRuby.text = string.Empty;
			AddChild(m_labelRuby);
		}

		// gold
		if(m_btnGold == null) {
			m_btnGold = GLUIButton.Create();
			m_btnGold.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_gold_normal");
			m_btnGold.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_gold_press");
			m_btnGold.SetAnchor(0, 0.5f);
			m_btnGold.SetPosition(fPosX3, contentSize.y / 2);
			m_btnGold.Clicked += OnGoldButton_Clicked;
			AddChild(m_btnGold);
		}

		if(m_labelGold == null) {
			m_labelGold = GLUILabel.Create();
			m_labelGold.SetAnchor(1, 0.5f);
			m_labelGold.SetPosition(fPosX3 + 240.0f,contentSize.y / 2);
			m_labelGold.fontSize = 30;
			m_labelGold.color = DGUTIL.ToColor("FFFFFF");
			m_labelGold.text = "99999";
			AddChild(m_labelGold);
		}

		// friendship
		if(m_sprFriendShip == null) {
			m_sprFriendShip = GLUISprite.Create();
			m_sprFriendShip.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "sprite_lobby_friendship");
			m_sprFriendShip.SetAnchor(0.0f, 0.5f);
			m_sprFriendShip.SetPosition(fPosX4, contentSize.y / 2);
			AddChild(m_sprFriendShip);
		}

		if(m_labelFriendShip == null) {
			m_labelFriendShip = GLUILabel.Create();
			m_labelFriendShip.SetAnchor(1, 0.5f);
			m_labelFriendShip.SetPosition(fPosX4 + 244.0f,contentSize.y / 2);
			m_labelFriendShip.fontSize = 30;
			m_labelFriendShip.color = DGUTIL.ToColor("FFFFFF");
			m_labelFriendShip.text = "77777";
			AddChild(m_labelFriendShip);
		}

	}

	/// <summary>
	/// Copies current player data into every widget. OnAwake must have created them first, and this
	/// runs again after a successful stamina purchase.
	/// </summary>
	public void InitGoodsBar()
	{
		// user		
		m_labelUserName.text = MainApp.instance.GamePlayer.tUserData.GetNickName();

		// The VIP frame changes with the level, so position and scale are reapplied to keep the
		// badge at 90 by 32 for frames of any native size.
		m_sprVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.GetVipImageName(MainApp.instance.GamePlayer.tUserData.nVipLevel));
		m_sprVIP.SetPosition(m_sprUserImageBorder.position.x + 36.0f, m_sprUserImageBorder.position.y + 30.0f);
		m_sprVIP.SetScale(90.0f / m_sprVIP.contentSize.x, 32.0f / m_sprVIP.contentSize.y);

		m_labelChallenge.text =  string.Format("시련의 탑 {0}층", MainApp.instance.GamePlayer.GetClearChallengeNumber());

		m_labelUserLevel.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserLevel());

		// Experience is shown relative to the current level: the nNeedExp for this level is the
		// floor, and the nNeedExp for the next level is the ceiling.
		SPEC_LEVEL specMax = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel() + 1);
		SPEC_LEVEL specMin = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel());
		// A missing spec for the next level means the player is at the top level, which shows as a
		// full 200-unit gauge and the text MAX.
		if(specMax == null)
		{
			m_sprUserExp.SetScale(200.0f / m_sprUserExp.contentSize.x, 30.0f / m_sprUserExp.contentSize.y);
			m_labelUserExp.text = "MAX";
		}
		else
		{
			// Example: floor 100, ceiling 300 and nExp 150 give 200 * 50 / 200 = 50 units of the
			// 200-unit gauge, with the text 50 / 200.
			m_sprUserExp.SetScale(200.0f * (MainApp.instance.GamePlayer.tUserData.nExp - specMin.nNeedExp) / (specMax.nNeedExp - specMin.nNeedExp) / m_sprUserExp.contentSize.x, 30.0f / m_sprUserExp.contentSize.y);
			m_labelUserExp.text = string.Format("{0} / {1}", MainApp.instance.GamePlayer.tUserData.nExp - specMin.nNeedExp, specMax.nNeedExp - specMin.nNeedExp);
		}

		// goods
		m_labelRuby.text = string.Format("{0:#,0}", MainApp.instance.GamePlayer.GetUserRuby());
		// The #,0 format adds digit grouping, so 1234567 prints as 1,234,567 under a culture that
		// uses commas, and zero still prints as 0.
		m_labelGold.text = string.Format("{0:#,0}", MainApp.instance.GamePlayer.GetUserGold());
		m_labelFriendShip.text = string.Format("{0:#,0}", MainApp.instance.GamePlayer.GetFriendShip()); 
		m_labelStamina.text = string.Format("{0}/{1}", MainApp.instance.GamePlayer.GetUserStamina(), MainApp.instance.GamePlayer.GetUserMaxStamina());

		// A ranking of 0 shows a dash in place of a number.
		if(MainApp.instance.GamePlayer.tUserData.nLeagueRanking != 0)
			m_labelLeague.text =  string.Format("리그 {0}위", MainApp.instance.GamePlayer.tUserData.nLeagueRanking);
		else
			m_labelLeague.text =  string.Format("리그 - 위");
	}

	/// <summary>
	/// Shows one goods group. A type that matches none of the branches leaves every widget
	/// unchanged.
	/// </summary>
	public void SetVisible(int nGoodsType)
	{
		if(nGoodsType == DGDEFINE.GOODS_TYPE_STAMINA)
		{
			m_btnStamina.visible = true;
			m_labelStamina.visible = true;
			m_labelStaminaRefill.visible = true;
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_RUBY)
		{
			m_btnRuby.visible = true;
			m_labelRuby.visible = true;			
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_GOLD)
		{
			m_btnGold.visible = true;
			m_labelGold.visible = true;
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_FRIENDSHOP)
		{
			m_sprFriendShip.visible = true;
			m_labelFriendShip.visible = true;
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_EXP)
		{
			m_sprUserImage.visible = true;
			m_sprUserImageBorder.visible = true;
			m_sprVIP.visible = true;
			m_labelChallenge.visible = true;
			m_labelLeague.visible = true;
			m_labelUserName.visible = true;
			m_labelUserLevel.visible = true;
			m_labelUserExp.visible = true;
			m_sprUserExp.visible = true;
		}
	}

	/// <summary>
	/// Hides exactly the widgets that SetVisible shows for the same type, and likewise ignores
	/// unmatched types.
	/// </summary>
	public void SetUnvisible(int nGoodsType)
	{
		if(nGoodsType == DGDEFINE.GOODS_TYPE_STAMINA)
		{
			m_btnStamina.visible = false;
			m_labelStamina.visible = false;
			m_labelStaminaRefill.visible = false;
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_RUBY)
		{
			m_btnRuby.visible = false;
			m_labelRuby.visible = false;			
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_GOLD)
		{
			m_btnGold.visible = false;
			m_labelGold.visible = false;
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_FRIENDSHOP)
		{
			m_sprFriendShip.visible = false;
			m_labelFriendShip.visible = false;
		}
		else if(nGoodsType == DGDEFINE.GOODS_TYPE_EXP)
		{
			m_sprUserImage.visible = false;
			m_sprUserImageBorder.visible = false;
			m_sprVIP.visible = false;
			m_labelChallenge.visible = false;
			m_labelLeague.visible = false;
			m_labelUserName.visible = false;
			m_labelUserLevel.visible = false;
			m_labelUserExp.visible = false;
			m_sprUserExp.visible = false;
		}
	}

	public void Update()
	{
		// Both branches rewrite the stamina count. The branches differ only in whether a refill
		// countdown is shown.
		if(MainApp.instance.GamePlayer.GetUserMaxStamina() > MainApp.instance.GamePlayer.GetUserStamina())
		{
			int nSec = MainApp.instance.GamePlayer.GetUserLeftChargeTime();
			m_labelStamina.text = string.Format("{0}/{1}", MainApp.instance.GamePlayer.GetUserStamina(), MainApp.instance.GamePlayer.GetUserMaxStamina());
			// Example: a left charge time of 45 gives 180 - 45 = 135, which prints as 2:15. The
			// {1:00} format pads the seconds to two digits.
			m_labelStaminaRefill.text = string.Format("{0}:{1:00}", (180 - nSec) / 60, (180 - nSec) % 60);
		}
		else
		{
			m_labelStamina.text = string.Format("{0}/{1}", MainApp.instance.GamePlayer.GetUserStamina(), MainApp.instance.GamePlayer.GetUserMaxStamina());
			// Once stamina is at or above the maximum, the countdown text is cleared.
			m_labelStaminaRefill.text = string.Empty;
		}

		// A UID of 0 skips the portrait lookup. Otherwise the UID, as a string, is the key into
		// the user image data manager.
		if(MainApp.instance.GamePlayer.GetUserUID() != 0)
		{
			DGUserImageData userImageData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(MainApp.instance.GamePlayer.GetUserUID().ToString());

			if(userImageData != null && userImageData.IsLoadImage())
			{
				// The reference check stops the frame from being reassigned and rescaled on every
				// call once the loaded frame is in place. Rescaling is needed because the new
				// frame has its own native size.
				if(m_sprUserImage.spriteFrame != null && !object.ReferenceEquals(m_sprUserImage.spriteFrame, userImageData.GetSpriteFrame(true)))
				{
					m_sprUserImage.spriteFrame = userImageData.GetSpriteFrame(true);
					
					m_sprUserImage.SetPosition(m_sprUserImageBorder.position.x + 40.0f, m_sprUserImageBorder.position.y + 64.0f);
					m_sprUserImage.SetScale(80.0f / m_sprUserImage.contentSize.x, 80.0f / m_sprUserImage.contentSize.y);	
				}
				// userData holds the last applied name. The comparison after the cast to object is
				// by reference, so a different string instance with the same text also reapplies
				// the name, shortened through StringResize with 15.
				if(m_labelUserName.userData == null || m_labelUserName.userData != (object)userImageData.strUserName)
				{
					m_labelUserName.text = DGUTIL.StringResize(userImageData.strUserName, 15);
					m_labelUserName.userData = userImageData.strUserName;
				}
			}
		}
	}

	/// <summary>
	/// Chooses which stamina popup to open, based on today's purchase count, the VIP purchase limit
	/// and the ruby balance.
	/// </summary>
	private void OnBuyStaminaButtonClicked(object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			int nBuyCount = 0;
			
			// The stored daily count applies only before nNextBuyItemResetTime. After that time
			// the count is treated as 0.
			if(MainApp.instance.GamePlayer.GetTimeSecond() < MainApp.instance.GamePlayer.tUserData.nNextBuyItemResetTime)
			{
				nBuyCount = MainApp.instance.GamePlayer.tUserData.nDailyBuyStaminaCount;
			}
			
			int nMaxBuyCount = MainApp.instance.GamePlayer.GetSpecVip().nBuyStamina;
			
			// When the limit is reached, players of VIP grade 0 and of higher grades both get a
			// popup leading to the store. The two popups differ only in the message key.
			if(nMaxBuyCount <= nBuyCount)
			{
				if(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade == 0)
				{
					UIQuickStorePopup popup = UIQuickStorePopup.Create();
					popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_close"), Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 0, 0, string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina_vip0")), null, OnGoStore);
					popup.Open();
				}
				else
				{
					UIQuickStorePopup popup = UIQuickStorePopup.Create();
					popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_close"), Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 0, 0, string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina")), null, OnGoStore);
					popup.Open();
				}
				
			}
			else
			{
				// The price comes from the spec entry for the next purchase: after 2 purchases
				// today, entry 3 is used.
				SPEC_SIMPLESHOP spec = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop(nBuyCount + 1);
				
				if(spec == null)
				{
					// A missing spec entry only logs a message and opens no popup.
					Debug.Log("error");
				}
				else
				{
					int nBuyPrice = spec.nStaminaPrice;
					
					// With too few rubies, the confirm button leads to OnNeedRubyPopup and no
					// purchase is sent. In both branches the message shows the price, the amount
					// and the count against the limit.
					if(nBuyPrice > MainApp.instance.GamePlayer.GetUserRuby())
					{
						UIQuickStorePopup popup = UIQuickStorePopup.Create();
						popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_close"), Singleton<SpecManager>.Instance.GetText_Value("ui_buy"), DGDEFINE.GOODS_TYPE_RUBY, nBuyPrice, string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), nBuyPrice, Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"), 150, Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), nBuyCount, nMaxBuyCount), null, OnNeedRubyPopup);
						popup.Open();					
					}
					else
					{
						UIQuickStorePopup popup = UIQuickStorePopup.Create();
						popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_close"), Singleton<SpecManager>.Instance.GetText_Value("ui_buy"), DGDEFINE.GOODS_TYPE_RUBY, nBuyPrice, string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), nBuyPrice, Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"), 150, Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), nBuyCount, nMaxBuyCount), null, OnBuyStaminaCommand);
						popup.Open();
					}
				}
			}			
		}
		
	}
	
	/// <summary>
	/// Closes the popup whose button was pressed, found as that button's parent, then opens a
	/// second popup that offers the store.
	/// </summary>
	private void OnNeedRubyPopup(object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(1);
			
			UIQuickStorePopup popup = UIQuickStorePopup.Create();
			popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_close"), Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 0, 0, string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby")), null, OnGoStore);
			popup.Open();
		}		
	}

	/// <summary>
	/// Closes the confirm popup and sends the purchase. The result arrives in
	/// OnHeroStaminaBuyCommandCompleted.
	/// </summary>
	private void OnBuyStaminaCommand(object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(1);

			HEROStaminaPointBuyCommand cmd = new HEROStaminaPointBuyCommand();
			cmd.Completed += OnHeroStaminaBuyCommandCompleted;
			cmd.Send();		
		}
	}

	/// <summary>
	/// Success is signalled by the response string "true". Only then is the bar refreshed from
	/// player data and a notice shown; any other value does nothing here.
	/// </summary>
	public void OnHeroStaminaBuyCommandCompleted(object sender, System.EventArgs e)
	{
		HEROStaminaPointBuyCommand cmd = (HEROStaminaPointBuyCommand)sender;
		Response response = cmd.response;
		HEROStaminaPointBuyResponse rsp = response as HEROStaminaPointBuyResponse;

		if(rsp.strSuccess == "true")
		{
			InitGoodsBar();
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
		}
	}

	private void OnGoStore(object sender, System.EventArgs e)
	{
		// Opens store 2, the same one the ruby button opens.
		MainApp.instance.GamePlayer.OpenStore(2);
	}


	private void OnRubyButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenStore(2);
	}

	private void OnGoldButton_Clicked(object sender, System.EventArgs e)
	{
		// Opens store 1, unlike the ruby button and the popup paths, which pass 2.
		MainApp.instance.GamePlayer.OpenStore(1);
	}

	/// <summary>
	/// Instances are built through GLUtil.CreateComponent; the empty constructor is not the
	/// creation path.
	/// </summary>
	public static UILayerGoodsBar Create()
	{
		return	GLUtil.CreateComponent<UILayerGoodsBar>();		
	}
}
