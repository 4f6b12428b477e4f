/*
 * Builds a fixed 520x210 panel with a stretched background and one centred, wrapped description
 * line taken from SpecManager text.
 */
using UnityEngine;

public class UILayerFormationGuild : GLUILayer
{
	private GLUISprite m_sprBG;
	private GLUILabel m_labelDes;


    protected override void OnAwake()
    {
        base.OnAwake();
        SetContentSize(520f, 210f);

		if( null == m_sprBG )
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCharacter"), "board_character_group_message_2");
			m_sprBG.SetScale(520f/m_sprBG.contentSize.x, 210f/m_sprBG.contentSize.y);

			AddChild(m_sprBG);
        }

		if( null == m_labelDes )
		{
			m_labelDes = GLUILabel.Create();
			m_labelDes.fontSize = 30;
			m_labelDes.SetAnchor(0.5f, 1f);
			// The top-centre anchor at x 260, half of the 520 width, centres the text
			// horizontally, and its top edge sits at y 160.
			m_labelDes.SetPosition(260f, 160);
			m_labelDes.text = Singleton<SpecManager>.Instance.GetText_Value("ui_frienddeck_des_2");
			m_labelDes.color = DGUTIL.ToColor("83562c");
			m_labelDes.alignment = TextAlignment.Center;
            
			AddChild(m_labelDes);

			// The text is set before wrapping to 480 units, which leaves a 20-unit margin on each
			// side.
			DGUTIL.StringSetSize(m_labelDes, 480f);
        }
    }

    // static method
    public static UILayerFormationGuild Create()
    {
        return GLUtil.CreateComponent<UILayerFormationGuild>();
    }
}
