/*
 * Shares the game on Facebook and Twitter on Android through the FacebookAndroid and
 * TwitterAndroid plugin calls and logs their results. Facebook listeners are attached in OnEnable
 * and removed in OnDisable, so callbacks reach only an enabled component. InitFacebook either logs
 * in, after which the session-opened event shows the post dialog, or shows the dialog at once when
 * the session is valid. Twitter handlers are added just before each asynchronous call and removed
 * again in the matching success or failure handler.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class Prime31Calls : MonoBehaviour
{
	string twitterusername;
	string twitterpassword;
	
	string twitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
	string twitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
	
	/// <summary>
	/// Public and static, so other classes can read the screenshot name without an instance.
	/// </summary>
	public static string screenshotFilename = "someScreenshot.png";
	
	void Start()
	{
		// Saves a screenshot under screenshotFilename when the component starts.
		Application.CaptureScreenshot(screenshotFilename);
	}
	
	#region Facebook
	static void OnGraphRequestCompleted (object obj)
	{
		Utils.logObject (obj);
	}
	
	/// <summary>
	/// Each += here has a matching -= in OnDisable; if either side is changed without the other,
	/// handlers pile up or stay attached to a disabled object.
	/// </summary>
	void OnEnable ()
	{
		FacebookManager.sessionOpenedEvent += OnFacebookLoggedIn;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent += OnCustomFacebookEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.graphRequestCompletedEvent += OnGraphRequestCompleted;
	}
		
	void OnDisable ()
	{
		FacebookManager.sessionOpenedEvent -= OnFacebookLoggedIn;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= OnCustomFacebookEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.graphRequestCompletedEvent -= OnGraphRequestCompleted;
	}
		
	/// <summary>
	/// A non-null error means failure and is logged as an error; otherwise the result object is
	/// logged.
	/// </summary>
	void completionHandler (string error, object result )
	{
		if( error != null )
		{
			Debug.LogError (error);
		}
		else
		{
			Utils.logObject( result );
		}
	}
	
	void InitFacebook ()
	{
		Debug.Log ("InitializeFacebookAndroid");
		// init must run before isSessionValid is queried.
		FacebookAndroid.init ();
		
		var isValid = FacebookAndroid.isSessionValid();
		
		if (!isValid)
		{
			FacebookLogin ();
		}
		else
		{
			ShowPostDialogFacebookAndroid ();
		}
	}
	
	void FacebookLogin ()
	{
		Debug.Log ("FacebookLoginAndroid(): login to account");
		
		// Only a read permission is requested; a successful login raises sessionOpenedEvent, which
		// reaches OnFacebookLoggedIn and then the post dialog.
		string[] readPermissions = new string[] { "user_games_activity" };
		
		FacebookAndroid.loginWithReadPermissions( readPermissions );
	}
		
	public void OnFacebookLoggedIn()
	{
		Debug.Log ("OnFacebookLoggedIn");
		PostOnFacebook ();
	}
		
	void loginDidSucceedEvent( string username )
	{
		Debug.Log( "loginDidSucceedEvent.  username: " + username );
	}
		
		
	void loginFailedEvent( string error )
	{
	}
	
	public void OnCustomFacebookEvent (object obj)
	{
		// Null results are skipped rather than logged.
		if (obj != null)
		{
		Utils.logObject (obj);
		}
	}
		
	void PostOnFacebook()
	{
		ShowPostDialogFacebookAndroid();
	}
	
	void ShowPostDialogFacebookAndroid()
	{
		// Parameters for the "stream.publish" dialog: the link, name, picture and caption shown in
		// the post.
		Dictionary<string, string> postParams = 
			new Dictionary<string, string>() 
			{
			{"link", "http://www.puzzlestudio.example/?page_id=288"},
			{"name", "Soda Star"},
			{"picture", "http://www.puzzlestudio.example/wp-content/uploads/2013/03/iconSoda_128.png"},
			{"caption", "Sweet Puzzle Fun for Android"}
		};
		
		FacebookAndroid.showDialog("stream.publish", postParams);
	}
	
	void reauthorizationSucceededEvent()
	{
		// After reauthorization succeeds, the post dialog is shown again.
		ShowPostDialogFacebookAndroid();
	}
		
		
	void reauthorizationFailedEvent( string error )
	{
	}
	#endregion
	
	#region Twitter

	void InitTwitter ()
	{
		// Initialization finishes through twitterInitializedEvent, which chooses between logging
		// in and posting.
		TwitterAndroid.init( twitterConsumerKey, twitterConsumerSecret );
		TwitterAndroidManager.twitterInitializedEvent += twitterInitializedEvent;
	}
	
	void twitterInitializedEvent()
	{
		// The handler removes itself first, so a later init event does not run it again.
		TwitterAndroidManager.twitterInitializedEvent -= twitterInitializedEvent;
		
		var isLoggedIn = TwitterAndroid.isLoggedIn();
		
		if (!isLoggedIn)
		{
			TwitterLogin ();
		}
		else
		{
			// An already logged-in user gets the status posted directly, with no request handlers
			// attached.
			TwitterAndroid.postUpdate ("I'm playing Soda Star. Come join http://www.puzzlestudio.example/?page_id=288 the fun!");
		}

		Debug.Log( "twitterInitializedEvent" );
	}
	
	void TwitterLogin ()
	{
		Debug.Log ("TwitterLoginAndroid(): login to account");
		
		// Both outcome handlers are attached together and each one removes both, so exactly one
		// login result is handled per attempt.
		TwitterAndroidManager.loginDidSucceedEvent += LoginDidSucceedEvent;
		TwitterAndroidManager.loginDidFailEvent += OnTwitterLoginFailed;

		TwitterAndroid.showLoginDialog();
	}
	
	void LogoutTwitter ()
	{
		if (TwitterAndroid.isLoggedIn ())
		{
			TwitterAndroid.logout ();
		}
	}
	
	void LoginDidSucceedEvent( string username )
	{
		Debug.Log( "loginDidSucceedEvent.  username: " + username );
		
		// Removing both listeners before posting keeps a later login from posting a second time.
		TwitterAndroidManager.loginDidSucceedEvent -= LoginDidSucceedEvent;
		TwitterAndroidManager.loginDidFailEvent -= OnTwitterLoginFailed;

		TwitterAndroid.postUpdate ("I just Tweeted from Soda Star. Come join http://www.puzzlestudio.example/?page_id=288 the fun!");
	}

	void OnTwitterLogin()
	{
		
	}
	
	void OnTwitterLoginFailed(string _error)
	{
		Debug.LogError ("OnTwitterLoginFailedAndroid(): error = " + _error);
		
		TwitterAndroidManager.loginDidSucceedEvent -= LoginDidSucceedEvent;
		TwitterAndroidManager.loginDidFailEvent -= OnTwitterLoginFailed;

		Debug.Log("Failed to login to Twitter Android.");
	}
	
	void TwitterPost (string _message)
	{
		Debug.Log("TwitterPostAndroid(" + _message + ")");
		
		// Same pattern as login: each request handler detaches both listeners when it fires.
		TwitterAndroidManager.requestSucceededEvent += requestSucceededEvent;
		TwitterAndroidManager.requestFailedEvent += OnTwitterPostFailed;

		TwitterAndroid.postUpdate( _message );
	}
	
	void requestSucceededEvent( object response )
	{
		Debug.Log( "requestSucceededEvent" );
		
		TwitterAndroidManager.requestSucceededEvent -= requestSucceededEvent;
		TwitterAndroidManager.requestFailedEvent -= OnTwitterPostFailed;
		
		Prime31.Utils.logObject( response );
	}
	
	void OnTwitterPost()
	{
		Debug.Log ("TWITTER_DONE");
	}
	
	void OnTwitterPostFailed(string _error)
	{
		Debug.LogError ("OnTwitterPostFailed(): error = " + _error);
		
		TwitterAndroidManager.requestSucceededEvent -= requestSucceededEvent;
		TwitterAndroidManager.requestFailedEvent -= OnTwitterPostFailed;
	
		Debug.Log("Failed to send your post to Twitter.\n(" + _error + ")");
	}
	
	#endregion
}
