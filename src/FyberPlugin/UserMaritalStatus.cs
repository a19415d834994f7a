/*
 * Five marital statuses, single at zero through engaged at four.
 */
namespace FyberPlugin
{
    public enum UserMaritalStatus
    {
        single,
        relationship,
        married,
        divorced,
        engaged
    };
}
