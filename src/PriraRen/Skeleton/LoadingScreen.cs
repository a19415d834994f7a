/*
 * Sets the fill of a UI Image as a progress bar, clamping input to 0–1, so 1.5 fills it fully.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PriraRen.Skeleton
{
	public class LoadingScreen : MonoBehaviour
	{
		public Image m_loadingBarFillImage;
		
		public void SetLoadingBarProgress(float progress)
		{
			progress = Mathf.Clamp(progress, 0, 1f);
			m_loadingBarFillImage.fillAmount = progress;
		}
	}
}
