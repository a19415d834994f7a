/*
 * Eight states with INIT at zero, so a default value reads as INIT.
 */
namespace DalmeTor.Utility
{
    public enum State
    {
        INIT,
        RETRY,
        SUCCESS,
        FAILED,
        CHECKING_WEB_REQUEST_STATUS,
        CHECKING_RETRY_STATUS,
        STOPPED_SUCCESS,
        STOPPED_FAILED,
    }
}
