// Stand-in for the AWS SDK's Amazon.CognitoSync.SyncManager.SyncSuccessEventArgs: the arguments of a
// finished dataset sync.
using System;

namespace Amazon.CognitoSync.SyncManager
{
    public class SyncSuccessEventArgs : EventArgs
    {
    }
}
