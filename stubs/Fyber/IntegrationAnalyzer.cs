// Stand-in for the Fyber SDK's FyberPlugin.IntegrationAnalyzer: its test suite reports the SDK's
// state; here that report is a log line.
using UnityEngine;

namespace FyberPlugin
{
    public static class IntegrationAnalyzer
    {
        public static void ShowTestSuite()
        {
            Debug.Log("[Fyber] Test suite: app " + (Fyber.s_startedAppId ?? "(not started)") + ", ads available: " + Fyber.Stub_AdsAvailable);
        }
    }
}
