// Stand-in for the Prime31 Facebook and Twitter plugins for Android. Facebook and Twitter are
// sign-in services and are not rebuilt: nothing goes over a network, every call prints what it
// would send, and the answer comes back as the managers' events on a later frame, as the plugin's
// callbacks do. A test's own call may make the next Twitter login or post fail.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IDictionary dictionary)
				foreach (DictionaryEntry entry in dictionary) Debug.Log(entry.Key + ": " + entry.Value);
			else
				Debug.Log(obj);
		}
	}
}

/// <summary>
/// Delivers the plugins' answers on the next frame.
/// </summary>
class Prime31Callbacks : MonoBehaviour
{
	static Prime31Callbacks runner;
	static List<Action> queue = new List<Action>();

	internal static void Later(Action callback)
	{
		if (runner == null)
		{
			queue.Clear();
			runner = new GameObject("Prime31Callbacks").AddComponent<Prime31Callbacks>();
		}
		queue.Add(callback);
	}

	void Update()
	{
		Action[] due = queue.ToArray();
		queue.Clear();
		foreach (Action callback in due) callback();
	}
}

public static class FacebookAndroid
{
	internal static bool sessionValid;

	public static void init()
	{
		Debug.Log("Facebook: init");
	}

	public static bool isSessionValid()
	{
		return sessionValid;
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		Debug.Log("Facebook: login with read permissions " + string.Join(", ", permissions));
		Prime31Callbacks.Later(() => { sessionValid = true; FacebookManager.SessionOpened(); });
	}

	public static void showDialog(string method, Dictionary<string, string> parameters)
	{
		Debug.Log("Facebook: dialog " + method);
		Prime31.Utils.logObject(parameters);
		Prime31Callbacks.Later(() => FacebookManager.DialogCompleted("fbconnect://success"));
	}
}

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<string> reauthorizationFailedEvent;
	public static event Action<object> graphRequestCompletedEvent;

	internal static void SessionOpened() { sessionOpenedEvent?.Invoke(); }
	internal static void DialogCompleted(string url) { dialogCompletedWithUrlEvent?.Invoke(url); }

	// What the plugin raises when the user grants the asked permissions again.
	public static void Reauthorized()
	{
		Prime31Callbacks.Later(() => reauthorizationSucceededEvent?.Invoke());
	}
}

public static class TwitterAndroid
{
	internal static bool loggedIn;
	public static bool nextLoginFails;
	public static bool nextPostFails;

	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("Twitter: init");
		Prime31Callbacks.Later(TwitterAndroidManager.Initialized);
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void showLoginDialog()
	{
		Debug.Log("Twitter: login dialog");
		bool fails = nextLoginFails;
		nextLoginFails = false;
		Prime31Callbacks.Later(() => { loggedIn = !fails; TwitterAndroidManager.LoginDone(fails); });
	}

	public static void logout()
	{
		Debug.Log("Twitter: logout");
		loggedIn = false;
	}

	public static void postUpdate(string status)
	{
		Debug.Log("Twitter: post update \"" + status + "\"");
		bool fails = nextPostFails;
		nextPostFails = false;
		Prime31Callbacks.Later(() => TwitterAndroidManager.PostDone(fails, status));
	}
}

public static class TwitterAndroidManager
{
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	internal static void Initialized() { twitterInitializedEvent?.Invoke(); }

	internal static void LoginDone(bool failed)
	{
		if (failed) loginDidFailEvent?.Invoke("login refused");
		else loginDidSucceedEvent?.Invoke("player");
	}

	internal static void PostDone(bool failed, string status)
	{
		if (failed) requestFailedEvent?.Invoke("post refused");
		else requestSucceededEvent?.Invoke("posted: " + status);
	}
}
