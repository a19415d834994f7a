// Stand-in for Unity's UnityEngine.WaitForFixedUpdate: resumes after the next FixedUpdate.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
