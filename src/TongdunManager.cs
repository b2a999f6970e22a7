using UnityEngine;

/// <summary>
/// Tongdun manager for common android game which is using minimap manifest file.
/// </summary>
/// <remarks>
/// The package name of the manifest file is cn.tongdun.android.sdk. 
/// You should
///     copy com.talnetor.game.tongdunManager code to your workspace and rebuild your own jar file.
///     change the package name with your own package name of AndroidManifest file.
///     make sure that applicationActivity and development/sandbox are the same with tongdun manifest setting.
/// </remarks>
public class TongdunManager
{
    private static AndroidJavaClass manager;
    private static string blackBox;

    public static string black_box
    {
        get
        {
            return PlayerPrefs.GetString("TongdunManager_black_box", null);
        }
        set
        {
            PlayerPrefs.SetString("TongdunManager_black_box", value);
        }
    }

    private static AndroidJavaClass Manager
    {
        get
        {
            if (manager == null)
            {
                manager = new AndroidJavaClass("com.talnetor.game.tongdunManager");
            }
            return manager;
        }
    }

    /// <summary>
    /// 沙箱
    /// </summary>
    public static string ENV_SANDBOX
    {
        get
        {
            AndroidJavaClass fmAgentClass = new AndroidJavaClass("cn.tongdun.android.shell.FMAgent");
            return fmAgentClass.GetStatic<string>("ENV_SANDBOX");
        }
    }

    /// <summary>
    /// 生产环境是真实存在，与现实高度一致的应用环境，正式环境中数据更有价值，拿数据科学支持业务发展。
    /// </summary>
    public static string ENV_PRODUCTION
    {
        get
        {
            
            AndroidJavaClass fmAgentClass = new AndroidJavaClass("cn.tongdun.android.shell.FMAgent");
            return fmAgentClass.GetStatic<string>("ENV_PRODUCTION");
        }
    }

    /// <summary>
    /// 初始化Tongdun.
    /// </summary>
    public static void Init(AndroidJavaObject activity, string env, int s, FMCallback callback)
    {
        Manager.CallStatic("Init", new object[] { activity, env, s, callback });
    }

    /// <summary>
    /// 初始化Tongdun.
    /// </summary>
    public static void Init(AndroidJavaObject activity, string env, FMCallback callback)
    {
        Manager.CallStatic("Init", new object[] { activity, env, callback });
    }

    /// <summary>
    /// 初始化Tongdun.
    /// </summary>
    public static void Init(AndroidJavaObject activity, string env)
    {
        Manager.CallStatic("Init", new object[] { activity, env });
    }

    /// <summary>
    /// 获取Blackbox.
    /// </summary>
    public static string GetBlackbox(AndroidJavaObject activity)
    {
        return Manager.CallStatic<string>("GetBlackbox", new object[] { activity });
    }
}

class BlackBoxCallback : FMCallback
{
    public override void onEvent(string id)
    {
        Debug.Log("tongdunid------" + id);
        TongdunManager.black_box = id;
        
    }
}
