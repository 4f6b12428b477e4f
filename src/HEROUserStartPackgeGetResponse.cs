/*
 * Parses the start package list. On success, when the count is positive and "package_list" is
 * present, each row's product ID is added to GamePlayer, keyed by that same ID.
 */
using UnityEngine;

public class HEROUserStartPackgeGetResponse : Response
{		
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	
	public string			strSuccess { get { return m_strSuccess; } }
	public int				nErrorCode { get { return m_nErrorCode; } }
	
	public HEROUserStartPackgeGetResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		

		if( m_strSuccess == "true" )
		{	
			// A count of 0 skips the loop even if rows are present.
			int nPackageCount = int.Parse( m_json["package_count"].ToString() );
			
			if( nPackageCount > 0 && m_json["package_list"] != null )
			{
				for( int i = 0; i < nPackageCount; ++i )
				{
					STRUCT_STARTPACKGE tStartPackage = new STRUCT_STARTPACKGE();
					
					// Only product_id is taken from each row.
					tStartPackage.strProductID = m_json["package_list"][i]["product_id"].ToString();
					
					MainApp.instance.GamePlayer.AddStartPackagedData( tStartPackage.strProductID, tStartPackage );
				}
			}
		}
		else
		{
			Debug.Log("HEROChallengeGetResponse, HandleXml Value Error");
		}
	}
}
