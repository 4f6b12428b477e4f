/*
 * Builds a settings panel of three toggle rows, for background music, sound effects and vibration,
 * each with an On and an Off button that act as a pair with exactly one selected. OnAwake creates
 * the rows, then reads the saved values from ConfigManager to decide which button of each pair
 * starts selected. A click on the unselected button of a pair swaps the selection and passes a
 * flag of 1 (On) or 0 (Off), chosen by the button's userTag, to the matching Set method, which
 * saves it and, for music, also starts or stops playback.
 */
using System;
using UnityEngine;
using LitJson;

public class UILayerSetting : GLUILayer
{
	public static UILayerSetting Create()
	{
		return GLUtil.CreateComponent<UILayerSetting>();
	}
	
	public const int kContentWidth = 960;
	public const int kContentHeight = 600;	
	
	
	GLUISprite[] m_sprOption;
	
	GLUILabel[] m_labelTitle;
	
	/// <summary>
	/// The On and Off buttons of row i share index i in these arrays, which is how the click
	/// handler finds a button's partner from its userTag.
	/// </summary>
	GLUIButton[] m_btnOn;
	GLUIButton[] m_btnOff;	
	GLUILabel[] m_labelOn;
	GLUILabel[] m_labelOff;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		SetContentSize(kContentWidth, kContentHeight);

		// All six arrays are allocated together, so checking one of them tells whether the others
		// exist.
		if (m_labelTitle == null)
		{
			m_sprOption = new GLUISprite[4];
			m_labelTitle = new GLUILabel[4];
			m_btnOn = new GLUIButton[4];
			m_btnOff = new GLUIButton[4];
			m_labelOn = new GLUILabel[4];
			m_labelOff = new GLUILabel[4];
		}

		for (int i = 0; i < 3; i++)
		{
			float fCenterOffsetX = 30f;
			// Rows step down 130 units from the top: row 0 at y 430, row 1 at 300, row 2 at 170,
			// leaving 10 units between the 120-unit boards.
			float fCenterOffsetY = 430f - 130f * i;
			
			if (m_sprOption[i] == null)
			{
				m_sprOption[i] = GLUISprite.Create();
				m_sprOption[i].SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "board_seting_menu_1");
				m_sprOption[i].SetPosition(fCenterOffsetX, fCenterOffsetY);
				// Stretches the board frame from its native size to 900 by 120, whatever the
				// frame's own dimensions.
				m_sprOption[i].SetScale(900f / m_sprOption[i].contentSize.x, 120f / m_sprOption[i].contentSize.y);
				AddChild(m_sprOption[i]);
			}
			
			if (m_labelTitle[i] == null)
			{
				m_labelTitle[i] = GLUILabel.Create();
				m_labelTitle[i].fontSize = 40;
				m_labelTitle[i].SetAnchor(0.5f, 0.5f);
				m_labelTitle[i].SetPosition(fCenterOffsetX + 140f, fCenterOffsetY + 60f);
				m_labelTitle[i].color = DGUTIL.ToColor("C0F8FF");
				m_labelTitle[i].outlineColor = DGUTIL.ToColor("142A3F");
				m_labelTitle[i].isOutline = true;
				m_labelTitle[i].outlineOffset = 2f;
				AddChild(m_labelTitle[i]);
			}

			if (m_btnOn[i] == null)
			{
				m_btnOn[i] = GLUIButton.Create();
				// userTag holds the row index and userData the value the button stands for (1
				// here, 0 on the Off button below); the click handler depends on both.
				m_btnOn[i].userTag = i;
				m_btnOn[i].userData = 1;
				m_btnOn[i].SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_disable_normal");
				m_btnOn[i].SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_disable_press");		//버튼
				m_btnOn[i].SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_disable_normal");
				m_btnOn[i].SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_activate_normal");		//버튼
				m_btnOn[i].SetSelectedSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_activate_press");
				m_btnOn[i].SetPosition(fCenterOffsetX + 350f, fCenterOffsetY + 30f);
				m_btnOn[i].Clicked += OnSettingButton_Clicked;
				AddChild(m_btnOn[i]);
				// On starts selected and untouchable and Off starts the opposite; the config
				// checks at the end of OnAwake flip this for any setting saved as "0".
				m_btnOn[i].selected = true;
				m_btnOn[i].touchEnabled = false;
			}

			if (m_labelOn[i] == null)
			{
				m_labelOn[i] = GLUILabel.Create();
				m_labelOn[i].fontSize = 40;
				m_labelOn[i].SetAnchor(0.5f, 0.5f);
				m_labelOn[i].SetPosition(fCenterOffsetX + 500f, fCenterOffsetY + 60f);
				m_labelOn[i].color = DGUTIL.ToColor("C0F8FF");
				m_labelOn[i].outlineColor = DGUTIL.ToColor("142A3F");
				m_labelOn[i].isOutline = true;
				m_labelOn[i].outlineOffset = 2f;
				m_labelOn[i].text = SpecManager.Instance.GetText_Value("ui_setting_on");
				AddChild(m_labelOn[i]);
			}

