/*
 * Starts the game on Awake by setting up ads and analytics. It then goes to Login directly, or
 * through Register with Login as its callback when there is no token. Login gives WxSion a
 * callback that requests config, super red packet and game data, and the Navigation page is
 * refreshed once the game data answers.
 */
using UnityEngine;

/// <summary>
/// 游戏启动: 初始化广告和统计, 没有token时先注册, 然后登录并拉取配置、超级红包和游戏数据
/// </summary>
public class GameInit : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoManager<ATSDKManager>.Instance.Init();
        TDAAManager.InitTD(UnityConfig.channelName);

        if (string.IsNullOrEmpty(GameDataManager.WXData.TOKEN))
        {
            SingletonMonoManager<HttpTool>.Instance.Register(Login);
        }
        else
        {
            Login();
        }
    }

    private void Login()
    {
        SingletonMonoManager<HttpTool>.Instance.WxSion(() =>
        {
            SingletonMonoManager<HttpTool>.Instance.GetWebConfigData();
            SingletonMonoManager<HttpTool>.Instance.GetSuperHBData();
            SingletonMonoManager<HttpTool>.Instance.GetWebGameData(() =>
            {
                SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
            });
        });
    }
}
