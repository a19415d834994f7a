// Stand-in for Unity's UnityEngine.Assertions.Assert: the game imports the namespace and calls none
// of its members.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
