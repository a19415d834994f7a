using UnityEngine;

namespace PriraRen.Skeleton
{
	/// <summary>
	/// A boot step the start-up manager runs: Init starts it, and it sets IsBootFinished when done.
	/// </summary>
	public abstract class AbstractBootInstance : MonoBehaviour, IBoot
	{
		public bool IsBootFinished { get; protected set; }

		public abstract void Init();

		public float Progress
		{
			get { return IsBootFinished ? 1.0f : 0.0f; }
		}
	}
}
