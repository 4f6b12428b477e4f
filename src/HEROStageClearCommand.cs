/*
 * Reports a cleared stage. SetClearStage stores the stage ID, star count, friend UID and
 * quick-clear flag, and MakeRequestXml appends them in parameter order after the session ID and
 * user UID.
 */
using UnityEngine;

public class HEROStageClearCommand : CertificationRequiredCommand {
	private int m_nStageID;
	private int m_nStarCount;
	private int	m_nFriendUID;
	private int m_nQuickClearFlag;

	public HEROStageClearCommand() : base("hero_stage/stage_clear/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROStageClearResponse();
	}

	public void SetClearStage(int nStageID, int nStarCount, int nFriendUID, int nQuickClearFlag)
	{
		 m_nStageID = nStageID;
		 m_nStarCount = nStarCount;
		 m_nQuickClearFlag = nQuickClearFlag;
		 m_nFriendUID = nFriendUID;
	}

	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();

		// For example, stage 101 with 3 stars, friend 0 and flag 1 gives
		// hero_stage/stage_clear/abc/7/101/3/0/1, with no trailing slash.
		strXML 						= "hero_stage/stage_clear/" + strSessionID + "/" + nUserUID + "/" + m_nStageID + "/" + m_nStarCount
									  + "/" + m_nFriendUID + "/" + m_nQuickClearFlag;

		DGDEFINE.LOG(strXML);
		
		return strXML;
	}
}
