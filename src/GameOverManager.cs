using PriraRen.Skeleton.Analytics;
using System.Collections.Generic;
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
	/// <summary>
	/// Any active booster offers to save power-ups, and no active boosters offers the skip-by-ad
	/// screen.
	/// </summary>
	public GameOverScreenType GetScreenType(BoosterManager a_boosterManager)
	{
		List<BoosterType> activeBoosters = a_boosterManager.GetActiveBoosters();

		if (activeBoosters.Count > 0)
		{
			return GameOverScreenType.SavePowerups;
		}
		else
		{
			return GameOverScreenType.SkipViaAd;
		}
	}
}
