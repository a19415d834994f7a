using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace PriraRen.Skeleton
{
	/// <summary>
	/// Google Play sign-in over UnityEngine.Social. Listeners join through the static calls; the
	/// component in the game scene sends ON_SOCIAL_MANAGER_INITIALISED once the scene has started,
	/// which the popup handler waits for.
	/// </summary>
	public class SocialManager : MonoBehaviour
	{
		private static Action s_onAuthenticate;
		private static Action s_onFailAuthenticate;
		private static Action s_onLoggedOut;
		private static Action s_onNoInternetAvailable;

		public static void AddOnAuthenticateCallback(Action a_callback)
		{
			s_onAuthenticate += a_callback;
		}

		public static void AddOnFailAuthenticateCallback(Action a_callback)
		{
			s_onFailAuthenticate += a_callback;
		}

		public static void AddOnLoggedOutCallback(Action a_callback)
		{
			s_onLoggedOut += a_callback;
		}

		public static void AddOnNoInternetAvailableCallback(Action a_callback)
		{
			s_onNoInternetAvailable += a_callback;
		}

		/// <summary>
		/// Offline, only the no-internet listeners are told; otherwise the sign-in's outcome goes
		/// to the authenticate or the fail listeners.
		/// </summary>
		public static void TryToAuthenticate()
		{
			if (!PriraRen.NetworkManager.NetworkManager.Instance.InternetAvailable())
			{
				Raise(s_onNoInternetAvailable);
				return;
			}

			Social.localUser.Authenticate(a_success => Raise(a_success ? s_onAuthenticate : s_onFailAuthenticate));
		}

		/// <summary>
		/// The platform has no sign-out call of its own: a fresh platform starts signed out.
		/// </summary>
		public static void SignOut()
		{
			Social.Active = new Local();
			Raise(s_onLoggedOut);
		}

		private static void Raise(Action a_callbacks)
		{
			if (a_callbacks != null)
			{
				a_callbacks();
			}
		}

		private IEnumerator Start()
		{
			// One frame on, so the popup handlers set up at the scene's start are listening.
			yield return null;
			ServiceLocator.GetService<MessageService>().Send(UIMessages.ON_SOCIAL_MANAGER_INITIALISED);
		}
	}
}
