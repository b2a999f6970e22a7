/*
 * Exposes each server endpoint as a ready-made HttpControl with an empty body, which the caller
 * may fill through content before starting SendMsg. Properties build a new request on every read
 * and take the token current at that moment, so a caller must keep one read's result, attach
 * handlers to it and send that same instance. GetTimestamp and WXIcon are fields built once, so
 * every caller shares one instance, its handlers and its completion flag. WXIcon also keeps the
 * icon URL held when the class was first used. Requests given an empty token, such as Register,
 * NewUser and Incview, carry no auth header, and only Recommend passes 0 to select GET.
 */
using UnityEngine;
using LitJson;

//获取存储在本地的数据传入
public class HttpPostListConfig
{
    /// <summary>
    /// 接口通用地址
    /// </summary>
    public const string UrlTop = "https://gameapi.example/";


    /// <summary>
    /// Holds the app id as read when the class is first initialized; a later change to
    /// GameDataManager.WXData does not update it.
    /// </summary>
    private static JsonData getjson = new JsonData
    {
        ["appid"] = GameDataManager.WXData.WXID,
    };

    /// <summary>
    /// 获取服务器时间戳
    /// </summary>
    public static HttpControl GetTimestamp = new HttpControl($"{UrlTop}ts", "", "", 1);


    /// <summary>
    /// 获取微信的头像信息
    /// </summary>
    public static HttpControl WXIcon = new HttpControl(GameDataManager.WXData.WXIconURL);

    /// <summary>
    /// 获取游戏数据信息
    /// </summary>
    ///   {
    //        "nickname":"神奇的海螺",
    //        "avatar":"http://www",
    //        "coorectMax":0,
    //        "singleMax":0,
    //        "clubRank":null,
    //        "spots":0
    //}
    public static HttpControl GetGameData => new HttpControl($"{UrlTop}game/getData", "",GameDataManager.WXData.TOKEN, 1);
    //获取全局配置数据
    public static HttpControl GetConfigData => new HttpControl($"{UrlTop}game/getConf", "",GameDataManager.WXData.TOKEN,1);
    //注册
    public static HttpControl Register => new HttpControl($"{UrlTop}user/register", "", "", 1);


    //上传第一次盈利
    public static HttpControl UpFristEcpm => new HttpControl($"{UrlTop}user/first", "", GameDataManager.WXData.TOKEN, 1);

    //奖励超级红包
    public static HttpControl ARewardSuper => new HttpControl($"{UrlTop}ad/rewardSuper", "", GameDataManager.WXData.TOKEN, 1);

    //微信登录
    public static HttpControl WXLoin => new HttpControl($"{UrlTop}user/login", "", GameDataManager.WXData.TOKEN, 1);
    //签到
    public static HttpControl SigonUser => new HttpControl($"{UrlTop}game/sign", "", GameDataManager.WXData.TOKEN, 1);

    //绑定无效邀请人
    public static HttpControl Wxbind => new HttpControl($"{UrlTop}user/wxbind", "", GameDataManager.WXData.TOKEN, 1);



    //修改游戏金币红包信息的接口
    public static HttpControl WXSetHBMoneyUp => new HttpControl($"{UrlTop}game/patchData", "", GameDataManager.WXData.TOKEN, 1);

    //获取超级红包的接口
    public static HttpControl GetSuperHBData => new HttpControl($"{UrlTop}ad/superPacket", "", GameDataManager.WXData.TOKEN, 1);


    //提交申请接口
    public static HttpControl WXPay => new HttpControl($"{UrlTop}pay/apply", "", GameDataManager.WXData.TOKEN, 1);

    //提交伪申请接口
    public static HttpControl WXFakePay => new HttpControl($"{UrlTop}pay/applyfor", "", GameDataManager.WXData.TOKEN, 1);

    //查询体现记录接口
    public static HttpControl WXquery => new HttpControl($"{UrlTop}pay/history", "", GameDataManager.WXData.TOKEN, 1);


    //测试看广告时间 分
    public static HttpControl AdEvent => new HttpControl($"{UrlTop}ad/adevent", "", GameDataManager.WXData.TOKEN, 1);

    //新看广告时间 分
    public static HttpControl Adreward => new HttpControl($"{UrlTop}ad/reward", "", GameDataManager.WXData.TOKEN, 1);

    //增加包接口
    public static HttpControl AddPacket => new HttpControl($"{UrlTop}ad/packet", "", GameDataManager.WXData.TOKEN, 1);

    //增加伪包接口
    public static HttpControl AddFpacket => new HttpControl($"{UrlTop}ad/fpacket", "", GameDataManager.WXData.TOKEN, 1);


    //奖励类型（type ：0 ： 首次奖励
    public static HttpControl InitAward => new HttpControl($"{UrlTop}user/init", "", GameDataManager.WXData.TOKEN, 1);

    //上报开启
    public static HttpControl OpenApp => new HttpControl($"{UrlTop}user/open", "", GameDataManager.WXData.TOKEN, 1);



    ////POST：上报 认证回调
    public static HttpControl PostUpVerify => new HttpControl($"{UrlTop}passport/verify", "", GameDataManager.WXData.TOKEN, 1);



    //获取平台认证信息接口
    public static HttpControl Passport => new HttpControl($"{UrlTop}passport", "", GameDataManager.WXData.TOKEN, 1);


    //创角
    public static HttpControl NewUser => new HttpControl($"{UrlTop}stat/newuser", "", "", 1);





    //登录
    public static HttpControl Incview => new HttpControl($"{UrlTop}stat/incview", "", "", 1);




    /// <summary>
    /// 大厅接口
    /// </summary>
    public static HttpControl Recommend => new HttpControl("https://gameapi.example/v1/apprecommend", "", "", 0);

    /// <summary>
    /// 抖音激活时间
    /// </summary>
    public static HttpControl sendKeyAction => new HttpControl($"https://oce.example/oceanengine/callback.php", "", "", 1);
    /// <summary>
    /// 抖音注册事件
    /// </summary>
    public static HttpControl sendADTT => new HttpControl($"https://oce.example/oceanengine/count.php", "", "", 1);

}
