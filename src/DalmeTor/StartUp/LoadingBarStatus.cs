/*
 * Holds a loading bar's total part count and its current progress, which starts at zero.
 */
namespace DalmeTor.StartUp
{
	public class LoadingBarStatus
	{
		public LoadingBarStatus(float a_partsToLoad)
		{
			CurrentProgress = 0.0f;
			PartsToLoad = a_partsToLoad;
		}

		public float PartsToLoad { get; set; }
		public float CurrentProgress { get; set; }
	}
}
