/*
 * Bridges Facebook login and Argo: it registers auth listeners with FacebookManager and reads the
 * current access token string, or an empty string when there is none.
 */
using UnityEngine;
using Normeno.SDK.Argo.Unity;
using Facebook.Unity;
using UnityEngine.Events;

public class ArgoFacebookHelper : MonoBehaviour
{
	#region Public methods

	public void RegisterWithFacebook(UnityAction<string> a_onRegister)
	{
		// Removing first keeps a repeated call from registering the same listener twice.
		FacebookManager.Instance.RemoveAuthListener(a_onRegister);
		FacebookManager.Instance.AddAuthListener(a_onRegister);
	}

	#endregion

	public string FacebookToken()
	{
		if(AccessToken.CurrentAccessToken == null)
		{
			return string.Empty;
		}

		if(!string.IsNullOrEmpty(AccessToken.CurrentAccessToken.TokenString))
		{
			return AccessToken.CurrentAccessToken.TokenString;
		}

		return string.Empty;
	}

}
