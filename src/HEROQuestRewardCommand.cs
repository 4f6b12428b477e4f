/*
 * Claims a quest reward at a given grade. InitQuestRewardCommand stores the quest ID and reward
 * grade, which MakeRequestXml appends after the session ID and user UID, so it must be called
 * before the request is built.
 */
using UnityEngine;

public class HEROQuestRewardCommand : CertificationRequiredCommand {
	private	int		m_nQuestID;
	private int		m_nRewardGrade;
	public HEROQuestRewardCommand() : base("hero_item/hero_quest_reward/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROQuestRewardResponse();
	}

	public void InitQuestRewardCommand( int nQuestID, int nRewardGrade) {
		m_nQuestID = nQuestID;
		m_nRewardGrade = nRewardGrade;
	}

	protected override string MakeRequestXml()
	{
		string strSessionID 		= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();

		// For example, quest 12 at grade 2 gives hero_quest/hero_quest_reward/abc/7/12/2, with no
		// trailing slash.
		strXML 						= "hero_quest/hero_quest_reward/" + strSessionID + "/" + nUserUID + "/" + m_nQuestID + "/" + m_nRewardGrade;

		DGDEFINE.LOG(strXML);

		return strXML;
	}
}
