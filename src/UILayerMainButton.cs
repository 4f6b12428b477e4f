/*
 * Builds a 1080x200 bar with a stretched background and six buttons placed at x 30 through 880 in
 * steps of 170. Each button is wired to its own click handler when created.
 */
using UnityEngine;

public class UILayerMainButton : GLUILayer
{
	/// <summary>
	/// These constants match the size passed to SetContentSize in OnAwake.
	/// </summary>
	public const int kContentWidth = 1080;
	public const int kContentHeight = 200;
	
	public GLUIButton m_btnHive;
	public GLUIButton m_btnMessage;
	public GLUIButton m_btnAssignment;
	public GLUIButton m_btnPosting;
	public GLUIButton m_btnSchedule;
	public GLUIButton m_btnSetting;

	/// <summary>
	/// Zeroed in OnAwake.
	/// </summary>
	private int m_nMessageCount;
	
	public UILayerMainButton()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(1080, 200);

		m_nMessageCount = 0;

		GLUISprite BG = GLUISprite.Create();
		BG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");		
		// Stretches the background horizontally to 1080 while keeping its native height.
		BG.SetScale(1080f / BG.contentSize.x, 1);
		AddChild(BG);

		if (m_btnHive == null)
		{
			m_btnHive = GLUIButton.Create();
			// The normal and pressed states use the same frame, so a press shows no visual change.
			m_btnHive.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnHive.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			// The x positions step by 170 from 30 to 880 across the six buttons.
			m_btnHive.SetPosition(30, 0);
			m_btnHive.Clicked += new System.EventHandler(OnHiveButton_Clicked);
			AddChild(m_btnHive);
		}

		if (m_btnMessage == null)
		{
			m_btnMessage = GLUIButton.Create();
			m_btnMessage.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnMessage.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnMessage.SetPosition(200, 0);
			m_btnMessage.Clicked += new System.EventHandler(OnMessageButton_Clicked);
			AddChild(m_btnMessage);
		}

		if (m_btnAssignment == null)
		{
			m_btnAssignment = GLUIButton.Create();
			m_btnAssignment.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnAssignment.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnAssignment.SetPosition(370, 0);
			m_btnAssignment.Clicked += new System.EventHandler(OnAssignmentButton_Clicked);
			AddChild(m_btnAssignment);
		}

		if (m_btnPosting == null)
		{
			m_btnPosting = GLUIButton.Create();
			m_btnPosting.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnPosting.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnPosting.SetPosition(540, 0);
			m_btnPosting.Clicked += new System.EventHandler(OnPostingButton_Clicked);
			AddChild(m_btnPosting);
		}

		if (m_btnSchedule == null)
		{
			m_btnSchedule = GLUIButton.Create();
			m_btnSchedule.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnSchedule.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnSchedule.SetPosition(710, 0);
			m_btnSchedule.Clicked += new System.EventHandler(OnScheduleButton_Clicked);
			AddChild(m_btnSchedule);
		}

		if (m_btnSetting == null)
		{
			m_btnSetting = GLUIButton.Create();
			m_btnSetting.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnSetting.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			m_btnSetting.SetPosition(880, 0);
			m_btnSetting.Clicked += new System.EventHandler(OnSettingButton_Clicked);
			AddChild(m_btnSetting);
		}		
	}
	
	public void SendSubjectSummary()
	{
	}
	
	private void OnSubjectInviteSummary_Completed(object sender, System.EventArgs e)
	{
	}
	
	private void OnHiveButton_Clicked(object sender, System.EventArgs e)
	{		
	}

	private void OnMessageButton_Clicked(object sender, System.EventArgs e)
	{		
	}

	private void OnAssignmentButton_Clicked(object sender, System.EventArgs e)
	{		
	}

	private void OnPostingButton_Clicked(object sender, System.EventArgs e)
	{
	}

	private void OnScheduleButton_Clicked(object sender, System.EventArgs e)
	{
		// The schedule button routes to OnCommingSoonPopupOpen.
		OnCommingSoonPopupOpen();
	}

	private void OnSettingButton_Clicked(object sender, System.EventArgs e)
	{		
	}
	
	private void OnSendSubjectLeaveConfirm_Clicked(object sender, System.EventArgs e)
	{
	}
	
	private void OnSendSubjectLeave_Clicked(object sender, System.EventArgs e)
	{
	}
	
	private void OnUserSubjectLeaveCommand_Completed(object sender, System.EventArgs e)
	{
	}

	private void OnCommingSoonPopupOpen()
	{
	}

	/// <summary>
	/// Hides the base Create so callers get this type; its OnAwake then builds the bar and buttons.
	/// </summary>
	public new static UILayerMainButton Create()
	{
		return GLUtil.CreateComponent<UILayerMainButton>();
	}

}
