/*
 * Builds a full-screen agreement popup with two scrollable text panels, three tick boxes and a
 * confirm button, all created once in OnAwake. Each description label sits inside a layer that
 * serves as a scroll view's container, and the layer is resized to the label's height so the whole
 * text can be scrolled inside a 780 by 430 viewport. The confirm button starts untouchable, and
 * the two tick handlers enable it only while both the terms box and the privacy box are selected.
 * The third box only recolours its own label and never affects the confirm button, which closes
 * the popup.
 */
using System;
using UnityEngine;

public class UITerms : GLUIPopup
{
	private GLUISprite m_sprBG;

	private GLUIScrollView m_scrollTermsDesc;

	private GLUILayer m_layerTermsDesc;

	private GLUILabel m_labelTerms;

	private GLUILabel m_labelTermsDesc;

	private GLUILabel m_labelTermsConfirm;

	private GLUIButton m_btnTermsConfirm;

	private GLUIScrollView m_scrollPrivateDesc;

	private GLUILayer m_layerPrivateDesc;

	private GLUILabel m_labelPrivate;

	private GLUILabel m_labelPrivateDesc;

	private GLUILabel m_labelPrivateConfirm;

	private GLUIButton m_btnPrivateConfirm;

	private GLUILabel m_labelSMS;

	private GLUILabel m_labelSMSDesc;

	private GLUILabel m_labelSMSOK;

	private GLUIButton m_btnSMSOK;

	private GLUILabel m_labelConfirm;

	private GLUIButton m_btnConfirm;

