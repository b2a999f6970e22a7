// Stand-in for the Android side: Unity's player activity.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>
        /// Here this is a plain object, while in Unity's Android player currentActivity is the
        /// running Java activity.
        /// </summary>
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }

    public class UnityPlayerActivity
    {
        public void HideSplash() => Debug.Log("Android: HideSplash");

        public void SNCCClick(string placementId, int firmId, string type) => Debug.Log($"Android: SNCCClick {placementId} {firmId} {type}");
    }
}
