// Stands in for the Facebook plugin (Prime31 FacebookAndroid and its FacebookManager events).
// There is no Facebook account: init prints, the login opens a session for a local user, and the
// share dialog prints what it was given and reports the request finished on the next frame, as the
// real dialog answers after it closes (FacebookManager is a MonoBehaviour for that, like the real one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class FacebookAndroid
	{
		static bool s_bSessionValid;

		public static void init(bool printKeyHash)
		{
			Engine.Print("facebook: init");
		}

		public static bool isSessionValid()
		{
			return s_bSessionValid;
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			s_bSessionValid = true;
			Engine.Print("facebook: loginWithReadPermissions " + string.Join(",", permissions) + " -> session opened");
			FacebookManager.RaiseSessionOpened();
		}

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			Engine.Print("facebook: showFacebookShareDialog " + string.Join(" ", parameters.Select(p => p.Key + "='" + p.Value + "'")));
			FacebookManager.Instance().StartCoroutine(FacebookManager.RaiseGraphRequestCompletedNextFrame(parameters));
		}
	}

	public class FacebookManager : MonoBehaviour
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;

		static FacebookManager s_Instance;

		internal static FacebookManager Instance()
		{
			if (s_Instance == null)
			{
				s_Instance = new GameObject("FacebookManager").AddComponent<FacebookManager>();
				DontDestroyOnLoad(s_Instance.gameObject);
			}
			return s_Instance;
		}

		internal static void RaiseSessionOpened() { sessionOpenedEvent?.Invoke(); }

		internal static IEnumerator RaiseGraphRequestCompletedNextFrame(object result)
		{
			yield return null;
			graphRequestCompletedEvent?.Invoke(result);
		}
	}
}
