/*
 * Sets up GCM push callbacks once in Start. Incoming messages that carry a "message" entry go to
 * InAppBillingManager.JTOU_RecvNotification. Non-empty registration IDs go to JTOU_RegisterGCM,
 * which sends them to the server. Errors, unregistration and deleted-message counts are logged,
 * shown as a toast and kept in _text. InAppBillingManager.RegisterGCM reads the sender IDs through
 * GetSenderIDS.
 */
using UnityEngine;

using System.Collections.Generic;

[ExecuteInEditMode]
public class GCMMainScene : Singleton<GCMMainScene>{
	private string[] SENDER_IDS = new string[]{"YOUR_GCM_SENDER_ID", "YOUR_GCM_SENDER_ID"};
	
	/// <summary>
	/// Last status line from the error, unregister or delete callbacks; it stays "(null)" until one
	/// of them fires.
	/// </summary>
	private string _text = "(null)";
	
	public string[] GetSenderIDS() {		
		return SENDER_IDS;
	}
	
	void Start () {
		GCM.Initialize();
		
		GCM.SetErrorCallback((string errorId) => {
			Debug.Log("Error!!! " + errorId);
			GCM.ShowToast("Error!!!");
			
			_text = "Error: " + errorId;
		});
		
		GCM.SetMessageCallback((Dictionary<string, object> table) => {
			if(table["message"] != null)
				Singleton<InAppBillingManager>.Instance.JTOU_RecvNotification(table["message"].ToString());
		});
		
		GCM.SetRegisteredCallback((string registrationId) => {
			// An empty registration ID is not forwarded to the server.
			if(registrationId != string.Empty)
				Singleton<InAppBillingManager>.Instance.JTOU_RegisterGCM(registrationId);
			
		});
		
		GCM.SetUnregisteredCallback((string registrationId) => {
			Debug.Log("Unregistered!!! " + registrationId);
			GCM.ShowToast("Unregistered!!!");
			
			_text = "Unregister: " + registrationId;
		});
		
		GCM.SetDeleteMessagesCallback((int total) => {
			Debug.Log("DeleteMessages!!! " + total);
			GCM.ShowToast("DeleteMessaged!!!");
			
			_text = "DeleteMessages: " + total;
		});
	}
	
	void Update () {
		
	}
	
	//============================================================
	//	GUI
	//============================================================
	private void OnGUI () {
	}
}
