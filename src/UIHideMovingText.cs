/*
 * Shows a temporary label, with an optional background sprite, and takes it off its parent
 * depending on how the player's tick time compares with a threshold set by InitTypingText. OnAwake
 * creates the hidden background, InitTypingText sets the text, threshold and moving mode, and
 * Update checks the threshold every frame. Past the threshold with moving on, the label grows one
 * font point and rises two units per frame until the size reaches 50, then is removed.
 */
using UnityEngine;

public class UIHideMovingText : GLUILabel {
	private long m_n64StartTime;			//텍스트 출력 시작 시간
	/// <summary>
	/// Reset to 0 in OnAwake and never changed here, so it adds nothing to the threshold computed
	/// in InitTypingText.
	/// </summary>
	private long m_n64Interval;				//텍스트 시작시간 기준 텀 시간
	private long m_n64NextTime;				//다음 시간
	

	private long m_nCount;

	private string m_strPrintText;

	private GLUISprite m_sprBG;

	private bool	m_bMovingFlag = true;

	public UIHideMovingText() {}
	
	protected override void OnAwake() 
	{
		base.OnAwake();
		m_n64StartTime = 0;
		m_n64Interval = 0;
		m_n64NextTime = 0;

		m_nCount = 0;

		if(m_sprBG == null) 
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_skill_name");
			m_sprBG.SetAnchor(0.5f, 0.5f);
			m_sprBG.visible = false;
			AddChild(m_sprBG);
		}
	}

	void Update() {

		// When the tick time is past the threshold, the moving branch runs; otherwise the label is
		// removed in the outer else.
		if(m_n64NextTime < MainApp.instance.GamePlayer.GetTickTime())
		{
			// With moving disabled, the label is removed once the time has passed.
			if(m_bMovingFlag == true)
			{
				// Starting at size 40, this takes ten frames and lifts the label 20 units before
				// removal.
				if(fontSize >= 50)
				{
					RemoveLabel();
				}
				else
				{
					fontSize += 1;
					SetPosition(position.x, position.y + 2.0f);
				}

			}
			else
			{
				RemoveLabel();
			}
		}
		else
		{
			RemoveLabel();
		}
	}

	/// <summary>
	/// UILabel을 Remove합니다.
	/// </summary>
	private void RemoveLabel(){
		// The label detaches from its parent first, then destroys itself, so it must already have
		// a parent.
		parent.RemoveChild(this, true);
		Destroy();
	}

	public void InitTypingText(string strText, int nRemoveTime, bool bMovingFlag = true)
	{
		// Text that is empty leaves the text, threshold and moving flag unchanged.
		if(strText != string.Empty)
		{
			text = strText;
			m_n64StartTime = MainApp.instance.GamePlayer.GetTickTime();
			// With the interval at 0, nRemoveTime 3 gives a threshold of 30000 in the units
			// returned by GetTickTime.
			m_n64NextTime = m_n64Interval + (nRemoveTime*10000);
			m_bMovingFlag = bMovingFlag;
		}
	}

	public void SetBG(bool bBGVisble)
	{
		if(bBGVisble == true)
		{
			m_sprBG.visible = true;
			// The background is centred on the label using the label's current content size, so
			// set the text before calling this.
			m_sprBG.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
			// The width is padded by 20 units and the height fixed at 110; a 200-unit label over a
			// 100-unit sprite gives an x scale of 2.2.
			m_sprBG.SetScale((contentSize.x + 20.0f) / m_sprBG.contentSize.x, 110.0f / m_sprBG.contentSize.y);
		}
		else
		{
			m_sprBG.visible = false;
		}
	}
	
	public static UIHideMovingText Create() {
		return GLUtil.CreateComponent<UIHideMovingText>();
	}
}
