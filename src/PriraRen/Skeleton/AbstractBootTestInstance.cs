namespace PriraRen.Skeleton
{
	/// <summary>
	/// Test boot step that just waits a set time before counting as finished.
	/// </summary>
	public class AbstractBootTestInstance : AbstractBootInstance
	{
		public float m_timeToInitialise = 5.0f;

		private float m_timeTillInitialised;
		private bool m_finished;

		public AbstractBootTestInstance()
		{
			
		}
		public override void Init()
		{
			m_timeTillInitialised = m_timeToInitialise;
		}

		private void Update()
		{
			// Counts down only while time remains, so IsBootFinished is set once and stays set.
			if (m_timeTillInitialised > 0.0f)
			{
				m_timeTillInitialised -= UnityEngine.Time.deltaTime;
				if (m_timeTillInitialised <= 0.0f)
				{
					IsBootFinished = true;
				}
			}
		}
	}
}
