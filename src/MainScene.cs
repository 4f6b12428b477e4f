using UnityEngine;
using System;

/// <summary>
/// The application's scene. Popups open on a colour layer that fills the screen, and the one-line
/// chatting strip sits above that layer.
/// </summary>
public class MainScene : GLUILayer
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	private GLUIColorLayer		m_layerPopup;
	private UISimpleChatting	m_layerSimpleChatting;
	private UIChatting			m_popupChatting;
	private UIPopupLoading		m_popupLoading;
	private UIPopupLevelup		m_popupLevelup;
	private bool				m_bClickCheck = true;

	#region override
	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);

		if (m_layerPopup == null)
		{
			m_layerPopup = GLUIColorLayer.Create();
			m_layerPopup.SetContentSize(kContentWidth, kContentHeight);
			base.AddChild(m_layerPopup);
		}
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();

		// The chat window hides itself with its own close button, so the strip follows it here.
		CheckCattingState();
	}

	/// <summary>
	/// GLUIPopup.Open adds the popup to the scene; it goes on the popup layer, under the strip.
	/// </summary>
	public override void AddChild(GLUINode child)
	{
		if (child is GLUIPopup && m_layerPopup != null)
		{
			m_layerPopup.AddChild(child);
			return;
		}
		base.AddChild(child);
	}
	#endregion

	#region public method
	/// <summary>
	/// Builds what needs every sprite collection, so it runs in the loader after they are loaded.
	/// </summary>
	public void CreateDefaultMainScene()
	{
		if (m_layerSimpleChatting == null)
		{
			m_layerSimpleChatting = UISimpleChatting.Create();
			m_layerSimpleChatting.SetPosition(550.0f, 900.0f);
			AddChild(m_layerSimpleChatting);
		}

		if (m_popupChatting == null)
		{
			m_popupChatting = UIChatting.Create();
			m_popupChatting.Open();
			m_popupChatting.visible = false;
		}

		if (m_popupLoading == null)
		{
			m_popupLoading = UIPopupLoading.Create();
			m_popupLoading.Open();
			m_popupLoading.visible = false;
		}

		if (m_popupLevelup == null)
		{
			m_popupLevelup = UIPopupLevelup.Create();
			m_popupLevelup.Open();
			m_popupLevelup.visible = false;
		}

		CheckCattingState();
	}

	/// <summary>
	/// The strip shows outside login, battle and loading, and takes taps only in the lobby.
	/// </summary>
	public void CheckCattingState()
	{
		if (m_layerSimpleChatting == null)
		{
			return;
		}

		int nState = MainApp.instance.GamePlayer.GetPlayerState();
		bool bShow = nState != DGDEFINE.PLAYERSTATE_LOGIN && nState != DGDEFINE.PLAYERSTATE_BATTLEMAIN && nState != DGDEFINE.PLAYERSTATE_DATALOADER && !IsOpenChatting();

		bool bClick = nState == DGDEFINE.PLAYERSTATE_LOBBYMAIN;

		if (m_layerSimpleChatting.visible != bShow)
		{
			m_layerSimpleChatting.visible = bShow;
		}
		if (m_bClickCheck != bClick)
		{
			m_bClickCheck = bClick;
			m_layerSimpleChatting.ClickCheck(bClick);
		}
	}

	public bool IsOpenChatting()
	{
		return m_popupChatting != null && m_popupChatting.visible;
	}

	public void OpenChatting()
	{
		m_popupChatting.InitChatting();
		m_popupChatting.ReflushText();
		// Opening again brings the hidden window to the top of the popup layer.
		m_popupChatting.Open();
		CheckCattingState();
	}

	public void CloseChatting()
	{
		m_popupChatting.visible = false;
		CheckCattingState();
	}

	public void SetChatting(string strChattingMessage)
	{
		if (m_layerSimpleChatting == null)
		{
			MainApp.instance.GamePlayer.AddChatting(strChattingMessage);
			return;
		}

		m_layerSimpleChatting.InitSimpleChatting(strChattingMessage);

		if (IsOpenChatting())
		{
			m_popupChatting.ReflushText();
		}
	}

	public void SetLoading(bool bLoading)
	{
		if (bLoading)
		{
			m_popupLoading.Open();
		}
		else
		{
			m_popupLoading.visible = false;
		}
	}

	public void SetLevelUp(int nOldLevel, int nNewLevel, int nOldMaxStamina, int nNewMaxStamina)
	{
		m_popupLevelup.InitLevelUp(nOldLevel, nNewLevel, nOldMaxStamina, nNewMaxStamina);
		m_popupLevelup.Open();
	}

	public void OpenErrorPopup(string strErrorTitle, string strErrorDes, EventHandler xEvent)
	{
		UICommonPopup popup = UICommonPopup.Create();
		popup.InitOneButtonPopup(strErrorTitle, strErrorDes, xEvent);
		popup.Open();
	}
	#endregion

	public static new MainScene Create()
	{
		return GLUtil.CreateComponent<MainScene>();
	}
}
