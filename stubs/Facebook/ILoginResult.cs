// Stand-in for the Facebook SDK for Unity's Facebook.Unity.ILoginResult: a login's answer.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}
