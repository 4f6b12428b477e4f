/*
 * A clickable 1650×260 banner whose sprite comes from the event atlas and whose click opens the
 * URL held in userData.
 */
using UnityEngine;

public class UILayerNoticeBar : GLUILayer
{
	private GLUIButton			m_btnBG							= null;
		
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(1650, 260.0f);
		
		if( m_btnBG == null )
		{
			m_btnBG = GLUIButton.Create();
			m_btnBG.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_green");
			m_btnBG.SetScale(1650/m_btnBG.contentSize.x, 260.0f/m_btnBG.contentSize.y);
			m_btnBG.Clicked += OnEvnetClicked;
			AddChild(m_btnBG);
		}
    }
	
	/// <summary>
	/// userData must hold a string set by the owner before any click, because it is cast directly
	/// and passed to Application.OpenURL.
	/// </summary>
	private void OnEvnetClicked(System.Object sender, System.EventArgs e)
	{
		Application.OpenURL((string)userData);
	}
	
	/// <summary>
	/// Swaps in the named event sprite and rescales it, since the new frame's native size may
	/// differ from the placeholder's.
	/// </summary>
	public void InitNoticeBar(string strImageName)
	{
		m_btnBG.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), strImageName);
		m_btnBG.SetScale(1650 / m_btnBG.contentSize.x, 260.0f/m_btnBG.contentSize.y);
	}
	
	public static UILayerNoticeBar Create()
	{
		return GLUtil.CreateComponent<UILayerNoticeBar>();
	}
}
