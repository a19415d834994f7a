/*
 * Four values numbered zero to three; the default zero is straight, not unknown.
 */
namespace FyberPlugin
{
    public enum UserSexualOrientation
    {
        straight,
        bisexual,
        gay,
        unknown
    };
}
