/*
 * Accepts the log reply without reading any field beyond what the base Response parses.
 */
using UnityEngine;

public class HEROTestLogResponse : Response
{		
	public HEROTestLogResponse()
	{
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
	}
}
