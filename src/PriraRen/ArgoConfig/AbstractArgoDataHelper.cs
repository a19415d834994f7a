/*
 * Declares two abstract hooks, each given a UserV3, that concrete MonoBehaviour subclasses must
 * implement.
 */
using Normeno.SDK.Argo.Models;
using UnityEngine;

namespace PriraRen.ArgoConfig
{
	public abstract class AbstractArgoDataHelper : MonoBehaviour
	{
		public abstract void LoadLocalDataIntoUserObject(UserV3 a_user);

		public abstract void SetDataFromCloud(UserV3 a_user);
	}
}
