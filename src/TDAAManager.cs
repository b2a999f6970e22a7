using LitJson;
using UnityEngine;

/// <summary>
/// TD统计事件上报
/// 
/// 测试环境、生产环境
/// 
/// 透传参数后续添加就可以
/// </summary>
public class TDAAManager
{

    static AndroidJavaClass TDSDK = new AndroidJavaClass("com.TDSDK.TDSDKManager");

    /// <summary>
    /// 初始化Td  渠道号
    /// </summary>
    static public void InitTD(string channelName)
    {
        TDSDK.CallStatic("init", UnityToAndroidTool.GetActivity(), UnityConfig.TDAAID, channelName, "");
    }

    #region 基础事件
    // 全屏广告展示
    static public void Event_FullScene_ShowPost()
    {
    }
    // 全屏广告点击了放弃任务
    static public void Event_FullScene_PlayCompletePost()
    {
    }

    // 全屏广告请求结束
    static public void Event_FullScene_LoadEndPost()
    {
    }


    // 全屏广告请求开始
    static public void Event_FullScene_LoadStartPost()
    {
    }


    // 激励视频请求结束
    static public void Event_Reward_LoadEndPost()
    {
        EventPost(TDEventType.report_rewardad_loaded);
    }

    // 激励视频请求开始
    static public void Event_Reward_LoadStartPost()
    {
        EventPost(TDEventType.report_rewardad_start_request);
    }
    // 激励视频请求到失败
    static public void Event_Reward_LoadErrorPost()
    {
        EventPost(TDEventType.report_rewardad_uncomplete);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {
            EventPost(TDEventType.report_rewardad_uncomplete_old_user);
        }
        else
        {

            EventPost(TDEventType.report_rewardad_uncomplete_new_user);
        }
    }



    // 猎底视频展示
    static public void Event_Reward_ShowPost()
    {
        EventPost(TDEventType.report_rewardad_show);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {
            EventPost(TDEventType.report_rewardad_show_old_user);
        }
        else
        {

            EventPost(TDEventType.report_rewardad_show_new_user);
        }
    }
    // 猎底视频播放完成
    static public void Event_Reward_PlayCompletePost()
    {
        EventPost(TDEventType.report_rewardad_complete);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {

            EventPost(TDEventType.report_rewardad_complete_old_user);
        }
        else
        {

            EventPost(TDEventType.report_rewardad_complete_new_user);
        }
    }
    // 猎底视频点击事件
    static public void Event_Reward_OnCliockPost()
    {

        EventPost(TDEventType.report_rewardad_click);
    }


    // 插屏请求完成
    static public void Event_Interstitial_LoadEndPost()
    {

        EventPost(TDEventType.report_interstitial_loaded);
    }
    // 插屏请求开始
    static public void Event_Interstitial_LoadStartPost()
    {

        EventPost(TDEventType.report_interstitial_request);
    }
    // 插屏播放广告
    static public void Event_Interstitial_ShowPost()
    {
        EventPost(TDEventType.report_interstitial_show);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {

            EventPost(TDEventType.report_interstitial_show_old_user);
        }
        else
        {

            EventPost(TDEventType.report_interstitial_show_new_user);
        }

    }
    // 插屏播放关闭
    static public void Event_Interstitial_ClosePost()
    {
        EventPost(TDEventType.report_interstitial_dismiss);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {

            EventPost(TDEventType.report_interstitial_dismiss_old_user);
        }
        else
        {

            EventPost(TDEventType.report_interstitial_dismiss_new_user);
        }
    }
    // 插屏点击事件
    static public void Event_Interstitial_OnCliockPost()
    {

        EventPost(TDEventType.report_interstitial_click);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {

            EventPost(TDEventType.report_interstitial_click_old_user);
        }
        else
        {


            EventPost(TDEventType.report_interstitial_click_new_user);
        }

    }


    // Banner请求完成
    static public void Event_Bannerad_LoadEndPost()
    {
        EventPost(TDEventType.report_bannerad_load);
    }

    // Banner请求开始
    static public void Event_Bannerad_LoadStartPost()
    {
        EventPost(TDEventType.report_bannerad_request);
    }


