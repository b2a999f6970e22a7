using UnityEngine;

/// <summary>
/// 配置写入地方
/// 
/// 当写入新版本的时候去寻找  IsUPDingAPP 这个方法进行修改
/// </summary>
public static class UnityConfig
{
    public const string TDAAID = "YOUR_TALKINGDATA_APP_ID";// 运营位置自己去后台查看
    public const string channelName = "YYACYTT1"; // 渠道号

    public static string version = Application.version;
    public static string code = "18";
    // 关闭的时候生成叉叉狗
    public static bool closeGameOvePage = false;

    //关闭的时候开放好友挑战界面
    public static bool openHYKS = false;

    static public void IsUPDingAPP(string _version)
    {

        if (string.IsNullOrEmpty( SingletonMonoManager<GameDataManager>.Instance.ConfigData.DownLoadApkUrl)) {
            return;
        }

        Debug.Log("目标版本 :");
        string[] versions = _version.Split('_');
        for (int i = 0; i < versions.Length; i++)
        {
            Debug.Log("目标版本 :" + versions[i] + "当前版本 :" + version);
            if (versions[i] == version)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.VersionUpDating);
                return;
            }
        }
    }
}