	protected override void OnAwake()
	{
		base.OnAwake();
		// Every x and y coordinate used below assumes this 1920 by 1080 canvas.
		base.SetContentSize(1920f, 1080f);
		if (m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_access_terms");
			m_sprBG.SetAnchor(0.5f, 0.5f);
			m_sprBG.SetPosition(base.contentSize.x / 2f, base.contentSize.y / 2f);
			// Stretches the frame to exactly 1920 by 1080 whatever its native size; a 960 by 540
			// frame, for example, gets a scale of 2 on both axes.
			m_sprBG.SetScale(1920f / m_sprBG.contentSize.x, 1080f / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}
		if (m_labelTerms == null)
		{
			m_labelTerms = GLUILabel.Create();
			m_labelTerms.fontSize = 60;
			m_labelTerms.SetAnchor(0f, 0.5f);
			m_labelTerms.SetPosition(60f, 960f);
			m_labelTerms.color = DGUTIL.ToColor("164488");
			m_labelTerms.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_1_title");
			AddChild(m_labelTerms);
		}
		if (m_layerTermsDesc == null)
		{
			m_layerTermsDesc = GLUILayer.Create();
			// The layer starts at the viewport size and is grown to the label's real height near
			// the end of OnAwake.
			m_layerTermsDesc.SetContentSize(780f, 430f);
		}
		if (m_scrollTermsDesc == null)
		{
			m_scrollTermsDesc = GLUIScrollView.Create();
			m_scrollTermsDesc.SetAnchor(0f, 1f);
			m_scrollTermsDesc.SetPosition(112f, 890f);
			// The scroll view moves this layer, so the description label is added to the layer
			// rather than to the popup.
			m_scrollTermsDesc.container = m_layerTermsDesc;
			m_scrollTermsDesc.contentSize = new Vector2(780f, 430f);
			m_scrollTermsDesc.useGUILayout = true;
			m_scrollTermsDesc.springEnabled = false;
			m_scrollTermsDesc.inertiaEnabled = true;
			AddChild(m_scrollTermsDesc);
		}
		if (m_labelTermsDesc == null)
		{
			m_labelTermsDesc = GLUILabel.Create();
			m_labelTermsDesc.fontSize = 40;
			m_labelTermsDesc.SetAnchor(0f, 1f);
			// Pins the label's top-left corner to the top of the layer; this is repeated after the
			// real text is set, because the layer's height changes then.
			m_labelTermsDesc.SetPosition(0f, m_layerTermsDesc.contentSize.y);
			m_labelTermsDesc.text = Singleton<SpecManager>.Instance.GetText_Value("이용약관 설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명\n이용약관설명");
			m_labelTermsDesc.color = DGUTIL.ToColor("6C8398");
			m_layerTermsDesc.AddChild(m_labelTermsDesc);
		}
		if (m_labelTermsConfirm == null)
		{
			m_labelTermsConfirm = GLUILabel.Create();
			m_labelTermsConfirm.fontSize = 30;
			m_labelTermsConfirm.SetAnchor(0.5f, 0.5f);
			m_labelTermsConfirm.SetPosition(500f, 390f);
			m_labelTermsConfirm.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_1_confirm");
			m_labelTermsConfirm.color = DGUTIL.ToColor("6C8398");
			AddChild(m_labelTermsConfirm);
		}
		if (m_btnTermsConfirm == null)
		{
			m_btnTermsConfirm = GLUIButton.Create();
			m_btnTermsConfirm.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_disable");
			m_btnTermsConfirm.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_disable");
			m_btnTermsConfirm.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_active");
			// Dividing the target by the frame size turns any frame into a 68 by 68 box.
			m_btnTermsConfirm.SetScale(68f / m_btnTermsConfirm.contentSize.x, 68f / m_btnTermsConfirm.contentSize.y);
			m_btnTermsConfirm.SetPosition(120f, 360f);
			// This box and the privacy box share the same enable rule for the confirm button, so
			// both handlers have to be kept in step.
			m_btnTermsConfirm.Clicked += OnTermConfirmButton_Clicked;
			AddChild(m_btnTermsConfirm);
		}
		if (m_labelPrivate == null)
		{
			m_labelPrivate = GLUILabel.Create();
			m_labelPrivate.fontSize = 60;
			m_labelPrivate.SetAnchor(0f, 0.5f);
			m_labelPrivate.SetPosition(980f, 960f);
			m_labelPrivate.color = DGUTIL.ToColor("164488");
			m_labelPrivate.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_2_title");
			AddChild(m_labelPrivate);
		}
		if (m_layerPrivateDesc == null)
		{
			m_layerPrivateDesc = GLUILayer.Create();
			// Same starting viewport size as the terms layer; it is also grown to its label's
			// height later.
			m_layerPrivateDesc.SetContentSize(780f, 430f);
		}
		if (m_scrollPrivateDesc == null)
		{
			m_scrollPrivateDesc = GLUIScrollView.Create();
			m_scrollPrivateDesc.SetAnchor(0f, 1f);
			m_scrollPrivateDesc.SetPosition(1032f, 890f);
			m_scrollPrivateDesc.container = m_layerPrivateDesc;
			m_scrollPrivateDesc.contentSize = new Vector2(780f, 430f);
			m_scrollPrivateDesc.useGUILayout = true;
			m_scrollPrivateDesc.springEnabled = false;
			m_scrollPrivateDesc.inertiaEnabled = true;
			AddChild(m_scrollPrivateDesc);
		}
		if (m_labelPrivateDesc == null)
		{
			m_labelPrivateDesc = GLUILabel.Create();
			m_labelPrivateDesc.fontSize = 40;
			m_labelPrivateDesc.SetAnchor(0f, 1f);
			m_labelPrivateDesc.SetPosition(0f, m_layerPrivateDesc.contentSize.y);
			m_labelPrivateDesc.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_1_confirm");
			m_labelPrivateDesc.color = DGUTIL.ToColor("6C8398");
			m_layerPrivateDesc.AddChild(m_labelPrivateDesc);
		}
		if (m_labelPrivateConfirm == null)
		{
			m_labelPrivateConfirm = GLUILabel.Create();
			m_labelPrivateConfirm.fontSize = 30;
			m_labelPrivateConfirm.SetAnchor(0.5f, 0.5f);
			m_labelPrivateConfirm.SetPosition(1414f, 390f);
			m_labelPrivateConfirm.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_2_confirm");
			m_labelPrivateConfirm.color = DGUTIL.ToColor("6C8398");
			AddChild(m_labelPrivateConfirm);
		}
		if (m_btnPrivateConfirm == null)
		{
			m_btnPrivateConfirm = GLUIButton.Create();
			m_btnPrivateConfirm.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_disable");
			m_btnPrivateConfirm.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_disable");
			m_btnPrivateConfirm.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_active");
			m_btnPrivateConfirm.SetScale(68f / m_btnPrivateConfirm.contentSize.x, 68f / m_btnPrivateConfirm.contentSize.y);
			// The position mirrors the terms box at 120, moved into the right-hand panel.
			m_btnPrivateConfirm.SetPosition(1040f, 360f);
			m_btnPrivateConfirm.Clicked += OnPrivateConfirmButton_Clicked;
			AddChild(m_btnPrivateConfirm);
		}
		if (m_labelSMS == null)
		{
			m_labelSMS = GLUILabel.Create();
			m_labelSMS.fontSize = 60;
			m_labelSMS.SetAnchor(0f, 0.5f);
			m_labelSMS.SetPosition(120f, 250f);
			m_labelSMS.color = DGUTIL.ToColor("164488");
			m_labelSMS.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_3_title");
			AddChild(m_labelSMS);
		}
		if (m_labelSMSDesc == null)
		{
			m_labelSMSDesc = GLUILabel.Create();
			m_labelSMSDesc.fontSize = 34;
			m_labelSMSDesc.SetAnchor(0f, 0.5f);
			// The x position is computed from the title label's width, so the title text must
			// already be set; a 30 unit gap follows the title's right end.
			m_labelSMSDesc.SetPosition(120f + m_labelSMS.contentSize.x + 30f, 250f);
			m_labelSMSDesc.color = DGUTIL.ToColor("164488");
			m_labelSMSDesc.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_3_des");
			AddChild(m_labelSMSDesc);
		}
		if (m_btnSMSOK == null)
		{
			m_btnSMSOK = GLUIButton.Create();
			m_btnSMSOK.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_disable");
			m_btnSMSOK.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_disable");
			m_btnSMSOK.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_check_active");
			// The 68 by 68 target size is divided by the privacy button's content size here.
			m_btnSMSOK.SetScale(68f / m_btnPrivateConfirm.contentSize.x, 68f / m_btnPrivateConfirm.contentSize.y);
			// This box is optional: its handler only recolours its label and never touches
			// m_btnConfirm.
			m_btnSMSOK.SetPosition(1520f, 220f);
			m_btnSMSOK.Clicked += OnSMSOKButton_Clicked;
			AddChild(m_btnSMSOK);
		}
		if (m_labelSMSOK == null)
		{
			m_labelSMSOK = GLUILabel.Create();
			m_labelSMSOK.fontSize = 40;
			m_labelSMSOK.SetAnchor(0f, 0.5f);
			m_labelSMSOK.SetPosition(1600f, 250f);
			m_labelSMSOK.color = DGUTIL.ToColor("6C8398");
			m_labelSMSOK.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_3_confirm");
			AddChild(m_labelSMSOK);
		}
		if (m_btnConfirm == null)
		{
			m_btnConfirm = GLUIButton.Create();
			m_btnConfirm.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_active");
			m_btnConfirm.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_active");
			// State 2 gets the disabled frame, which is shown while touchEnabled is false.
			m_btnConfirm.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_access_terms_disable");
			// Scales the button to an 1800 by 138 bar, which label placement below relies on.
			m_btnConfirm.SetScale(1800f / m_btnConfirm.contentSize.x, 138f / m_btnConfirm.contentSize.y);
			m_btnConfirm.SetPosition(60f, 44f);
			m_btnConfirm.Clicked += OnConfirmButton_Clicked;
			AddChild(m_btnConfirm);
			// The popup cannot be confirmed until both required boxes are ticked, which only the
			// two tick handlers can change.
			m_btnConfirm.touchEnabled = false;
		}
		if (m_labelConfirm == null)
		{
			m_labelConfirm = GLUILabel.Create();
			m_labelConfirm.fontSize = 40;
			m_labelConfirm.SetAnchor(0.5f, 0.5f);
			// The offsets of 900 and 69 are half of the 1800 by 138 bar size, so the label is
			// placed relative to the middle of the bar; this block must run after m_btnConfirm
			// exists.
			m_labelConfirm.SetPosition(m_btnConfirm.position.x + 900f, m_btnConfirm.position.y + 69f);
			m_labelConfirm.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_4_confirm");
			m_labelConfirm.color = DGUTIL.ToColor("ffffff");
			m_labelConfirm.isOutline = true;
			m_labelConfirm.outlineOffset = 2f;
			m_labelConfirm.outlineColor = DGUTIL.ToColor("37638d");
			AddChild(m_labelConfirm);
		}
		// The text set while creating the label is replaced here with the real description on
		// every awake, even when the labels were already built.
		m_labelTermsDesc.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_1_des");
		DGUTIL.StringSetSize(m_labelTermsDesc, 780f);
		// The container height follows the measured label height, so text longer than 430 becomes
		// scrollable, and shorter text gives a layer shorter than the viewport.
		m_layerTermsDesc.SetContentSize(780f, m_labelTermsDesc.contentSize.y);
		m_labelTermsDesc.SetAnchor(0f, 1f);
		// Re-pins the label to the new top of the layer; without this it would stay at the old 430
		// height and the text would start offset.
		m_labelTermsDesc.SetPosition(0f, m_layerTermsDesc.contentSize.y);
		m_labelPrivateDesc.text = Singleton<SpecManager>.Instance.GetText_Value("ui_agreement_2_des");
		DGUTIL.StringSetSize(m_labelPrivateDesc, 780f);
		// Same measure-and-resize sequence as the terms panel, using the privacy description.
		m_layerPrivateDesc.SetContentSize(780f, m_labelPrivateDesc.contentSize.y);
		m_labelPrivateDesc.SetAnchor(0f, 1f);
		m_labelPrivateDesc.SetPosition(0f, m_layerPrivateDesc.contentSize.y);
	}

	public void InitTerms()
	{
	}

	/// <summary>
	/// Only reachable while m_btnConfirm is touch-enabled, which means both required boxes are
	/// selected.
	/// </summary>
	private void OnConfirmButton_Clicked(object sender, EventArgs e)
	{
		if (sender is GLUIButton)
		{
			Close(10);
		}
	}

	/// <summary>
	/// Toggles the terms box; unticking it always disables the confirm button, and ticking it
	/// enables the button only if the privacy box is already ticked.
	/// </summary>
	private void OnTermConfirmButton_Clicked(object sender, EventArgs e)
	{
		if (!(sender is GLUIButton))
		{
			return;
		}
		if ((sender as GLUIButton).selected)
		{
			(sender as GLUIButton).selected = false;
			m_labelTermsConfirm.color = DGUTIL.ToColor("6C8398");
			m_btnConfirm.touchEnabled = false;
		}
		else
		{
			(sender as GLUIButton).selected = true;
			m_labelTermsConfirm.color = DGUTIL.ToColor("164488");
			// Both flags are checked so that the order in which the two boxes are ticked does not
			// matter.
			if (m_btnTermsConfirm.selected && m_btnPrivateConfirm.selected)
			{
				m_btnConfirm.touchEnabled = true;
			}
		}
	}

	/// <summary>
	/// Mirror of OnTermConfirmButton_Clicked for the privacy box, with the same combined check.
	/// </summary>
	private void OnPrivateConfirmButton_Clicked(object sender, EventArgs e)
	{
		if (!(sender is GLUIButton))
		{
			return;
		}
		if ((sender as GLUIButton).selected)
		{
			(sender as GLUIButton).selected = false;
			m_labelPrivateConfirm.color = DGUTIL.ToColor("6C8398");
			// Clearing either required box is enough to lock the confirm button again.
			m_btnConfirm.touchEnabled = false;
		}
		else
		{
			(sender as GLUIButton).selected = true;
			m_labelPrivateConfirm.color = DGUTIL.ToColor("164488");
			if (m_btnTermsConfirm.selected && m_btnPrivateConfirm.selected)
			{
				m_btnConfirm.touchEnabled = true;
			}
		}
	}

	/// <summary>
	/// A pure toggle of the selected state and label colour; no other control depends on it.
	/// </summary>
	private void OnSMSOKButton_Clicked(object sender, EventArgs e)
	{
		if (sender is GLUIButton)
		{
			if ((sender as GLUIButton).selected)
			{
				(sender as GLUIButton).selected = false;
				m_labelSMSOK.color = DGUTIL.ToColor("6C8398");
			}
			else
			{
				(sender as GLUIButton).selected = true;
				m_labelSMSOK.color = DGUTIL.ToColor("164488");
			}
		}
	}

	private void OnCloseButtonClick(object sender, EventArgs e)
	{
		Close(10);
	}

	public static UITerms Create()
	{
		return GLUtil.CreateComponent<UITerms>();
	}
}
