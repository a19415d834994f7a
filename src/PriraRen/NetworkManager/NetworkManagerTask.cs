using System;

namespace PriraRen.NetworkManager
{
	/// <summary>
	/// Work that needs the network, held by the NetworkManager until the connection is back.
	/// </summary>
	public class NetworkManagerTask
	{
		/// <summary>
		/// What to run once online.
		/// </summary>
		public Action m_requiredAction;

		/// <summary>
		/// Name shown in the log when the task runs.
		/// </summary>
		public string m_taskName;

		/// <summary>
		/// Seconds the connection must have been back before the task runs.
		/// </summary>
		public float m_timeDelayBeforeTrigger;
	}
}