			if (m_btnOff[i] == null)
			{
				m_btnOff[i] = GLUIButton.Create();
				m_btnOff[i].userTag = i;
				m_btnOff[i].userData = 0;
				m_btnOff[i].SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_disable_normal");
				m_btnOff[i].SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_disable_press");		//버튼
				m_btnOff[i].SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_disable_normal");
				m_btnOff[i].SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_activate_normal");		//버튼
				m_btnOff[i].SetSelectedSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_activate_press");
				m_btnOff[i].SetPosition(fCenterOffsetX + 650f, fCenterOffsetY + 30f);
				m_btnOff[i].Clicked += OnSettingButton_Clicked;
				AddChild (m_btnOff[i]);
				m_btnOff[i].selected = false;
				m_btnOff[i].touchEnabled = true;
			}
			
			if (m_labelOff[i] == null)
			{
				m_labelOff[i] = GLUILabel.Create();
				m_labelOff[i].fontSize = 40;
				m_labelOff[i].SetAnchor(0.5f, 0.5f);
				m_labelOff[i].SetPosition(fCenterOffsetX + 800f, fCenterOffsetY + 60f);
				m_labelOff[i].color = DGUTIL.ToColor("C0F8FF");
				m_labelOff[i].outlineColor = DGUTIL.ToColor("142A3F");
				m_labelOff[i].isOutline = true;
				m_labelOff[i].outlineOffset = 2f;
				m_labelOff[i].text = SpecManager.Instance.GetText_Value("ui_setting_off");
				AddChild(m_labelOff[i]);
			}
		}

		m_labelTitle[0].text = SpecManager.Instance.GetText_Value("ui_setting_bgm");
		m_labelTitle[1].text = SpecManager.Instance.GetText_Value("ui_setting_sound");
		m_labelTitle[2].text = SpecManager.Instance.GetText_Value("ui_setting_vibrate");
		// The config getters return strings, and only an exact "0" selects Off, so any other
		// stored value leaves the row on On.
		if (ConfigManager.Instance.GetBgm() == "0")
		{
			m_btnOn[0].selected = false;
			m_btnOn[0].touchEnabled = true;
			m_btnOff[0].selected = true;
			m_btnOff[0].touchEnabled = false;
		}
		if (ConfigManager.Instance.GetSound() == "0")
		{
			m_btnOn[1].selected = false;
			m_btnOn[1].touchEnabled = true;
			m_btnOff[1].selected = true;
			m_btnOff[1].touchEnabled = false;
		}
		if (ConfigManager.Instance.GetVibrate() == "0")
		{
			m_btnOn[2].selected = false;
			m_btnOn[2].touchEnabled = true;
			m_btnOff[2].selected = true;
			m_btnOff[2].touchEnabled = false;
		}
	}

	void OnSettingButton_Clicked(object sender, EventArgs e)
	{
		if (sender is GLUIButton)
		{
			GLUIButton btn = sender as GLUIButton;

			// A selected button already has touch disabled, and this check also skips a repeat
			// click on it, so only a real change reaches the config.
			if (btn.selected == false)
			{
				btn.selected = true;
				btn.touchEnabled = false;
				
				// The flag ends up matching the clicked button's value: clicking Off (userData 0)
				// keeps 0 and deselects On, while clicking On sets 1 and deselects Off.
				int nOppositeIndex = 0;		//반대버튼의 인덱스 설정
				if ((int)btn.userData == 0)
				{
					m_btnOn[btn.userTag].selected = false;
					m_btnOn[btn.userTag].touchEnabled = true;
				}
				else
				{
					m_btnOff[btn.userTag].selected = false;
					m_btnOff[btn.userTag].touchEnabled = true;
					nOppositeIndex = 1;
				}

				// userTag chooses the setting; for example, clicking Off in row 0 calls SetBGM(0),
				// which stops the music and saves 0.
				if (btn.userTag == 0)
				{
					SetBGM(nOppositeIndex);
				}
				else if (btn.userTag == 1)
				{
					SetSound(nOppositeIndex);
				}
				else if (btn.userTag == 2)
				{
					SetVibrate(nOppositeIndex);
				}
				else if (btn.userTag == 3)
				{
					SetNightPush(nOppositeIndex);
				}
			}
		}
	}

	public void SetBGM(int nFlag)
	{
		// When turning music on it is saved before playback starts, and when turning it off it is
		// stopped before saving; any flag other than 1 takes the off path.
		if (nFlag == 1)		//bgm on
		{
			ConfigManager.Instance.SetBgm(nFlag);
			AudioManager.instance.PlayBgm("music_lobby_1");
		}
		else		//bgm off
		{
			AudioManager.instance.StopBgm();
			ConfigManager.Instance.SetBgm(nFlag);
		}
	}

	public void SetSound(int nFlag)
	{
		ConfigManager.Instance.SetSound(nFlag);
	}
	
	public void SetVibrate(int nFlag)
	{
		ConfigManager.Instance.SetVibrate(nFlag);
	}
	
	public void SetNightPush(int nFlag)
	{
		ConfigManager.Instance.SetNightPush(nFlag);
	}
}
