/*
 * Shows a vertically scrolling 820x580 board holding one page of challenge rankings fetched from
 * the server. InitLayer_ChallengeRankBoard clears the previous bars and sends the list request for
 * a page. The completion handler builds one rank bar per entry and requests each user's profile,
 * which lets the bars later pick up names and pictures through DGUserImageDataManager. It then
 * lays the bars out, scrolls back to the origin and reports the total count to a UIChallengeMain
 * parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerChallengeRankBoard : GLUILayer {

	private GLUIScrollView						m_scrollChallengeRank;
	/// <summary>
	/// This is the scroll view's container; ResetBarPosition grows its height to fit the bars.
	/// </summary>
	private GLUILayer							m_layerChallengeRank;
	
	private float								m_fTotalSizeY;

	private int									m_nPageIndex;
	private int									m_nTotalCount;

	private List<UILayerChallengeRankBar>		m_listChallengeRankBar = new List<UILayerChallengeRankBar>();

	public UILayerChallengeRankBoard() : base() {

	}

	public int nPageIndex
	{
		get { return m_nPageIndex; }
	}

	public int nTotalCount
	{
		get { return m_nTotalCount; }
	}

	protected override void OnAwake() {
		base.OnAwake();
		SetContentSize( 820.0f, 580.0f );
		m_nPageIndex = 0;
		m_nTotalCount = 0;


		m_layerChallengeRank = GLUILayer.Create();
		m_layerChallengeRank.SetContentSize( 820.0f, 580.0f );		

		m_scrollChallengeRank = GLUIScrollView.Create();
		m_scrollChallengeRank.container = m_layerChallengeRank;
		m_scrollChallengeRank.contentSize = new Vector2( 820.0f, 580.0f );
		m_scrollChallengeRank.SetPosition( 0.0f, 0.0f );
		m_scrollChallengeRank.useGUILayout = true;
		m_scrollChallengeRank.springEnabled = false;
		m_scrollChallengeRank.inertiaEnabled = true;
		AddChild( m_scrollChallengeRank );
	}

	public void InitLayer_ChallengeRankBoard(int nPageIndex) {
		m_nPageIndex = nPageIndex;
		m_listChallengeRankBar.Clear();
		// The list and the container's children are cleared together, so ResetBarPosition only
		// ever positions bars that are actually shown.
		m_layerChallengeRank.RemoveAllChildren(true);
		SendChallengRankList();
	}

	public void SendChallengRankList() {
		HEROChallengeRankingListCommand command = new HEROChallengeRankingListCommand();
		command.nPageIndex = m_nPageIndex;
		command.Completed += new System.EventHandler(this.OnChallengeRankingListCommand_Complated);
		command.Send();
	}

	private void OnChallengeRankingListCommand_Complated(object sender, System.EventArgs e) {
		HEROChallengeRankingListCommand command = (HEROChallengeRankingListCommand)sender;
		// A reply for a page other than the current one is dropped. A late answer after a page
		// change therefore never adds bars to the new page.
		if(command.nPageIndex != m_nPageIndex)
		{
			return;
		}
		Response response = command.response;
		HEROChallengeRankingListResponse tResponse = response as HEROChallengeRankingListResponse;

		if(tResponse.strSuccess == "true")
		{
			Debug.Log("OnChallengeRankingListCommand_Complated");
			m_nTotalCount = tResponse.nTotalCount;

			for(int i = 0; i < tResponse.tChallengeData.Length; i++)
			{
				
				UILayerChallengeRankBar layerChallengeRankBar = UILayerChallengeRankBar.Create();
				layerChallengeRankBar.InitLayer_ChallengeRankBar(tResponse.tChallengeData[i]);
				m_listChallengeRankBar.Add(layerChallengeRankBar);
				layerChallengeRankBar.SetAnchor(0,1);
				m_layerChallengeRank.AddChild(layerChallengeRankBar);

				// One profile request goes out per entry. Its result feeds the manager that each
				// bar's Update polls for name and picture.
				HEROUserOtherViewInfoCommand tCommandOtherInfo = new HEROUserOtherViewInfoCommand();
				tCommandOtherInfo.nOtherUserUID = tResponse.tChallengeData[i].nUserUID;
				tCommandOtherInfo.Completed += new System.EventHandler( this.OnUserOtherInfo_Completed );
				tCommandOtherInfo.Send();
			}

			ResetBarPosition();
			m_scrollChallengeRank.ScrollTo( 0.0f, 0.0f );
			// The total is passed on only when the direct parent is a UIChallengeMain.
			if(parent != null && parent is UIChallengeMain)
			{
				(parent as UIChallengeMain).SetTotalCount(m_nTotalCount);
			}
		}
		else
		{
			Debug.Log("error");
		}
	}

	private void OnUserOtherInfo_Completed( System.Object sender, System.EventArgs e ) {
		HEROUserOtherViewInfoCommand tCommand = (HEROUserOtherViewInfoCommand)sender;
		Response tResponse = tCommand.response;
		HEROUserOtherViewInfoResponse tRes = tResponse as HEROUserOtherViewInfoResponse;
		// A failed profile reply is ignored, and that bar keeps its placeholder name and picture.
		if(tRes.strSuccess == "true")
		{
			Singleton<DGUserImageDataManager>.Instance.AddUserImageData( tRes.tUserViewData );
		}
	}

	/// <summary>
	/// Each bar takes its height plus a 10 gap, with 10 more at the end, and the total is at least
	/// 580. Bars are stacked downward from the top. For example, three bars 134 high give 442,
	/// which is raised to 580, and the bars land at y 570, 426 and 282.
	/// </summary>
	public void ResetBarPosition() {

		m_fTotalSizeY = 0.0f;

		int nCount = m_listChallengeRankBar.Count;

		for ( int i = 0; i < nCount; ++i ) {

			m_fTotalSizeY += m_listChallengeRankBar[i].contentSize.y + 10.0f;
		}

		m_fTotalSizeY += 10.0f;

		if ( m_fTotalSizeY < 580.0f ) {

			m_fTotalSizeY = 580.0f;
		}

		m_layerChallengeRank.SetContentSize( 820.0f, m_fTotalSizeY );

		float fBarY = 10.0f;

		for ( int i = 0; i < nCount; ++i ) {

			m_listChallengeRankBar[i].SetPosition( 10.0f, m_fTotalSizeY - fBarY );
			fBarY += m_listChallengeRankBar[i].contentSize.y + 10.0f;
		}
	}

	public static new UILayerChallengeRankBoard Create() {
        return GLUtil.CreateComponent<UILayerChallengeRankBoard>();
    }
}
