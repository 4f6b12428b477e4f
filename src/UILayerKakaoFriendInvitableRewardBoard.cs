/*
 * Stacks one reward row per type 1 spec entry in a 780-wide scrolling layer, laid out top-down in
 * the order added. AddKakaoRewardBoard re-lays all rows after each add, and ReCheckAbleReward
 * passes a count to every row to set its button; rows call it themselves after a claim.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILayerKakaoFriendInvitableRewardBoard : GLUILayer
{
	private GLUIScrollView m_scrollChallengeRank;
	private GLUILayer m_layerChallengeRank;
	private List<UILayerKakaoFriendInvitableRewardBar> m_listKakaoBar = new List<UILayerKakaoFriendInvitableRewardBar>();
	private float m_fTotalSizeY; 

	public UILayerKakaoFriendInvitableRewardBoard() : base()
	{
		
	}
	
	/** 
	 * Called when object is created.
	 */
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(780, 580);
		
		m_layerChallengeRank = GLUILayer.Create();
		m_layerChallengeRank.SetContentSize(780, 580);
		
		m_scrollChallengeRank = GLUIScrollView.Create();
		m_scrollChallengeRank.container = m_layerChallengeRank;
		m_scrollChallengeRank.contentSize = new Vector2(780, 580);
		m_scrollChallengeRank.SetAnchor(0, 0);
		m_scrollChallengeRank.useGUILayout = true;
		m_scrollChallengeRank.springEnabled = false;
		m_scrollChallengeRank.inertiaEnabled = true;
		AddChild(m_scrollChallengeRank);
	}

	//사용자가 현재까지 친구 초대 수에 따른 보상 보여줌
	public void InitKakaoFriend(){

		SortedList<int, SPEC_KAKAO> specKakaoList = Singleton<SpecManager>.Instance.GetSpecList_Kakao();
		for(int i = 0; i < specKakaoList.Count; i++){
			// SortedList values come in key order, so rows appear in spec key order; entries of
			// other types are skipped.
			if(specKakaoList.Values[i].nFriendKakaoType == 1){
				AddKakaoRewardBoard(specKakaoList.Values[i]);
			}
		}
	}

	public void ReCheckAbleReward(int nCount){
		for(int i = 0; i < m_listKakaoBar.Count; i++){
			m_listKakaoBar[i].ReCheckAbleReward(nCount);
		}
	}

	public void AddKakaoRewardBoard(SPEC_KAKAO specKakao){
		var rankKakao = UILayerKakaoFriendInvitableRewardBar.Create();
		rankKakao.InitKakao_FriendInvitableRewardBar (specKakao);
		m_listKakaoBar.Add(rankKakao);
		// Anchor (0, 1) makes each row's position its top-left corner, which ResetBarPosition
		// relies on.
		rankKakao.SetAnchor(0, 1);
		m_layerChallengeRank.AddChild(rankKakao);
		ResetBarPosition();
		m_scrollChallengeRank.ScrollTo(0, 0);
	}
	
	public void ResetBarPosition()
	{
		m_fTotalSizeY = 0;
		int nBarCount = m_listKakaoBar.Count;
		for(int i = 0; i < nBarCount; i++){
			m_fTotalSizeY += (m_listKakaoBar[i].contentSize.y + 10);
		}
		// Height is each row plus a 10 gap, plus 10 more, at least 580: four 180 rows give 4 * 190
		// + 10 = 770, while two give 390 and are raised to 580.
		m_fTotalSizeY += 10;
		if(m_fTotalSizeY < 580){
			m_fTotalSizeY = 580;
		}
		m_layerChallengeRank.SetContentSize(780, m_fTotalSizeY);

		float fpositionY = 10;
		for(int i = 0; i < nBarCount; i++){
			// Rows stack from the top: with 770 total the tops land at 760, 570, 380 and 190,
			// leaving 10 below the last.
			m_listKakaoBar[i].SetPosition(5, m_fTotalSizeY - fpositionY);
			fpositionY += m_listKakaoBar[i].contentSize.y + 10;
		}
	}
	
	public static UILayerKakaoFriendInvitableRewardBoard Create()
	{
		return GLUtil.CreateComponent<UILayerKakaoFriendInvitableRewardBoard>();
	}
}
