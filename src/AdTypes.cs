/// <summary>
/// X1上报的广告类型
/// </summary>
public enum X1AdvertisingType
{
    REWARD_VIDEO,
    INTERSTITIAL
}

/// <summary>
/// 广告平台 (TopOn的network_firm_id)
/// </summary>
public enum placement
{
    Mintegral = 6,
    GDT = 8,
    CSJ = 15,
    Baidu = 22,
    KS = 28,
    Sigmob = 29
}

/// <summary>
/// 上报广告事件的广告类型
/// </summary>
public enum AdSource
{
    INTERSTITIAL = 2,
    BANNER = 3,
    ILIVE = 4
}
