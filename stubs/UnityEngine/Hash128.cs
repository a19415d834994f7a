// Stand-in for Unity's UnityEngine.Hash128: a 128-bit hash kept as its hex digits.
namespace UnityEngine
{
    public struct Hash128
    {
        readonly string m_hex;

        Hash128(string a_hex)
        {
            m_hex = a_hex;
        }

        public static Hash128 Parse(string hashString)
        {
            return new Hash128(hashString.ToLowerInvariant());
        }

        public override string ToString()
        {
            return m_hex ?? "00000000000000000000000000000000";
        }
    }
}
