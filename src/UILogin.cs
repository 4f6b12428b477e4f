/*
 * Builds a full-screen login popup on a 1920x1080 virtual canvas, starts the login music and sends
 * a version-code check as soon as it awakes. The sign-in button either reuses an existing platform
 * sign-in or starts one and locks itself until LoginResultCallback runs; a successful result sends
 * an auth login command. Its completion handler routes the player to terms and tutorial, to a
 * first-user account choice, or to the data-loading screen. The account-change command reuses that
 * same handler, told apart by sender type. A back key in Update opens an exit confirmation unless
 * a visible sibling in the parent color layer has a smaller z.
 */
using UnityEngine;
using System;

public class UILogin : GLUIPopup
{
	//-------------------------------------------------
	public const int kContentWidth  = 1920;
	public const int kContentHeight = 1080;

	public string m_strLog;

	public string strUserID{ get { return m_strUserID; } }
	public string strUserPassword{ get { return m_strUserPassword; } }

	private Rect m_BackgroundRect;
	private GUISkin m_guiSkin;
	private GLUISprite m_sprUserIDField;
	private GUISkin m_guiPW;
	private GLUISprite m_sprUserPWField;
	public string m_strUserID;
	public string m_strUserPassword;
	private GLUISprite m_sprForm;
	public GLUIButton m_btnLogin;
	public GLUIButton m_btnJoin;
	private bool m_IsDrawTextField = true;

	//---------------------------------------------------------------------------------
	#region override 
	protected override void OnAwake()
	{
		base.OnAwake();

		m_strUserID = string.Empty;
		m_strUserPassword = string.Empty;

		// Same values as kContentWidth and kContentHeight.
		SetContentSize(1920, 1080);

		SetAnchor(0.5f, 0.5f);
		// A centre anchor plus half the virtual screen size centres the popup on screen.
		position = GLScreen.virtualSize * 0.5f;

		GLUISprite bg = GLUISprite.Create();
		bg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_title");
		AddChild(bg);
		m_BackgroundRect = bg.boundingRect;

		// ID Text Field
		if(m_sprUserIDField == null)
		{
			m_sprUserIDField = GLUISprite.Create();
			m_sprUserIDField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "sprite_login_text_box");
			m_sprUserIDField.SetPosition(960f, 330f);
			m_sprUserIDField.SetAnchor(0.5f, 0);
			// Dividing the target size by the native size yields 600x120 whatever the frame's
			// size; a 300x60 frame gets a scale of 2 on each axis.
			m_sprUserIDField.SetScale(600f / m_sprUserIDField.contentSize.x , 120f / m_sprUserIDField.contentSize.y);
			m_sprUserIDField.visible = false;
			AddChild(m_sprUserIDField);
		}
		
