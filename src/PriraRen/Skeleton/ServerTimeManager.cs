/*
 * Keeps a running server clock. Once a synced time is pushed through SetSyncedTimeDelegate, Update
 * advances it each frame by real elapsed time, and Now returns the current value.
 */
using UnityEngine;
using System;

namespace PriraRen.Skeleton
{
    public class ServerTimeManager : AbstractBootInstance
    {
        public delegate void SyncDelegate(DateTime a_syncedDateTime);
        /// <summary>
        /// Assigned only in Init, so it is null until boot has run.
        /// </summary>
        public SyncDelegate SetSyncedTimeDelegate;

        private DateTime m_lastSynceDateTime;
        /// <summary>
        /// Null until the first sync. Until then Now returns null and Update does not advance it.
        /// </summary>
        private DateTime? m_curentDateTime;

        public override void Init()
        {
            SetSyncedTimeDelegate = SetSyncedTime;

            IsBootFinished = true;
        }

        public DateTime? Now()
        {
            return m_curentDateTime;
        }

        private void SetSyncedTime(DateTime a_syncedDateTime)
        {
            m_lastSynceDateTime = a_syncedDateTime;
            m_curentDateTime = m_lastSynceDateTime;
        }

        private void Update()
        {
            if (m_curentDateTime == null)
            {
                return;
            }

            // The unscaled delta ignores Time.timeScale. Seconds become rounded ticks, for example
            // 0.016 s × 10,000,000 ticks/s = 160,000 ticks.
            TimeSpan t = TimeSpan.FromTicks((long)Math.Round((double)Time.unscaledDeltaTime * TimeSpan.TicksPerSecond));
            m_curentDateTime = m_curentDateTime.Value.Add(t);
        }

    }
}
