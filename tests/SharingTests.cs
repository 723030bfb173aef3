/*
 * Drives the sharing flow through the Game helpers: each test builds the menu, sends named
 * messages to scene objects, advances time with waits, and then checks the recorded log. Static
 * flags on FacebookAndroid and TwitterAndroid are set before a send to pick the session, login or
 * post outcome. Later direct calls to those classes then show whether event handlers stayed
 * attached after a flow ended.
 */
using Xunit;
using static Game;

public class SharingTests
{
	/// <summary>
	/// Shared text of the post-dialog log entry, so Count can tally how many times the dialog
	/// opened.
	/// </summary>
	const string Dialog = "Facebook: dialog stream.publish";

	[Fact]
	public void ScreenIsCapturedAtStart()
	{
		Menu();
		Assert.Contains("CaptureScreenshot: someScreenshot.png", Log);
	}

	[Fact]
	public void FacebookLogsInThenShowsThePostDialog()
	{
		Menu();
		Do("send Prime31Calls InitFacebook", "wait 0.1");
		Assert.True(Logged("FacebookLoginAndroid(): login to account", "OnFacebookLoggedIn", Dialog, "link: http://www.puzzlestudio.example/?page_id=288",
			"name: ", "picture: http://www.puzzlestudio.example/wp-content/uploads/2013/03/iconSoda_128.png", "caption: Sweet Puzzle Fun for Android"));
	}

	[Fact]
	public void WithASessionOrAReauthorizationTheDialogShowsAtOnce()
	{
		Menu();
		// A valid session skips login, so the dialog opens on the send itself with no wait, giving
		// zero logins and one dialog.
		FacebookAndroid.sessionValid = true;
		Do("send Prime31Calls InitFacebook");
		Assert.Equal((0, 1), (Count("login to account"), Count(Dialog)));
		// Reauthorizing after that opens the dialog a second time once time advances.
		FacebookManager.Reauthorized();
		Do("wait 0.1");
		Assert.Equal(2, Count(Dialog));
	}

	[Fact]
	public void FacebookHandlersGoWithTheirMenu()
	{
		Menu();
		// Even after OnStartClicked, a single InitFacebook still yields exactly one login callback
		// and one dialog.
		Do("send GameNavigation OnStartClicked", "send Prime31Calls InitFacebook", "wait 0.1");
		Assert.Equal((1, 1), (Count("OnFacebookLoggedIn"), Count(Dialog)));
	}

	[Fact]
	public void TwitterLogsInToPostOrPostsWhenLoggedIn()
	{
		Menu();
		Do("send Prime31Calls InitTwitter", "wait 0.1");
		Assert.True(Logged("Twitter: init", "Twitter: login dialog", "loginDidSucceedEvent.  username: player", "post update \"I just Tweeted from ", ". Come join http://www.puzzlestudio.example/?page_id=288 the fun!\""));
		// A second init while logged in posts directly, so the login dialog count stays at one and
		// the message wording differs.
		Do("send Prime31Calls InitTwitter", "wait 0.1");
		Assert.Equal(1, Count("login dialog"));
		Assert.Contains("post update \"I'm playing ", Log);
	}

	[Fact]
	public void FailedLoginOrPostDetachesItsHandlers()
	{
		Menu();
		TwitterAndroid.nextLoginFails = true;
		Do("send Prime31Calls InitTwitter", "wait 0.1");
		Assert.Contains("OnTwitterLoginFailedAndroid(): error = login refused", Log);
		// Calling showLoginDialog directly after the failure must raise no success event, showing
		// the failed login removed its handlers.
		TwitterAndroid.showLoginDialog();
		TwitterAndroid.nextPostFails = true;
		Do("send Prime31Calls TwitterPost hello", "wait 0.1");
		Assert.Equal(0, Count("loginDidSucceedEvent"));
		Assert.Contains("OnTwitterPostFailed(): error = post refused", Log);
		// Likewise, a direct post after the failed post must not log a success event.
		TwitterAndroid.postUpdate("again");
		Do("wait 0.1");
		Assert.Equal(0, Count("requestSucceededEvent"));
	}

	[Fact]
	public void TwitterPostPostsItsMessageAndLogoutLogsOut()
	{
		Menu();
		Do("send Prime31Calls TwitterPost hello", "wait 0.1");
		Assert.True(Logged("TwitterPostAndroid(hello)", "Twitter: post update \"hello\"", "requestSucceededEvent", "posted: hello"));
		// A second direct post made outside TwitterPost logs no new success, so the count stays at
		// one.
		TwitterAndroid.postUpdate("again");
		Do("wait 0.1");
		Assert.Equal(1, Count("requestSucceededEvent"));
		// Forces the logged-in flag so LogoutTwitter has a session to end.
		TwitterAndroid.loggedIn = true;
		Do("send Prime31Calls LogoutTwitter");
		Assert.False(TwitterAndroid.isLoggedIn());
	}
}
