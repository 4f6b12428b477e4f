/*
 * A label that reveals its text one character per interval, measured in the player's tick time. A
 * pause handler pushes the schedule back by the paused span, and OnCompleteText shows everything
 * at once.
 */
using LitJson;
using UnityEngine;

public class UITypingText : GLUILabel
{
	
	private long m_n64StartTime;
	private long m_n64Interval;
	private long m_n64NextTime;
	private long m_nCount;
	private long m_n64PauseTick;

	
	private string m_strPrintText;


	protected override void OnAwake()
	{
		base.OnAwake();

		m_n64StartTime = 0;
		m_n64Interval = 0;
		m_n64NextTime = 0;
		m_nCount = 0;
		m_n64PauseTick = 0;
	}



	void Update()
	{
		// Runs at most one step per frame while the count does not exceed the text length. Setting
		// m_nCount to twice the length stops further steps for non-empty text.
		if(m_strPrintText != null && m_n64NextTime < MainApp.instance.GamePlayer.GetTickTime() && m_strPrintText.Length >= m_nCount)
		{
            string strTemp = string.Empty;
			
			for(int i = 0; i < m_nCount; i++)
			{
				strTemp += m_strPrintText[i];
			}
			text = strTemp;
			
			m_nCount += 1;
			// The next deadline advances from the previous one, not from now, so a late frame is
			// caught up over the following frames.
			m_n64NextTime = m_n64Interval + m_n64NextTime;
        }
    }
	

	public void InitTypingText(string strText, int nCompleteTime)
	{
		if(strText != string.Empty)
		{
			
			// A completion time of zero shows the full text at once and pushes the counter past
			// the length, so Update never runs a step.
			if(nCompleteTime == 0)
			{
				text = strText;
				m_strPrintText = strText;
				m_nCount = strText.Length * 2;
			}
			else
			{
				m_strPrintText = strText;
				m_n64StartTime = MainApp.instance.GamePlayer.GetTickTime();
				// For example, nCompleteTime 2000 with 10 characters gives an interval of
				// 2,000,000 ticks per character.
				m_n64Interval = (nCompleteTime * 10000) / strText.Length;
				m_n64NextTime = m_n64Interval + m_n64StartTime;
			}
		}
	}

	
	public void OnApplicationPause( bool pauseStatus )
	{
		if( pauseStatus )
			m_n64PauseTick = MainApp.instance.GamePlayer.GetTickTime();
		else
		{
			long n64TimePast = MainApp.instance.GamePlayer.GetTickTime() - m_n64PauseTick;
			
			// Shifts the deadline by the paused span so characters do not burst out on resume.
			m_n64NextTime += n64TimePast ;
			
		}
		Debug.Log("OnApplicationPause " + pauseStatus );
	}
	
	public void OnCompleteText ()
	{
		// Requires InitTypingText to have stored a text first.
		text = m_strPrintText;
		m_nCount = m_strPrintText.Length * 2;
	}
	
	
	
	public static UITypingText Create()
	{
		return GLUtil.CreateComponent<UITypingText> ();
	}
}
