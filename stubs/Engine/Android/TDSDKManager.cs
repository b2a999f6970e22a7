// Stand-in for the Android side: TD analytics; events are logged.
using UnityEngine;

namespace com.TDSDK
{
    public static class TDSDKManager
    {
        public static void init(object activity, string appId, string channel, string extra) => Debug.Log($"TD: init {appId} {channel}");

        public static void onEvent(object activity, string eventId, double value, string json) => Debug.Log($"TD: onEvent {eventId} {json}");
    }
}
