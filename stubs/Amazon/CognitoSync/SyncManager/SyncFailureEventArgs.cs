// Stand-in for the AWS SDK's Amazon.CognitoSync.SyncManager.SyncFailureEventArgs: the arguments of
// a failed dataset sync, with the error.
using System;

namespace Amazon.CognitoSync.SyncManager
{
    public class SyncFailureEventArgs : EventArgs
    {
        public Exception Exception { get; private set; }

        public SyncFailureEventArgs(Exception a_exception)
        {
            Exception = a_exception;
        }
    }
}
