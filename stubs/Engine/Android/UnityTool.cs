// Stand-in for the Android side: the game's tool library (account flags, user agent, model, APK install, X1 ad
// reports, logged).
using UnityEngine;

namespace com.Unity.Tool
{
    public static class UnityTool
    {
        /// <summary>Rooted, VPN and emulator flags: none on this machine.</summary>
        public static string getRequestBody() => "{\"is_r\":0,\"is_u\":0,\"is_s\":0}";

        public static string getProductUserAgent(object activity) => "Mozilla/5.0 (Linux; Android 13; StandIn)";

        public static string getSystemModel() => "StandIn";

        public static void InstallAPK(object activity, string path) => Debug.Log("Android: InstallAPK " + path);
    }

    public class X1Manager
    {
        public void SNCCShow(string placementId, int firmId, string type) => Debug.Log($"X1: SNCCShow {placementId} {firmId} {type}");

        public void SNCCTopOnShow(int firmId, string type, string adunitId, string placementId, double price) =>
            Debug.Log($"X1: SNCCTopOnShow {firmId} {type} {adunitId} {placementId} {price}");

        public void SNCCClick(string placementId, int firmId, string type) => Debug.Log($"X1: SNCCClick {placementId} {firmId} {type}");
    }
}
