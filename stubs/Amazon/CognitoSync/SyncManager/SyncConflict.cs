// Stand-in for the AWS SDK's Amazon.CognitoSync.SyncManager.SyncConflict: a record changed both on
// the device and in the cloud. The stand-in keeps one copy of each dataset, so none arises; the
// game names the type only.
namespace Amazon.CognitoSync.SyncManager
{
    public class SyncConflict
    {
    }
}
