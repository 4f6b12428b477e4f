/*
 * Holds the quest rows in a scrollable 820 by 620 list. AddQuest creates or updates one
 * UILayerQuestBar per quest ID. QuestSort then stacks the rows 160 units apart in four bands,
 * using the flags each row got from SetMissionInfo. The rows live in a SortedList keyed by quest
 * ID, so within each band they stay in ascending ID order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using LitJson;

public class UILayerQuestBoard : GLUILayer
{    
	GLUILayer m_layerQuest;

	GLUIScrollView m_scrollQuest;	//퀘스트 리스트

	//해당 보드에 포함된 퀘스트 (hero 에 천명되어 있짐 않음)
	int[] m_nQuestId;

	SortedList<int, UILayerQuestBar> m_listQuestInfo = new SortedList<int, UILayerQuestBar>();

	//=========================================================================
	//
	//=========================================================================
	protected override void OnAwake()
	{
		base.OnAwake();

		
		this.SetContentSize(820.0f, 620.0f);

		m_layerQuest = GLUILayer.Create();
		m_layerQuest.SetContentSize(820.0f, 620.0f);
		m_layerQuest.SetPosition(0.0f,0.0f);
		
		m_scrollQuest = GLUIScrollView.Create();
		// The scroll view moves m_layerQuest; QuestSort grows that layer's height when the rows
		// don't fit.
		m_scrollQuest.container = m_layerQuest;
		m_scrollQuest.contentSize = new Vector2(820.0f, 620.0f);
		m_scrollQuest.SetAnchor(0.0f, 0.0f);
		m_scrollQuest.SetPosition(0.0f, 0.0f);
		m_scrollQuest.useGUILayout = true;
		m_scrollQuest.springEnabled = false;
		m_scrollQuest.inertiaEnabled = true;	
		
		AddChild(m_scrollQuest);
	}

	public void	AddQuest(SPEC_QUEST specQuest, STRUCT_QUEST tQuest, bool bCompletedFlag)
	{
		// A repeated ID updates the existing row only when the new spec has a lower quest number
		// or comes with a server record; otherwise the call changes nothing.
		if(m_listQuestInfo.ContainsKey(specQuest.nQuestID))
		{
			//퀘스트 정보가 있을때 퀘스트 넘버가 낮을때 or 정보가 없으면 서버꺼
			if(	m_listQuestInfo[specQuest.nQuestID].GetSpecQuest().nQuestNumber > specQuest.nQuestNumber ||
		   		tQuest != null)
			{
				m_listQuestInfo[specQuest.nQuestID].SetMissionInfo(specQuest, tQuest, bCompletedFlag);
			}
		}
		else
		{
			UILayerQuestBar a_tUILayerQuestBar = UILayerQuestBar.Create();
			// New rows start with the server data and completion flag given with the first call.
			a_tUILayerQuestBar.SetMissionInfo(specQuest,tQuest,bCompletedFlag);
			
			// Top-left anchor, so the y that QuestSort gives is the row's top edge.
			a_tUILayerQuestBar.SetAnchor(0.0f, 1.0f);
			m_layerQuest.AddChild(a_tUILayerQuestBar);
			
			m_listQuestInfo.Add(specQuest.nQuestID, a_tUILayerQuestBar);
		}		

	}
	/// <summary>
	/// The caller must supply counts that match the rows' states, or the bands overlap. Unclaimed
	/// rewards (nClearCount) start at the top. Other rows with a record (nIngCount) follow. Rows
	/// without a record come next, and completed rows (nCompleteCount) sit at the bottom.
	/// </summary>
	public void	QuestSort(int nCompleteCount , int nIngCount, int nClearCount)
	{
		float nyPosClear 	   = 0;
		float nyPosNotComplete = 160*nClearCount;
		float nyPosComplete    = 0;
		float nyPosIng 		   = 160*(nIngCount+nClearCount);

		// Example: 6 rows with 1 reward, 2 in progress and 1 complete make the layer 1000 high.
		// Row tops then land at 1000, at 840 and 680, at 520 and 360 for the two rows without a
		// record, and at 200 for the completed row.
		nyPosComplete =  160*(m_listQuestInfo.Count-nCompleteCount);
		
		//퀘스트 목록이 4개보다 많으면 스크롤을 조절해 준다.
		if(m_listQuestInfo.Count > 4)
		{
			// The extra 40 leaves a bottom margin; with four rows or fewer the layer keeps its 620
			// height.
			m_layerQuest.SetContentSize(820.0f, 160.0f*m_listQuestInfo.Count+40);
		}

		for( int i=0; i<m_listQuestInfo.Count;i++)
		{
			//위치정렬 : 해금전 퀘스트
			if(m_listQuestInfo.Values[i].GetStructQuest() != null)
			{
				//퀘스트 완료한거
				if(m_listQuestInfo.Values[i].IsComplete() == true)
				{
					m_listQuestInfo.Values[i].SetPosition(0.0f, m_layerQuest.contentSize.y-nyPosComplete);
					nyPosComplete += 160.0f;
				}
				//보상 받지 않은것
				else if(m_listQuestInfo.Values[i].IsReward() == true)
				{
					//수령하지않은보상 
					m_listQuestInfo.Values[i].SetPosition(0.0f, m_layerQuest.contentSize.y-nyPosClear);
					nyPosClear   += 160.0f;					
				}
				else
				{
					m_listQuestInfo.Values[i].SetPosition(0.0f, m_layerQuest.contentSize.y-nyPosNotComplete);
					nyPosNotComplete += 160.0f;					
				}
			}
			else
			{
				//미해금퀘스트
				m_listQuestInfo.Values[i].SetPosition(0.0f, m_layerQuest.contentSize.y-nyPosIng);
				nyPosIng   		 += 160.0f;					
			}
		}
		
		// Returns the scroll to its start after rows are rearranged.
		m_scrollQuest.ScrollTo(0f, 0f);
	}

	//=========================================================================
	//=========================================================================
	public static UILayerQuestBoard Create()
	{
		return GLUtil.CreateComponent<UILayerQuestBoard>();
	}	
}
