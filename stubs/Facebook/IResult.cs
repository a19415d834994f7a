// Stand-in for the Facebook SDK for Unity's Facebook.Unity.IResult: what every SDK call answers.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }
    }
}
