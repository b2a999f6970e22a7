// Stand-in for the Android side: Tongdun's device fingerprint (black box), answered through the FMCallback proxy.
using UnityEngine;

namespace com.talnetor.game
{
    public static class tongdunManager
    {
        public static void Init(object activity, string env, int s, AndroidJavaProxy callback) =>
            callback.Invoke("onEvent", new object[] { "blackbox-" + env + "-" + com.teldalin.game.DeviceCore.getInstance().getDeviceInfo().androidId });
    }
}

namespace cn.tongdun.android.shell
{
    public static class FMAgent
    {
        public const string ENV_SANDBOX = "sandbox";
        public const string ENV_PRODUCTION = "product";
    }
}
