// Stand-in for Unity's UnityEngine.AnimatorStateInfo: which state an Animator is in, by the hash of its short name.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int a_nameHash)
        {
            shortNameHash = a_nameHash;
        }

        public int shortNameHash { get; }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == shortNameHash;
        }
    }
}