    // Banner点击事件
    static public void Event_Bannerad_OnCliock()
    {
        EventPost(TDEventType.report_bannerad_click);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {
            EventPost(TDEventType.report_bannerad_click_old_User);
        }
        else
        {

            EventPost(TDEventType.report_bannerad_click_new_User);
        }
    }
    // 横幅 展示
    static public void Event_Bannerad_ShowPost()
    {
        EventPost(TDEventType.report_bannerad_show);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {
            EventPost(TDEventType.report_bannerad_show_old_User);
        }
        else
        {
            EventPost(TDEventType.report_bannerad_show_new_User);
        }
    }


    // Feed广告请求完成
    static public void Event_Feed_LoadEndPost()
    {
        EventPost(TDEventType.report_flowad_load);

    }
    // Feed广告请求开始
    static public void Event_Feed_LoadStartPost()
    {
        EventPost(TDEventType.report_flowad_request);

    }
    // Feed广告点击事件
    static public void Event_Feed_OnCliock()
    {
        EventPost(TDEventType.report_flowad_click);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {

            EventPost(TDEventType.report_flowad_click_old_User);
        }
        else
        {

            EventPost(TDEventType.report_flowad_click_new_User);
        }
    }
    // Feed展示
    static public void Event_Feed_ShowPost()
    {
        EventPost(TDEventType.report_flowad_show);
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay > 0)
        {

            EventPost(TDEventType.report_flowad_show_old_User);
        }
        else
        {
            EventPost(TDEventType.report_flowad_show_new_User);
        }
    }
    #endregion

    #region 统计事件上报
    // 统计事件上报
    static public void EventPost(TDEventType type)
    {
        var deviceinfo = SingletonMonoManager<HttpTool>.Instance.GetDeviceInfo();
        var picnicData = UnityToAndroidTool.IsUserFengJin();

        string inputJson = JsonMapper.ToJson(new TDData { 
            // 获取当前安装的应用version，对应 <manifest>标签 android:versionName 属性值。
            appver = deviceinfo["appver"].ToString(), 
            // 获取当前设备的IMEI，需要 READ_PHONE_STATE权限。
            imei = deviceinfo["imei"].ToString(),
            /*获取手机第二个卡槽里面的 imei*/
            imei2 = deviceinfo["imei2"].ToString(),
            oaid = deviceinfo["oaid"].ToString(),
            /*设备 IOS Id*/
            idfa = deviceinfo["idfa"].ToString(),
            /*操作系统版本号*/
            os = deviceinfo["os"].ToString(),
            /*操作系统*/
            osv = deviceinfo["osv"].ToString(),
            /*同盾ID*/
            td_device_id = deviceinfo["td_device_id"].ToString(),
            /* 获取设备品牌*/
            brand = deviceinfo["brand"].ToString(),
            /* 是否是越狱系统 */
            is_r = picnicData["is_r"].ToString(),
            /* 是否是开启VP的手机 */
             is_u = picnicData["is_u"].ToString(),
             /* 是否虚拟机 */
             is_s = picnicData["is_s"].ToString()
        });
        TDSDK.CallStatic("onEvent", UnityToAndroidTool.GetActivity(),type.ToString(), 0d,inputJson);
    }
    #endregion

}


public class TDData
{
    /// <summary>
    /// 获取当前安装的应用version，对应 <manifest>标签 android:versionName 属性值。
    /// </summary>
    public string appver;

    /// <summary>
    /// 获取当前设备的IMEI，需要 READ_PHONE_STATE权限。
    /// </summary>
    public string imei;

    /// <summary>
    /// 获取手机第二个卡槽里面的 imei
    /// </summary>
    public string imei2;

    public string oaid;

    /// <summary>
    /// 设备 IOS Id
    /// </summary>
    public string idfa;

    /// <summary>
    /// 操作系统版本号
    /// </summary>
    public string os;

    /// <summary>
    /// 操作系统
    /// </summary>
    public string osv;

    /// <summary>
    /// 同盾ID
    /// </summary>
    public string td_device_id;

    /// <summary>
    /// 获取设备品牌
    /// </summary>
    public string brand;
    /// <summary>
    /// 是否是越狱系统
    /// </summary>
    public string is_r;
    /// <summary>
    /// 是否是开启VP的手机
    /// </summary>
    public string is_u;
    /// <summary>
    /// 是否虚拟机
    /// </summary>
    public string is_s;
}

