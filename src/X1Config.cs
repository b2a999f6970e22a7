/*
 * Static ad configuration: app keys, the numeric placement codes passed as the x1ID argument of
 * GetX1Id, and global switches. The const fields are fixed at compile time. The static fields can
 * be changed at runtime and are read on each load.
 */
using UnityEngine;

/// <summary>
/// TopOn广告代码位ID ，非固定值，根据项目需求由TopOn后台随机分配
/// </summary>
///注意：必须确保变量名、代码位与SDK中获取的名字相同！！！(向下兼容)
public class X1Config
{
    //Top ID ，如有变化需由主程修改
    public const string TopOnAppId = "YOUR_TOPON_APP_ID";
    public const string TopOnAppKey = "YOUR_TOPON_APP_KEY";
    public const string UmAppId = "YOUR_UMENG_APP_ID";

    /// <summary>
    /// These codes are passed to the SNADS lookup, not to TopOn directly; TopOn ids come from the
    /// wrapper constructors.
    /// </summary>
    public static int RewardVideoPlacementId = 100117;
    public static int Call_backRewardVideoPlacementId = 100118;
    public static int NativePlacementId = 100115;
    public static int InterstitialPlacementId = 100116;
    public static int FullScreenPlacementId = 100119;
    public static int BannerPlacementId = 100113;

    public static string TDAAID = "YOUR_TALKINGDATA_APP_ID";

    public static string ConfigURLName = "xgsl";


    /// <summary>
    /// 全局开关
    /// </summary>
    public static bool ISX1Banned = false;

    public static bool IsWithdraw = true;
    ///是否开屏广告
    public static bool ISOPENAD = true;

    /// <summary>
    /// 是否开启免广告
    /// </summary>
    public static bool IsExemptAd = false;
}
