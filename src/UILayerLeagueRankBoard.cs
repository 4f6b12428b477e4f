/*
 * A scrollable board of league ranking rows. OnAwake builds an 820x705 background and a scroll
 * view whose container layer holds the rows. Callers clear the board with
 * InitLayer_LeagueRankBoard, add rows with AddLeagueRankBar, then call ResetBarPosition to size
 * the container and stack the rows from the top. nPageIndex and nTotalCount are only zeroed in
 * OnAwake and exposed read-only.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerLeagueRankBoard : GLUILayer
{
	private GLUIScrollView m_scrollLeagueRank;
	private GLUILayer m_layerLeagueRank;
	private float m_fTotalSizeY;
	private int m_nPageIndex;
	private int m_nTotalCount;
	/// <summary>
	/// Mirrors the container's rows in the order they were added; ResetBarPosition lays them out in
	/// this order.
	/// </summary>
	private List<UILayerLeagueRankBar> m_listLeagueRankBar = new List<UILayerLeagueRankBar>();
	public UILayerLeagueRankBoard()
	{
	}
	
	public int nPageIndex						{ get { return m_nPageIndex; } }
	public int nTotalCount						{ get { return m_nTotalCount; } }

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(820, 705);

		m_nPageIndex = 0;
		m_nTotalCount = 0;

		GLUISprite sprMainBG = GLUISprite.Create();
		sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
		sprMainBG.SetScale(820 / sprMainBG.contentSize.x, 705 / sprMainBG.contentSize.y);
		AddChild(sprMainBG);

		if(m_layerLeagueRank == null)
		{
			m_layerLeagueRank = GLUILayer.Create();
			m_layerLeagueRank.SetContentSize(820, 705);
		}

		if(m_scrollLeagueRank == null)
		{
			m_scrollLeagueRank = GLUIScrollView.Create();	
			m_scrollLeagueRank.container = m_layerLeagueRank;
			m_scrollLeagueRank.contentSize = new Vector2(820, 705);
			m_scrollLeagueRank.SetPosition(0, 0);
			m_scrollLeagueRank.useGUILayout = true;
			m_scrollLeagueRank.springEnabled = false;
			m_scrollLeagueRank.inertiaEnabled = true;
			AddChild(m_scrollLeagueRank);
		}

	}

	public void InitLayer_LeagueRankBoard()
	{
		m_listLeagueRankBar.Clear();
		// The list and the container's children are cleared together so they stay in step.
		m_layerLeagueRank.RemoveAllChildren(true);
	}

	public void AddLeagueRankBar(STRUCT_LEAGUE tLeague, bool bBattleType = true)
	{
		UILayerLeagueRankBar layerLeagueRankBar = UILayerLeagueRankBar.Create();
		layerLeagueRankBar.InitLayer_LeagueRankBar(tLeague, bBattleType);
		m_listLeagueRankBar.Add (layerLeagueRankBar);

		// A top-left anchor makes the y given by ResetBarPosition the row's top edge.
		layerLeagueRankBar.SetAnchor(0f, 1f);
		m_layerLeagueRank.AddChild(layerLeagueRankBar);
	}

	/// <summary>
	/// Three 134-high rows give 3*(134+5)+10 = 427, which is raised to 705, so they are placed at y
	/// 700, 561 and 422. Six rows give 844, so the first sits at 839 and the last leaves a 10-unit
	/// bottom margin.
	/// </summary>
	public void ResetBarPosition()
	{
		m_fTotalSizeY = 0f;
		int iCount = m_listLeagueRankBar.Count;
		for(int i = 0; i < iCount; i++)
		{
			m_fTotalSizeY = m_fTotalSizeY + m_listLeagueRankBar[i].contentSize.y + 5;
		}
		m_fTotalSizeY = m_fTotalSizeY + 10;

		// A 705 minimum matches the viewport, so short lists start at the top instead of the
		// bottom.
		if(m_fTotalSizeY < 705)
		{
			m_fTotalSizeY = 705;
		}

		m_layerLeagueRank.SetContentSize(820, m_fTotalSizeY);

		float fNextPositionY = 5f;
		for(int i = 0; i < iCount; i++)
		{
			m_listLeagueRankBar[i].SetPosition(10, m_fTotalSizeY - fNextPositionY);
			fNextPositionY = fNextPositionY + m_listLeagueRankBar[i].contentSize.y + 5;
		}
	}

	public new static UILayerLeagueRankBoard Create()
	{
		return GLUtil.CreateComponent<UILayerLeagueRankBoard>();
	}

}
