// Stand-in for the GCM (Google Cloud Messaging) push plug-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GCM
{
	const string REGISTRATION_ID = "standin-gcm-registration-0001";

	static Action<Dictionary<string, object>> s_actMessage;
	static Action<string> s_actRegistered;
	static string s_strPendingRegistration;

	public static void Initialize()
	{
	}

	public static void ShowToast(string message)
	{
		Debug.Log("[toast] " + message);
	}

	public static void SetErrorCallback(Action<string> callback)
	{
	}

	public static void SetMessageCallback(Action<Dictionary<string, object>> callback)
	{
		s_actMessage = callback;
	}

	public static void SetRegisteredCallback(Action<string> callback)
	{
		s_actRegistered = callback;
		PostRegistration();
	}

	public static void SetUnregisteredCallback(Action<string> callback)
	{
	}

	public static void SetDeleteMessagesCallback(Action<int> callback)
	{
	}

	// The answer waits for a registered callback, as the service's answer comes after the scene set one.
	public static void Register(params string[] senderIds)
	{
		s_strPendingRegistration = REGISTRATION_ID;
		PostRegistration();
	}

	static void PostRegistration()
	{
		Action<string> act = s_actRegistered;
		string str = s_strPendingRegistration;
		if (act == null || str == null)
		{
			return;
		}
		s_strPendingRegistration = null;
		EngineHost.Post(() => act(str));
	}

	// Host only (Player "push", tests): the device receives a push whose "message" field is the given text.
	public static void DeliverMessage(string message)
	{
		EngineHost.Post(() =>
		{
			if (s_actMessage != null)
			{
				s_actMessage(new Dictionary<string, object> { { "message", message } });
			}
		});
	}
}
