// Stand-in for Unity's UnityEngine.AnimatorStateInfo: which state an Animator is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int a_nameHash)
        {
            nameHash = a_nameHash;
        }

        public int nameHash { get; }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == nameHash;
        }
    }
}
