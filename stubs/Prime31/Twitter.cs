// Stands in for the Twitter plugin (Prime31 TwitterAndroid and its TwitterManager events).
// There is no Twitter account: init, the login dialog and a status post raise the events the real
// service sends back (a local user signs in) and print what they were given. A test may make the
// service reject the next post (TestRejectNextPost), as Twitter does with a duplicate status.
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Prime31
{
	public static class TwitterAndroid
	{
		const string LOCAL_USER = "local-user";
		static bool s_bLoggedIn;
		static string s_RejectNextPost;

		public static void TestRejectNextPost(string error)
		{
			s_RejectNextPost = error;
		}

		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
			Engine.Print("twitter: init");
			TwitterManager.RaiseTwitterInitialized();
		}

		public static bool isLoggedIn()
		{
			return s_bLoggedIn;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			s_bLoggedIn = true;
			Engine.Print("twitter: showLoginDialog -> logged in " + LOCAL_USER);
			TwitterManager.RaiseLoginSucceeded(LOCAL_USER);
		}

		public static void postStatusUpdate(string status)
		{
			Engine.Print("twitter: postStatusUpdate '" + status + "'");
			if (s_RejectNextPost != null)
			{
				string error = s_RejectNextPost;
				s_RejectNextPost = null;
				TwitterManager.RaiseRequestDidFail(error);
				return;
			}
			TwitterManager.RaiseRequestDidFinish(new Dictionary<string, object> { { "user", LOCAL_USER }, { "text", status } });
		}

		public static void logout()
		{
			s_bLoggedIn = false;
			Engine.Print("twitter: logout");
		}
	}

	public static class TwitterManager
	{
		public static event Action twitterInitializedEvent;
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		internal static void RaiseTwitterInitialized() { twitterInitializedEvent?.Invoke(); }

		internal static void RaiseLoginSucceeded(string username) { loginSucceededEvent?.Invoke(username); }

		internal static void RaiseRequestDidFinish(object result) { requestDidFinishEvent?.Invoke(result); }

		internal static void RaiseRequestDidFail(string error) { requestDidFailEvent?.Invoke(error); }
	}
}
