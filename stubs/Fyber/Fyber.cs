// Stand-in for the Fyber SDK's FyberPlugin.Fyber: the builder that starts the SDK. No ad network is
// reached; the stand-in's requesters answer locally.
namespace FyberPlugin
{
    public class Fyber
    {
        /// <summary>
        /// Stand-in switch for tests: false makes every ad request answer "not available".
        /// </summary>
        public static bool Stub_AdsAvailable = true;

        /// <summary>
        /// The app id the SDK was started with; null until Start.
        /// </summary>
        internal static string s_startedAppId;

        private readonly string m_appId;

        private Fyber(string a_appId)
        {
            m_appId = a_appId;
        }

        public static Fyber With(string a_appId)
        {
            return new Fyber(a_appId);
        }

        /// <summary>
        /// Nothing is sent to a server here, so the token is not kept.
        /// </summary>
        public Fyber WithSecurityToken(string a_securityToken)
        {
            return this;
        }

        public void Start()
        {
            s_startedAppId = m_appId;
            FyberLogger.Log("Started for app " + m_appId);
        }
    }
}
