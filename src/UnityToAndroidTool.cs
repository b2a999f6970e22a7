/*
 * Static bridge from Unity to Android Java code. Each method calls a static method on a Java tool
 * class, passing the current activity where needed, or calls a method on the activity itself, and
 * returns the result. The activity is fetched from UnityPlayer once and cached in a static field.
 */
using LitJson;
using UnityEngine;
using Debug = UnityEngine.Debug;
public static class UnityToAndroidTool 
{
    /// <summary>
    /// Filled by the first GetActivity call and reused by every later call.
    /// </summary>
    static AndroidJavaObject activity;

	/// <summary>
	/// 获取Activity上下文
	/// </summary>
	/// <returns>AndroidJavaObject.</returns>
	internal static AndroidJavaObject GetActivity()
    {
        if (activity == null)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }

    //获取工具库的AndroidJavaClass
    public static AndroidJavaClass uniytTool_Android = new AndroidJavaClass("com.Unity.Tool.UnityTool");

    //判断用户是否封禁
    public static JsonData IsUserFengJin()
    {
        string jsonString = uniytTool_Android.CallStatic<string>("getRequestBody");
        // The raw string is logged before LitJson parses it into a JsonData tree for the caller.
        Debug.Log("封禁 :" + jsonString);
        JsonData jd = JsonMapper.ToObject(jsonString);
        return jd;
    }

    //获取App总数
    public static int GetAppSumNum()
    {
        int appCount = uniytTool_Android.CallStatic<int>("GetAllAppNum", GetActivity());
        return appCount;
    }

    //获取渠道
    public static string GetChannelName()
    {
        string name = UnityToAndroidTool.uniytTool_Android.CallStatic<string>("GetchannelName", GetActivity());
        // A null or empty channel name from Java is replaced by a fixed placeholder string.
        if (string.IsNullOrEmpty(name))
        {
            return "无渠道";
        }
        return name;
    }

    public static bool JudgeInstallTool()
    {
        bool risk = uniytTool_Android.CallStatic<bool>("lacksPermission", GetActivity());
        return risk;
    }

    public static string GetUA()
    {
        string userAgent = uniytTool_Android.CallStatic<string>("getProductUserAgent", GetActivity());
        return userAgent;
    }

    public static string GetModel()
    {
        return uniytTool_Android.CallStatic<string>("getSystemModel");
    }

    //调用隐藏分包的方法
    public static void CloseSplash()
    {
        // HideSplash is called as an instance method on the activity, not on the tool class.
        GetActivity().Call("HideSplash");
    }

}
