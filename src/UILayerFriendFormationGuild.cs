/*
 * Builds a fixed 520 by 450 panel: a background sprite stretched to fill it, a title drawn as two
 * overlapping labels, and a centred, wrapped description. The null checks mean each element is
 * created only once, even if OnAwake runs again.
 */
using UnityEngine;

public class UILayerFriendFormationGuild : GLUILayer
{
	private GLUISprite				m_sprBG;
	private GLUILabel				m_labelTitle1;
	private GLUILabel				m_labelTitle2;
	private GLUILabel				m_labelDes;
	
	public UILayerFriendFormationGuild()
	{
		
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(520 , 450);
		
		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_group_message_1");
			// Divides the target size by the frame's own size, so the sprite fills 520 by 450
			// whatever the frame's dimensions.
			m_sprBG.SetScale(520 / m_sprBG.contentSize.x , 450 / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}
		
		if(m_labelTitle1 == null)
		{
			m_labelTitle1 = GLUILabel.Create();
			m_labelTitle1.fontSize = 40;
			m_labelTitle1.SetAnchor(0.5f, 0.5f);
			// Sits 2 units below the second title with a darker colour and a thicker outline; it
			// is added first, so the lighter label at 390 draws over it and this one shows as a
			// shadow.
			m_labelTitle1.SetPosition(260 , 388);
			m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_frienddeck_title");
			m_labelTitle1.color = DGUTIL.ToColor("c08647");
			m_labelTitle1.isOutline = true;
			m_labelTitle1.outlineColor = DGUTIL.ToColor("805326");
			m_labelTitle1.outlineOffset = 2f;
			AddChild(m_labelTitle1);
		}
		
		if(m_labelTitle2 == null)
		{
			m_labelTitle2 = GLUILabel.Create();
			m_labelTitle2.fontSize = 40;
			m_labelTitle2.SetAnchor(0.5f, 0.5f);
			m_labelTitle2.SetPosition(260 , 390);
			m_labelTitle2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_frienddeck_title");
			m_labelTitle2.color = DGUTIL.ToColor("feead0");
			m_labelTitle2.isOutline = true;
			m_labelTitle2.outlineColor = DGUTIL.ToColor("805326");
			m_labelTitle2.outlineOffset = 1f;
			AddChild(m_labelTitle2);
		}
		
		if(m_labelDes == null)
		{
			m_labelDes = GLUILabel.Create();
			m_labelDes.fontSize = 30;
			// Top-centre anchor makes the text grow downward from y 300 as it wraps.
			m_labelDes.SetAnchor(0.5f, 1);
			m_labelDes.SetPosition(260 , 300);
			m_labelDes.text = Singleton<SpecManager>.Instance.GetText_Value("ui_frienddeck_des_1");
			m_labelDes.color = DGUTIL.ToColor("83562c");
			m_labelDes.alignment = TextAlignment.Center;
			AddChild(m_labelDes);
			
			// Runs after the text is set; the 480 width leaves a 20 unit margin on each side of
			// the 520 panel.
			DGUTIL.StringSetSize( m_labelDes , 480f );
		}
	}
	
	public static UILayerFriendFormationGuild Create()
	{
		return GLUtil.CreateComponent< UILayerFriendFormationGuild>();
	}
}
