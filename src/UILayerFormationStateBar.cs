/*
 * Shows one team buff as a bar with an icon, a yellow title and a white description. OnAwake
 * builds the children at the default 470x100 size. InitFormationStateBar fills the text from a
 * SPEC_TEAMBUFF, wraps the description to 370 units and adds 25 units of height per line beyond
 * two. It then re-places the background, icon and labels against the new height. A null buff
 * leaves the bar untouched, and specTeamBuff returns the last buff accepted.
 */
using System;
using UnityEngine;

public class UILayerFormationStateBar : GLUILayer
{
	private SPEC_TEAMBUFF m_specTeamBuff;
	public SPEC_TEAMBUFF specTeamBuff { get{ return m_specTeamBuff;} }
	
	private GLUILabel m_labelBuffTitle;
	private GLUILabel m_labelBuff;
	private GLUISprite m_sprBarBG;
	private GLUISprite m_sprBuffImage;
	
    protected override void OnAwake()
    {
        base.OnAwake();
        SetContentSize(470f, 100f);
		
		if( null == m_sprBarBG )
		{
			m_sprBarBG = GLUISprite.Create();
			m_sprBarBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCInplay"), "sprite_buff_board");
			m_sprBarBG.SetAnchor(0.5f, 0.5f);
			m_sprBarBG.SetPosition(contentSize.x/2f, contentSize.y/2f);
			m_sprBarBG.SetScale(contentSize.x/m_sprBarBG.contentSize.x, contentSize.y/m_sprBarBG.contentSize.y);
			
			AddChild(m_sprBarBG);
        }
		
		// The icon starts with no frame, and InitFormationStateBar assigns one from the buff spec.
		if( null == m_sprBuffImage )
		{
			m_sprBuffImage = GLUISprite.Create();
			AddChild(m_sprBuffImage);
		}
		
		if( null == m_labelBuffTitle )
		{
			m_labelBuffTitle = GLUILabel.Create();
			m_labelBuffTitle.SetAnchor(0f, 1f);
			m_labelBuffTitle.SetPosition(100f, contentSize.y-5f);
			m_labelBuffTitle.fontSize = 30;
			m_labelBuffTitle.color = DGUTIL.ToColor("FFE400");
			m_labelBuffTitle.isOutline = true;
			m_labelBuffTitle.outlineOffset = 2f;
			m_labelBuffTitle.outlineColor = DGUTIL.ToColor("000000");
			
			AddChild(m_labelBuffTitle);
		}
		
		if( null == m_labelBuff )
		{
			m_labelBuff = GLUILabel.Create();
			m_labelBuff.SetAnchor(0f, 1f);
			m_labelBuff.SetPosition(100f, contentSize.y-40f);
			m_labelBuff.fontSize = 25;
			m_labelBuff.color = DGUTIL.ToColor("FFFFFF");
			m_labelBuff.isOutline = true;
			m_labelBuff.outlineOffset = 2f;
			m_labelBuff.outlineColor = DGUTIL.ToColor("000000");
			
			AddChild(m_labelBuff);
		}
    }
	
	public void InitFormationStateBar( SPEC_TEAMBUFF xTeamBuff )
	{
		if( null != xTeamBuff )
		{
			m_specTeamBuff = xTeamBuff;
			
			m_labelBuffTitle.text = Singleton<SpecManager>.Instance.GetText_Value( m_specTeamBuff.strTitleTextID );
			m_labelBuff.text = Singleton<SpecManager>.Instance.GetText_Value( m_specTeamBuff.strDescTextID );
			
			// StringSetSize returns the label, and its result is stored back in the field.
			m_labelBuff = DGUTIL.StringSetSize(m_labelBuff, 370f);
			// Line count is the number of newlines plus one; for example, "a\nb\nc" is 5
			// characters long, 3 without newlines, so the count is 3.
			int nEnter = m_labelBuff.text.Length - m_labelBuff.text.Replace("\n", string.Empty).Length + 1;	// 텍스트 줄 수를 가져온다.
			
			// Only text longer than two lines enlarges the bar; for example, 3 lines give 100 + 25
			// = 125 in height.
			if( nEnter > 2 )
			{
				//바 컨텐트 사이즈 조정
				SetContentSize( 470f, 100f + (25f*(nEnter-2)) );
			}
				
			// 배경 sprite 조정
			m_sprBarBG.SetAnchor(0.5f, 0.5f);
			// Every position below is measured from contentSize.y, so it is reapplied after a
			// possible resize; at height 125 the title top sits at 120 and the description at 85.
			m_sprBarBG.SetPosition(contentSize.x/2f, contentSize.y/2f);
			m_sprBarBG.SetScale(contentSize.x/m_sprBarBG.contentSize.x, contentSize.y/m_sprBarBG.contentSize.y);
			
			// The icon frame is named by the spec and stretched to a 70x70 square, whatever size
			// its frame has.
			m_sprBuffImage.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCInplay"), m_specTeamBuff.strTeamBuffImage);
			m_sprBuffImage.SetAnchor(0f, 1f);
			m_sprBuffImage.SetPosition(15f, contentSize.y-15f);
			m_sprBuffImage.SetScale(70f/m_sprBuffImage.contentSize.x, 70f/m_sprBuffImage.contentSize.y);

			m_labelBuffTitle.SetAnchor(0f, 1f);
			m_labelBuffTitle.SetPosition(100f, contentSize.y-5f);
			
			m_labelBuff.SetAnchor(0f, 1f);
			m_labelBuff.SetPosition(100f, contentSize.y-40f);
		}
	}
    // static method
    public static UILayerFormationStateBar Create()
    {
        return GLUtil.CreateComponent<UILayerFormationStateBar>();
    }
}
