/*
 * Builds a fixed 760 by 190 filter panel in OnAwake from a stretched background, seven check
 * buttons and seven icons. The buttons form a row of four at y 24 and a row of three at y 108,
 * each 38 pixels right of the icon in its column. The first four therefore line up with the four
 * elemental icons and the last three with the three fight-type icons. SetFilterEvent must run
 * after OnAwake, because the buttons only exist from then on.
 */
using UnityEngine;

public class UILayerHeroFilter : GLUILayer
{
	public const int kContentWidth = 760;
	public const int kContentHeight = 190;

	GLUISprite m_sprBG;
	GLUIButton[] m_btnCheck = new GLUIButton[7];
	GLUISprite[] m_sprElemental;
	GLUISprite[] m_sprFightType;
	STRUCT_FILTERDATA m_tFilterData;

	public UILayerHeroFilter()
	{

	}

	protected override void OnAwake()
	{
		base.OnAwake();

		this.SetContentSize(kContentWidth, kContentHeight);

		m_tFilterData = new STRUCT_FILTERDATA();

		if (m_sprBG == null) {
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list_add_2");
			m_sprBG.SetAnchor(0.5f, 0.5f);
			m_sprBG.SetPosition(contentSize.x / 2, contentSize.y / 2);
			// Stretches the board frame to fill exactly the 760 by 190 content, whatever the
			// frame's own size.
			m_sprBG.SetScale(contentSize.x / m_sprBG.contentSize.x, contentSize.y / m_sprBG.contentSize.y);
			this.AddChild(m_sprBG);
		}

		for (int i = 0; i < m_btnCheck.Length; i++) {
			if (m_btnCheck[i] == null) {
				m_btnCheck[i] = GLUIButton.Create();
				// These two values are the only per-button differences. For i 0 to 3 the tag is 1
				// and the data 1 to 4, and for i 4 to 6 the tag is 2 and the data 1 to 3.
				m_btnCheck[i].userTag = (i / 4) + 1;
				m_btnCheck[i].userData = (i % 4) + 1;
				m_btnCheck[i].SetRegularSpriteFrame((int)GLUIButton.ButtonState_Start.E_STATE_RELEASE, 
				                                    Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
				                                    "button_check_disable_normal");
				m_btnCheck[i].SetRegularSpriteFrame((int)GLUIButton.ButtonState_Start.E_STATE_PRESS, 
				                                    Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
				                                    "button_check_disable_press");
				m_btnCheck[i].SetSelectedSpriteFrame((int)GLUIButton.ButtonState_Start.E_STATE_RELEASE, 
				                                    Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
				                                    "button_check_activate_normal");
				m_btnCheck[i].SetSelectedSpriteFrame((int)GLUIButton.ButtonState_Start.E_STATE_PRESS, 
				                                    Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
				                                    "button_check_activate_press");
				// Integer division picks the row. For i = 3, (3+1)/5 = 0 gives y 24, and for i =
				// 4, 5/5 = 1 gives y 108. Since x repeats every four buttons, button 4 sits at x
				// 108, in the same column as button 0.
				m_btnCheck[i].SetPosition(108 + ((i % 4) * 180), 
				                          24 + ((((i + 1) / 5) * 84)));
				this.AddChild(m_btnCheck[i]);
			}
		}

		m_sprElemental = new GLUISprite[4];
		for (int i = 0; i < m_sprElemental.Length; i++) {
			if (m_sprElemental[i] == null) {
				m_sprElemental[i] = GLUISprite.Create();
				m_sprElemental[i].SetAnchor(0.5f, 0.5f);
				m_sprElemental[i].SetPosition(70 + (i * 180), 56);
				m_sprElemental[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbElementalFileName(i + 1));
				// Forces each elemental icon to 56 by 56, and each fight-type icon below to 100 by
				// 100, whatever the frame size; the file name comes from the 1-based index i + 1.
				m_sprElemental[i].SetScale(56 / m_sprElemental[i].contentSize.x, 56 / m_sprElemental[i].contentSize.y);
				this.AddChild(m_sprElemental[i]);
			}
		}

		m_sprFightType = new GLUISprite[3];
		for (int i = 0; i < m_sprFightType.Length; i++) {
			if (m_sprFightType[i] == null) {
				m_sprFightType[i] = GLUISprite.Create();
				m_sprFightType[i].SetAnchor(0.5f, 0.5f);
				m_sprFightType[i].SetPosition(70 + (i * 180), 136);
				m_sprFightType[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbFightTypeFileName(i + 1));
				m_sprFightType[i].SetScale(100 / m_sprFightType[i].contentSize.x, 100 / m_sprFightType[i].contentSize.y);
				this.AddChild(m_sprFightType[i]);
			}
		}
	}

	public void SetFilterEvent(System.EventHandler xEvent)
	{
		for (int i = 0; i < m_btnCheck.Length; i++) {
			// Calling this before OnAwake hits null elements and throws. Calling it twice makes
			// the handler fire twice per click.
			m_btnCheck[i].Clicked += xEvent;
		}
	}

	public STRUCT_FILTERDATA GetFilterData()
	{
		return m_tFilterData;
	}

	public static UILayerHeroFilter Create()
	{
		return GLUtil.CreateComponent<UILayerHeroFilter>();
	}
}