// TD事件类型
/*
  *
  * 1：report_rewardad_start_request	                            start	veiwer Start request RewardAD		        请求视频广告开始（切）
  * 2：report_rewardad_loaded	                                    complete	view	Reward finished loading ad			请求视频广告请求成功（切）（不用做区分）
  * 3：report_rewardad_show		                                complete	view	Start showing RewardAD			    看视频视频播出（切）								（不用做区分）
  * 4：report_rewardad_complete	                                complete	view	Reward ad play complete				看视频奖励广告播放完成
  * 5：report_rewardad_click		                                complete	view	Reward ad click event				猎底视频点击事件
  * 6：report_rewardad_uncomplete	                                complete	view	Reward ad play incomplete			没有看完奖励广告								（不用做区分）
  * 7：report_rewardad_*_old_user,report_rewardad_*_new_user		老/新用户视频广告指标								（不用做区分）
  * 
  * 1.0a版本：start，complete
  * 2.0a版本新增：
  * 1：Banner打点
  * 2：feed打点
  * 4：插屏打点
  * */

/// <summary>
/// TD事件类型
/// </summary>
public enum TDEventType
{
    // 切换广告
    report_rewardad_start_request, // 请求视频广告开始（切）
    report_rewardad_loaded,    // 请求视频广告请求成功（切）（不用做区分）
    report_rewardad_show,      // 看视频视频播出（切）(不用做区分)                             
    report_rewardad_complete,  // 看视频奖励广告播放完成
    report_rewardad_click,     // 猎底视频点击事件
    report_rewardad_uncomplete, // 没有看完奖励广告（不用做区分）
    report_rewardad_uncomplete_old_user, // 老用户的视频广告指标（不用做区分）
    report_rewardad_uncomplete_new_user, // 新用户视频广告指标（不用做区分）
    report_rewardad_show_new_user,      // 新用户看视频视频播出（切）(不用做区分)                             
    report_rewardad_show_old_user,      // 老用户看视频视频播出（切）(不用做区分)                             
    report_rewardad_complete_new_user,     // 新用户看视频奖励广告播放完成
    report_rewardad_complete_old_user,     // 老用户看视频奖励广告播放完成




    //// Banner广告
    report_bannerad_request, // 请求banner开始
    report_bannerad_load,    // 请求banner请求成功
    report_bannerad_show,      // 看播出（切）(不用做区分)  
    report_bannerad_click,     // 点击banner

    report_bannerad_show_old_User,   // 老用户Banner播放播出（切）(不用做区分)       
    report_bannerad_show_new_User,   // 新用户Banner播放播出（切）(不用做区分)       
    report_bannerad_click_old_User,   // 老用户点击banner
    report_bannerad_click_new_User,   // 新用户点击banner


    //// feed广告
    report_flowad_request, // 请求Feed开始
    report_flowad_load,    // 请求Feed成功
    report_flowad_show,     // 播出（切）(不用做区分)  
    report_flowad_click,     // 点击Feed

    report_flowad_show_new_User,   // 新用户Feed播放播出（切）(不用做区分)       
    report_flowad_show_old_User,   // 老用户Feed播放播出（切）(不用做区分)       
    report_flowad_click_new_User,   // 新用点击Feed
    report_flowad_click_old_User,   // 老用户点击Feed

    //// 插屏广告
    report_interstitial_request, // 请求插屏
    report_interstitial_loaded,    // 请求插屏成功
    report_interstitial_show,      // 插屏播出（切）(不用做区分)  
    report_interstitial_click,     // 点击插屏
    report_interstitial_dismiss,     // 关闭插屏
    report_interstitial_show_old_user, // 老用户的插屏指标（不用做区分）
    report_interstitial_show_new_user, // 新用户插屏指标（不用做区分）
    report_interstitial_click_old_user, // 老用户的插屏指标（不用做区分）
    report_interstitial_click_new_user, // 新用户插屏指标（不用做区分）
    report_interstitial_dismiss_old_user, // 老用户的插屏指标（不用做区分）
    report_interstitial_dismiss_new_user, // 新用户插屏指标（不用做区分）

}
