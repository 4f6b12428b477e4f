/*
 * Lays out six hero slots in two rows of three and fills them from one of the player's twelve
 * saved formations. Each slot gets its card's data, or null when the saved UID is -1.
 */
using UnityEngine;

public class UILayerHeroFormation : GLUILayer
{
	public const int kContentWidth = 680;
	public const int kContentHeight = 480;

	int m_nFormationIndex = 0;
	UILayerHero[] m_layerHero = new UILayerHero[6];
	public UILayerHero[] layerHero
	{
		get { return m_layerHero; }
	}

	public UILayerHeroFormation()
	{

	}

	protected override void OnAwake()
	{
		base.OnAwake();

		this.SetContentSize(kContentWidth, kContentHeight);

		m_nFormationIndex = 0;

		for (int nLoopY = 0; nLoopY < 2; nLoopY++)
		{
			for (int nLoopX = 0; nLoopX < 3; nLoopX++)
			{
				m_layerHero[nLoopY * 3 + nLoopX] = UILayerHero.Create();
				// Column 0 is rightmost: x is 460, 230 and 0 for columns 0 to 2, and y is 240 for
				// row 0 and 0 for row 1.
				m_layerHero[nLoopY * 3 + nLoopX].SetPosition(kContentWidth - (220 + (230 * nLoopX)), 
					                             kContentHeight / 2 - (nLoopY * 240));
				this.AddChild(m_layerHero[nLoopY * 3 + nLoopX]);
			}
		}
	}

	public void initLayer_HeroFormation(int nFormationIndex)
	{
		m_nFormationIndex = nFormationIndex;

		// The index is 1-based. Outside 1 to 12, only the index is stored and no slot changes.
		if ((m_nFormationIndex >= 1) && (m_nFormationIndex <= 12))
		{
			for (int nLoop = 0; nLoop < m_layerHero.Length; nLoop++)
			{
				if (MainApp.instance.GamePlayer.arrayFormation[m_nFormationIndex - 1].nFormationCardUID[nLoop] == -1)
				{
					m_layerHero[nLoop].initHeroLayer(null, m_nFormationIndex, nLoop + 1);
				}
				else
				{
					// A UID missing from the card list leaves that slot unchanged.
					if (MainApp.instance.GamePlayer.listCardData.ContainsKey(MainApp.instance.GamePlayer.arrayFormation[m_nFormationIndex - 1].nFormationCardUID[nLoop]))
					{
						m_layerHero[nLoop].initHeroLayer(MainApp.instance.GamePlayer.listCardData[MainApp.instance.GamePlayer.arrayFormation[m_nFormationIndex - 1].nFormationCardUID[nLoop]], 
							                             m_nFormationIndex, nLoop + 1);
					}
				}
			}
		}
	}
	
	void OnUserSubjectLeaveCommand_Completed(object sender, System.EventArgs e)
	{
	}

	public static UILayerHeroFormation Create()
	{
		return GLUtil.CreateComponent<UILayerHeroFormation>();
	}
}