		// Password Text Field
		if(m_sprUserPWField == null)
		{
			m_sprUserPWField = GLUISprite.Create();
			m_sprUserPWField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "sprite_login_text_box");
			m_sprUserPWField.SetPosition(960f, 190f);
			m_sprUserPWField.SetAnchor(0.5f, 0);
			m_sprUserPWField.SetScale(600f / m_sprUserPWField.contentSize.x , 120f / m_sprUserPWField.contentSize.y);
			m_sprUserPWField.visible = false;
			AddChild(m_sprUserPWField);
		}

		if(m_sprForm == null)
		{
			m_sprForm = GLUISprite.Create();
			m_sprForm.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_title_1");
			m_sprForm.SetPosition(1180f, 254f);
			AddChild(m_sprForm);
		}

		//login
		if(m_btnLogin == null)
		{
			m_btnLogin = GLUIButton.Create();
			// Frame 0 is the hover image and frame 1 the press image. Other methods swap frame 0
			// to the press image while a sign-in is pending and back again afterwards.
			m_btnLogin.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Red_signin_Long_hover_44dp");
			m_btnLogin.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Red_signin_Long_press_44dp");
			m_btnLogin.SetAnchor(0f, 0f);
			// Scales the button to 590x130 on the canvas, measured from its bottom-left anchor.
			m_btnLogin.SetScale(590f / m_btnLogin.contentSize.x , 130f / m_btnLogin.contentSize.y);
			m_btnLogin.SetPosition(1200f, 260f);
			m_btnLogin.fontSize = 60;
			m_btnLogin.Clicked += OnLoginButton_Clicked;
			AddChild(m_btnLogin);
		}
		AudioManager.instance.PlayBgm("music_login_1");

		// The check is sent immediately, so its popup can appear on top of the login screen before
		// the player acts.
		HEROAuthVersionCodeCommand vcChk = new HEROAuthVersionCodeCommand();
		vcChk.Completed += OnAuthVersionCodeCommand_Completed;
		vcChk.Send();
	}
	
	public void Update()
	{
		// Android reacts to Escape and other platforms to Backspace; the iPhone player has no
		// back-key handling here.
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (this.parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = this.parent as GLUIColorLayer;
					// Returns without action if any visible child of the parent layer has a z
					// smaller than this popup's. For example, with this at z 0 and a visible child
					// at z -10, the key is ignored.
					for (int i = 0; i < layer.childrenCount; i++)
					{
						if (!layer.ChildAt(i).visible)
							continue;
						else
						{
							if (this.transform.position.z > layer.ChildAt(i).transform.position.z)
							{
								return;
							}
						}
					}

					// The second-button callback OnExitGame quits the application; no handler is
					// given for the first button.
					UIQuickStorePopup popup = UIQuickStorePopup.Create();
					popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_2"), 
						Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_1"), 0, 0, string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_des")), null, OnExitGame);
					popup.Open();

					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (Input.GetKeyUp(KeyCode.Backspace))
			{
				if (this.parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = this.parent as GLUIColorLayer;
					for (int i = 0; i < layer.childrenCount; i++)
					{
						if (!layer.ChildAt(i).visible)
							continue;
						else
						{
							if (this.transform.position.z > layer.ChildAt(i).transform.position.z)
							{
								return;
							}
						}
					}

					UIQuickStorePopup popup = UIQuickStorePopup.Create();
					popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_2"), 
						Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_1"), 0, 0, string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_des")), null, OnExitGame);
					popup.Open();

					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}

	private void OnExitGame(object sender, EventArgs e)
	{
		Application.Quit();
	}

	/// <summary>
	/// On success, stores the returned user, opens the account-change popup and closes this one.
	/// </summary>
	private void OnGeustLoginCommand_Completed(object sender, EventArgs e)
	{
		m_strLog= "OnLoginCommand_Completed";
		HEROAuthLoginCommand command = (HEROAuthLoginCommand)sender;
		HEROAuthLoginResponse response = command.response as HEROAuthLoginResponse;

		// The server reports success as the string "true"; any other value, including "True",
		// counts as failure.
		if( response.strSuccess == "true")
		{
			MainApp.instance.GamePlayer.SetGameUser(response.tUserData);
			
			UIAccountChange pop = UIAccountChange.Create();
			pop.InitAccountChange();
			pop.Open();

			Close(10);
		}
	}

	private void OnGameDisconnected(object sender, EventArgs e)
	{
		Application.OpenURL("http://cafe.example/community");
		Application.Quit();
	}

	/// <summary>
	/// Shows a popup only when the server reports success and its version string differs from the
	/// local one. Equal strings, or a failed response, leave the screen as it is.
	/// </summary>
	private void OnAuthVersionCodeCommand_Completed(object sender, EventArgs e)
	{
		HEROAuthVersionCodeCommand command = (HEROAuthVersionCodeCommand)sender;
		HEROAuthVersionCodeResponse response = command.response as HEROAuthVersionCodeResponse;

		string _strVerCode = "0.015";
		if (response.strSuccess == "true" && _strVerCode != response.strVersion)
		{
			// A server version of "0" shows the notice popup, whose button opens the community
			// page and quits. Any other differing value shows the update popup.
			if(response.strVersion == "0")
			{
				UICommonPopup popup = UICommonPopup.Create();
				popup.InitOneButtonPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_title"), 
				                         Singleton<SpecManager>.Instance.GetText_Value("ui_notice_des_1"),
				                         OnGameDisconnected);
				popup.Open();
				m_IsDrawTextField = false;
			}
			else
			{
				UICommonPopup popup = UICommonPopup.Create();
				popup.InitOneButtonPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_update_title"), 
				                         Singleton<SpecManager>.Instance.GetText_Value("ui_update_des"),
				                         OnGameUpdate_Clicked);
				popup.Open();
				m_IsDrawTextField = false;
			}
		}
	}

	private void OnGameUpdate_Clicked(object sender, EventArgs e)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.herogo");
		Application.Quit();
	}

	private void OnExitButton_Clicked(object sender, EventArgs e)
	{
		Application.Quit();
	}

	/// <summary>
	/// Runs on each GUI event and hides the ID field sprite again.
	/// </summary>
	void OnGUI()
	{
		m_sprUserIDField.visible = false;
	}

	/// <summary>
	/// On success, opens the starting-hero selection and closes this popup.
	/// </summary>
	private void OnTempLoginCommand_Completed(object sender, EventArgs e)
	{
		HEROTempLoginCommand command = (HEROTempLoginCommand)sender;
		HEROTempLoginResponse response = command.response as HEROTempLoginResponse;

		if (response.strSuccess == "true")
		{
			Debug.Log("TEMP LOGIN OK");

			UISelectStartHero pop = UISelectStartHero.Create();
			pop.Open();
			Close(10);
		}
	}

	/// <summary>
	/// If already signed in, it goes straight to LoginResultCallback. Otherwise it starts sign-in
	/// with this popup as the target, and the button shows the pressed frame and ignores touches
	/// until LoginResultCallback restores it.
	/// </summary>
	private void OnLoginButton_Clicked(object sender, EventArgs e)
	{
		Handheld.Vibrate();

		if (Singleton<GooglePlayManager>.Instance.bLogin)
		{
			LoginResultCallback(true);
		}
		else
		{
			Singleton<GooglePlayManager>.Instance.GPGSLogin(this);
			m_btnLogin.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Red_signin_Long_press_44dp");
			m_btnLogin.touchEnabled = false;
		}
	}

	/// <summary>
	/// Only a true result sends the login, using the account ID as both ID and password. The fixed
	/// mail marker set here is what OnLoginCommand_Completed later compares strMail against to
	/// decide whether terms are shown. CheckEmptyString receives a default image URL as a fallback
	/// for the user's image.
	/// </summary>
	public void LoginResultCallback(bool bLoginResult)
	{
		if (bLoginResult)
		{
			HEROAuthLoginCommand command = new HEROAuthLoginCommand();
			command.Completed += OnLoginCommand_Completed;
			command.strGoogleID = Singleton<GooglePlayManager>.Instance.GetUserID();
			command.strGoogleNickname = Singleton<GooglePlayManager>.Instance.GetUserName();
			command.strEmail = "google";
			command.strGoogleImageURL = DGUTIL.CheckEmptyString(Singleton<GooglePlayManager>.Instance.GetUserImageURL(), "http://images.example/user_image/sns_default_image.png");
			command.nQuickLogin = 1;
			command.strPassword = Singleton<GooglePlayManager>.Instance.GetUserID();
			command.Send();
		}

		// Runs for both results, so a failed sign-in also unlocks the button.
		m_btnLogin.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Red_signin_Long_hover_44dp");
		m_btnLogin.touchEnabled = true;
	}

	/// <summary>
	/// Handles both HEROAuthLoginCommand and HEROHeroAccountChageCommand, chosen by the sender's
	/// runtime type.
	/// </summary>
	private void OnLoginCommand_Completed(object sender, EventArgs e)
	{
		m_strLog= "OnLoginCommand_Completed";
		if (sender is HEROAuthLoginCommand)
		{
			HEROAuthLoginCommand command = (HEROAuthLoginCommand)sender;
			HEROAuthLoginResponse response = command.response as HEROAuthLoginResponse;
			
			if( response.strSuccess == "true")
			{
				MainApp.instance.GamePlayer.SetGameUser(response.tUserData);
				MainApp.instance.GamePlayer.SetServerTime(response.nServerTime);

				Singleton<DGUserImageDataManager>.Instance.AddUserImageData(response.tUserData.nUserUID.ToString(), response.tUserData.strGameNickName, response.tUserData.strGoogleImageURL, 1);

				// Sets language 0 on every successful login before any routing.
				Singleton<ConfigManager>.Instance.SetLanguage(0);

				// A start-hero set ID of 0 means no starting hero yet, so the tutorial starts. The
				// terms popup comes first when the mail field matches the login marker, and
				// closing it fires OnStartTutorial.
				if (response.tUserData.nStartHeroSetID == 0)
				{
					if (response.tUserData.strMail == "google")
					{
						UITerms popUp = UITerms.Create();
						popUp.Open();
						popUp.Closed += OnStartTutorial;
					}
					else
					{
						OnStartTutorial(null, null);
					}
					
					m_IsDrawTextField = false;
				}
				else
				{
					// The stored tutorial step must parse as an integer. Step 0 with an existing
					// hero offers the first-user choice; any other step hides this popup and loads
					// data.
					int nTutorialStep = int.Parse(Singleton<ConfigManager>.Instance.GetTutorialStep());

					if(nTutorialStep == 0)
					{
						// Copies the new session ID before the popup, because the popup's
						// callbacks read GamePlayer.tUserData.
						MainApp.instance.GamePlayer.tUserData.strSessionID = response.tUserData.strSessionID;

						UIQuickStorePopup popup = UIQuickStorePopup.Create();
						// The body becomes intro1, a newline, intro2 followed by the level, intro3
						// followed by the VIP level, a newline, then intro4. With level 12 and VIP
						// 3 the middle line reads intro2 + "12" + intro3 + "3".
						popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_new"),
							Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_no"), 54, 0, 
						                                   string.Format("{0}\n{1}{2}{3}{4}\n{5}", Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_1"), 
							   Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_2"), response.tUserData.nLevel, 
							   							Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_3"), response.tUserData.nVipLevel, 
							   							Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_4")), OnDeleteAccount, OnNoAccount);
						popup.Open();
					}
					else
					{
						this.visible = false;

						UIDataLoading loading = UIDataLoading.Create();
						loading.Open();
					}

				}

			}
			else
			{
				m_strLog= "OnLoginCommand_Completed_false";
			}
		}
		else if(sender is HEROHeroAccountChageCommand)
		{
			HEROHeroAccountChageCommand command = (HEROHeroAccountChageCommand)sender;
			HEROHeroAccountChageResponse response = command.response as HEROHeroAccountChageResponse;
			
			if( response.strSuccess == "true")
			{
				MainApp.instance.GamePlayer.SetGameUser(response.tUserData);
				MainApp.instance.GamePlayer.SetServerTime(response.nServerTime);

				Singleton<DGUserImageDataManager>.Instance.AddUserImageData(response.tUserData.nUserUID.ToString(), response.tUserData.strGameNickName, response.tUserData.strGoogleImageURL, 1);

				Singleton<ConfigManager>.Instance.SetLanguage(0);

				if (response.tUserData.nStartHeroSetID == 0)
				{
					if (response.tUserData.strMail == "google")
					{
						UITerms popUp = UITerms.Create();
						popUp.Open();
						popUp.Closed += OnStartTutorial;
					}
					else
					{
						OnStartTutorial(null, null);
					}

					m_IsDrawTextField = false;
				}
			}
		}
	}

	/// <summary>
	/// Shows terms first; the join popup opens only when the terms popup closes.
	/// </summary>
	private void OnJoinClicked(object sender, EventArgs e)
	{

		m_IsDrawTextField = false;

		UITerms popUp = UITerms.Create();
		popUp.Open();
		popUp.Closed += OpenJoinPopup;
	}

	private void OpenJoinPopup(object sender, EventArgs e)
	{
		UIJoin pop = UIJoin.Create();
		pop.Open();
	}

	private void OnReLogin(object sender, EventArgs e)
	{

		// Acts only when triggered by a button. It signs out and unlocks the login button so
		// sign-in can start again.
		if (sender is GLUIButton)
		{
			Singleton<GooglePlayManager>.Instance.GPGSLogout();
			m_btnLogin.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Red_signin_Long_hover_44dp");
			m_btnLogin.touchEnabled = true;
		}
	}

	/// <summary>
	/// Closes the button's parent popup, which is the first-user choice, then asks for
	/// confirmation. Confirming calls OnNewAccount, and the other button calls OnReLogin.
	/// </summary>
	private void OnDeleteAccount(object sender, EventArgs e)
	{
		if (sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(1);
			UIQuickStorePopup popup = UIQuickStorePopup.Create();
			popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_button1"), 
			                                   Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_button2"), 54, 0, 
			                                   string.Format("{0}", Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_des")), OnNewAccount, OnReLogin);
			popup.Open();
		}
	}

	/// <summary>
	/// Opens tutorial 1, switches to the tutorial music and hides this popup.
	/// </summary>
	private void OnStartTutorial(object sender, EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenTutorial(1);
		AudioManager.instance.PlayBgm("music_tutorial_1");

		visible = false;
	}

	/// <summary>
	/// Requests an account change for the current UID with the default image URL. Its completion
	/// runs the account-change branch of OnLoginCommand_Completed.
	/// </summary>
	private void OnNewAccount(object sender, EventArgs e)
	{
		HEROHeroAccountChageCommand command= new HEROHeroAccountChageCommand();
		command.Completed += OnLoginCommand_Completed;
		command.nTargetUID = MainApp.instance.GamePlayer.GetUserUID();
		command.strGoogleID = MainApp.instance.GamePlayer.tUserData.strGoogleID;
		command.strGoogleNickname = MainApp.instance.GamePlayer.tUserData.strGoogleNickname;
		command.strGoogleImageURL = "http://images.example/user_image/sns_default_image.png";
		command.Send();
	}

	private void OnNoAccount(object sender, EventArgs e)
	{
		// Storing step 1 means a later login no longer has step 0, so the first-user popup is
		// skipped from then on.
		Singleton<ConfigManager>.Instance.SetTutorialStep(1);

		Singleton<DGUserImageDataManager>.Instance.AddUserImageData(MainApp.instance.GamePlayer.tUserData.nUserUID.ToString(), MainApp.instance.GamePlayer.tUserData.strGameNickName,
		                                                            MainApp.instance.GamePlayer.tUserData.strGoogleImageURL, 1);

		Singleton<ConfigManager>.Instance.SetLanguage(0);
		this.visible = false;
		UIDataLoading loading = UIDataLoading.Create();
		loading.Open();
	}

	private void OnGetGameUserCommand_Completed(object sender, EventArgs e)
	{
	}

	private void OnCollectionGetAllCommand_Completed(object sender, EventArgs e)
	{
	}
	
	#endregion 

	//---------------------------------------------------------------------------------
	private void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}

	private void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		// Slides the popup left by one full screen width over 0.2 seconds; OnCloseAniFinished
		// closes it when the move ends.
		GLMoveBy moveAction = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		moveAction.Finished += OnCloseAniFinished;
		RunAction(moveAction);

	}
	
	private void OnSubPopup_Closed(object sender, EventArgs e)
	{
		// Visibility is restored only when the sender is a popup.
		if (sender is GLUIPopup)
		{
			this.visible = true;
		}
	}

	//---------------------------------------------------------------------------------
	public static UILogin Create()
	{
		// GLUtil.CreateComponent builds the component, and the cast returns it as UILogin.
		UILogin popUp = (UILogin)GLUtil.CreateComponent<UILogin>();
		
		return popUp;
	}
	
}
