/*
 * Sends the game's HTTP requests to the backend and copies each JSON reply into the shared user,
 * config and WeChat data held by GameDataManager. Every request follows the same order: take an
 * HttpControl from HttpPostListConfig, fill its token or content, attach an OnCompleted handler,
 * then start HttpRank. Handlers parse the reply with LitJson and mostly treat only code "200000"
 * as success. Some replies start further requests: WeChat binding runs login and the avatar
 * download, login reports the app open, and ad rewards refresh the super red-packet data.
 */
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// 网络请求工具类
/// </summary>
public class HttpTool : SingletonMonoManager<HttpTool>, BaseInit
{
    /// <summary>
    /// 曝光点击初始化完成 可以请求数据.
    /// </summary>
    public static bool ISUpWebData = false;

    /// <summary>
    /// init方法仅用于初始化.
    /// </summary>
    public void Init()
    {
        
    }

    /// <summary>
    /// Guard counter for InitAward. The first call raises it from 0 to 1, so every later call in
    /// the same process returns at once.
    /// </summary>
    public static int count;

    /// <summary>
    /// Java device-info object, filled by the first GetDeviceInfo call and reused on every later
    /// call instead of querying again.
    /// </summary>
    public AndroidJavaObject info;

    /// <summary>
    /// 无序队列调用接口.
    /// </summary>
    public IEnumerator HttpRank(Action action = null, params HttpControl[] post)
    {
        // Each control's SendMsg runs as its own coroutine on this MonoBehaviour, so all requests
        // are in flight together and finish in no fixed order.
        for (int i = 0; i < post.Length; i++)
        {
            StartCoroutine(post[i].SendMsg(null));
        }

        // Polls once per frame. The wait ends as soon as any one control has GetIsWancheng set,
        // not when all of them are done.
        while (true)
        {
            foreach (HttpControl http in post)
            {
                if (http.GetIsWancheng)
                {
                    // The optional action runs at most once, after the first control reports done.
                    // Every caller in this class passes null and handles replies in OnCompleted
                    // instead.
                    action?.Invoke();
                    yield break;
                }
            }
            yield return 0;
        }
    }

    /// <summary>
    /// 获取图片专用 无序队列调用.
    /// </summary>
    public IEnumerator HttpTextureRank(Action action = null, params HttpControl[] post)
    {
        // Same wait as HttpRank, but each control runs GetIcon instead of SendMsg, so the requests
        // fetch images rather than post data.
        for (int i = 0; i < post.Length; i++)
        {
            StartCoroutine(post[i].GetIcon(null));
        }

        while (true)
        {
            foreach (HttpControl http in post)
            {
                if (http.GetIsWancheng)
                {
                    action?.Invoke();
                    yield break;
                }
            }
            yield return 0;
        }
    }

    /// <summary>
    /// 返回网络请求状态.
    /// </summary>
    /// <returns> true成功  false 失败.</returns>
    public bool GetWebPostState(string code, string succeed, string lose)
    {
        // Only the exact string "200000" counts as success. Any other code, such as "200007",
        // shows the failure text and returns false.
        if (code == "200000")
        {
            UIManagerFramework.Instance.ShowGlobalMessage(succeed);
            return true;
        }
        else
        {
            UIManagerFramework.Instance.ShowGlobalMessage(lose);
            return false;
        }
    }

    #region 用签到

    /// <summary>
    /// 登陆成功 签到成功.
    /// </summary>
    public void UserSigon(Action action)
    {
        // The reply handler must be assigned before HttpRank starts the request, because the reply
        // invokes whatever OnCompleted holds at that moment.
        HttpControl Sigon = HttpPostListConfig.SigonUser;
        Sigon.incident.OnCompleted = (string data) =>
        {
            JsonData sigondata = JsonMapper.ToObject(data);
            Debug.Log("WEB_HTTP_登陆成功 用户数据 :" + sigondata.ToJson());

            // On failure the handler returns before touching user data, so the caller's action is
            // not invoked.
            if (GetWebPostState(sigondata["code"].ToString(), "恭喜签到成功!", "签到失败请重新签到!") == false)
            {
                return;
            }

            // Each field copy is passed to SetHttpDataToUnity as a separate action. Here they
            // store the last sign time as a string and the signed count parsed as an int.
            MyTool.SetHttpDataToUnity(new Action[]
            {
                () =>
                {
                    _USERData.LateSignTimeLong = sigondata["data"]["last_signed_time"].ToString();
                    Debug.Log("WEB_HTTP_ 同步上次签到的时间 :" + _USERData.LateSignTimeLong);
                },
                () =>
                {
                    _USERData.SignDay = int.Parse(sigondata["data"]["signed_count"].ToString());
                    Debug.Log("WEB_HTTP_ 同步已经签到的次数 :" + _USERData.SignDay.ToString());
                },
            });

            action?.Invoke();
        };

        StartCoroutine(HttpRank(null, Sigon));
    }
    #endregion

    #region 绑定wx.
    /// <summary>
    /// 绑定wx.
    /// </summary>
    public void Wxbind(string code, Action action = null)
    {
        HttpControl http = HttpPostListConfig.Wxbind;
        // Sends the token currently held in WXData. The reply below replaces it with the token the
        // server issues for the bound account.
        http.token = GameDataManager.WXData.TOKEN;
        http.content = new JsonData()
        {
            ["code"] = code,
        }.ToJson();

        // This handler does not check the reply code. It reads data.nickname, data.avatar and
        // data.token straight away.
        http.incident.OnCompleted = (string returndata) =>
        {
            JsonData data = JsonMapper.ToObject(returndata);
            GameDataManager.WXData.WXName = data["data"]["nickname"].ToString();
            GameDataManager.WXData.WXIconURL = data["data"]["avatar"].ToString();
            GameDataManager.WXData.TOKEN = data["data"]["token"].ToString();
            // Login starts with the new token already stored, because the three assignments above
            // run first.
            WxSion(action);

            //微信登录获取到图片和名称后.
            WXGetIcon(GameDataManager.WXData.WXIconURL, (t) =>
            {
                GameDataManager.WXData.WXIcon = t;

                refreshWxData?.Invoke(GameDataManager.WXData.WXName, GameDataManager.WXData.WXIcon);
            });

            Debug.Log("WEB_HTTP_绑定成功 TOKEN :" + GameDataManager.WXData.TOKEN);
        };
        StartCoroutine(HttpRank(null, http));
    }
    #endregion

    #region 注册最新版本.
    /// <summary>
    /// 注册最新版本.
    /// </summary>
    public void Register(Action action = null)
    {
        HttpControl up = HttpPostListConfig.Register;

        // The registration body is the whole device-info object from GetDeviceInfo, serialized as
        // JSON.
        up.content = GetDeviceInfo().ToJson();
        Debug.Log("WEB_HTTP_设备信息 :" + up.content);

        up.incident.OnCompleted = (string returnData) =>
        {
            JsonData jsonData = JsonMapper.ToObject(returnData);

            Debug.Log("WEB_HTTP_注册返回信息 :" + returnData);
            // On any code other than "200000" the token is left unchanged and the action is
            // skipped.
            if (jsonData["code"].ToString() != "200000")
            {
                return;
            }

            GameDataManager.WXData.TOKEN = jsonData["data"]["token"].ToString();
            Debug.Log("WEB_HTTP_注册成功 TOKEN :" + GameDataManager.WXData.TOKEN);
            action?.Invoke();
        };

        StartCoroutine(HttpRank(null, up));
    }

    #endregion

    #region 微信登录

    /// <summary>
    /// Reads GameDataManager's UserData on every access, so assignments through it go straight to
    /// the shared instance.
    /// </summary>
    private USERData _USERData { get { return SingletonMonoManager<GameDataManager>.Instance.UserData; } }

    /// <summary>
    /// 微信登录.
    /// </summary>
    public void WxSion(Action action = null)
    {
        HttpControl http = HttpPostListConfig.WXLoin;

        // Builds the login body from the device info plus the is_r, is_u and is_s values copied
        // from UnityToAndroidTool.IsUserFengJin.
        JsonData jsData = GetDeviceInfo();
        JsonData userState = UnityToAndroidTool.IsUserFengJin();
        jsData["is_r"] = userState["is_r"];
        jsData["is_u"] = userState["is_u"];
        jsData["is_s"] = userState["is_s"];

        Debug.Log("json 数据 分大幅度 :" + jsData.ToJson());
        http.content = jsData.ToJson();
        http.incident.OnCompleted = (string data) =>
        {
            JsonData wxdata = JsonMapper.ToObject(data);
            // The return value is not used. It only chooses which message is shown, and the
            // parsing below runs for either code.
            GetWebPostState(wxdata["code"].ToString(), "微信登录成功!", "微信登录!");

            // Sign-in state comes nested under data.game_common.sign, separate from the flat
            // account fields under data.
            JsonData gameData = wxdata["data"]["game_data"];
            JsonData sigonData = wxdata["data"]["game_common"]["sign"];

            Debug.Log("WEB_HTTP_登陆成功 用户数据 :" + wxdata.ToJson());

            MyTool.SetHttpDataToUnity(new Action[]
            {
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.AID = wxdata["data"]["aid"].ToString();
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.GROUP = wxdata["data"]["group"].ToString();
                },
                () =>
                {
                    // bool.Parse accepts only "True" or "False" in any letter case, so the
                    // promotion value must serialize to one of those.
                    SingletonMonoManager<GameDataManager>.Instance.UserData.ISPromotion = bool.Parse(wxdata["data"]["promotion"].ToString());
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.WechatBinded = bool.Parse(wxdata["data"]["wechat_binded"].ToString());
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm = int.Parse(wxdata["data"]["first_ecpm"].ToString());
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredTimeLong = wxdata["data"]["create_time"].ToString();
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.RegisteredDay = int.Parse(wxdata["data"]["create_days"].ToString());
                }, 
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTotalCount = int.Parse(wxdata["data"]["reward_total_count"].ToString());
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount = int.Parse(wxdata["data"]["reward_today_count"].ToString());
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney = int.Parse(wxdata["data"]["remain_packet"].ToString());
                },
                () =>
                {
                    SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney = int.Parse(wxdata["data"]["remain_fake_packet"].ToString());
                },
                () =>
                {
                    _USERData.LateSignTimeLong = sigonData["last_signed_time"].ToString();
                },
                () =>
                {
                    _USERData.SignDay = int.Parse(sigonData["signed_count"].ToString());
                },
            });

            // Saves user data once all copies above have run, then reports the app open, and only
            // then invokes the caller's action.
            SingletonMonoManager<GameDataManager>.Instance.USERData_Save();

            SingletonMonoManager<HttpTool>.Instance.OpenApp();
            action?.Invoke();
        };

        StartCoroutine(HttpRank(null, http));
    }
    #endregion

    #region 上传游戏数据.

    /// <summary>
    /// 上传游戏数据.
    /// </summary>
    public void UpGameData(string name, string data)
    {
        // Uploading needs a token. With an empty or null token the value is only logged and
        // dropped.
        if (string.IsNullOrEmpty(GameDataManager.WXData.TOKEN))
        {
            Debug.Log("WEB_HTTP:上传数据错误: 当前token是NULL");
            return;
        }

        // Wraps one key and value, for example name "level" and data "3", into {"level":"3"}.
        // UploadingGameData then nests it as {"set":{"level":"3"}}.
        JsonData js = new JsonData()
        {
            [name] = data,
        };
        // Marks the wrapper as a JSON object before it is nested under "set".
        js.SetJsonType(JsonType.Object);
        UploadingGameData(js);
    }

    /// <summary>
    /// Sends any prepared JsonData under a "set" key. Unlike UpGameData, it has no token check and
    /// attaches no reply handler.
    /// </summary>
    public void UploadingGameData(JsonData data)
    {
        HttpControl set = HttpPostListConfig.WXSetHBMoneyUp;
        set.content = new JsonData()
        {
            ["set"] = data,
        }.ToJson();
        Debug.Log("WEB_HTTP_开始上传数据:" + set.content);
        StartCoroutine(HttpRank(null, set));
    }

    #endregion

    #region 获取游戏数据.

    /// <summary>
    /// 判断是否在新的一天，如果不是新的一天将从网络中获取数据刷新.
    /// </summary>
    public void GetWebGameData(Action callBack)
    {
        // Without a token no request is made, so ISUpWebData stays false and callBack is not
        // invoked.
        if (string.IsNullOrEmpty(GameDataManager.WXData.TOKEN))
        {
            Debug.Log("Token为空不能获取游戏数据");
            return;
        }
        HttpControl http = HttpPostListConfig.GetGameData;

        http.content = new JsonData()
        {
            ["loadall"] = true,
        }.ToJson();

        http.incident.OnCompleted = (string data) =>
        {
            JsonData GAMEData = JsonMapper.ToObject(data);

            if (GAMEData["code"].ToString() == "200000")
            {
                // From here GAMEData holds the data object, not the whole reply.
                GAMEData = GAMEData["data"];
                Debug.Log("服務器同步到的游戏数据是 :" + GAMEData.Keys.Contains("GAMEData_JsonData").ToString());
                // Game data is applied only when the reply carries GAMEData_JsonData.
                // GAMEData_Init runs first, then RefreshDataTheNextDay runs on the data it loaded.
                if (GAMEData.Keys.Contains("GAMEData_JsonData"))
                {
                    Debug.Log("可以刷新数据");
                    GameDataManager.Instance.GAMEData_Init(GAMEData);
                    GameDataManager.Instance.RefreshDataTheNextDay();
                }

                // callBack runs after any success reply, even when no game data was applied.
                callBack?.Invoke();
            }

            // Set after every reply, success or not, so ISUpWebData only shows that a game-data
            // reply has come back.
            ISUpWebData = true;
        };
        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 获取配置数据.
    /// <summary>
    /// Reads GameDataManager's ConfigData on every access, so the assignments below write into the
    /// shared config.
    /// </summary>
    public CONFIGData _ConfigData { get { return SingletonMonoManager<GameDataManager>.Instance.ConfigData; } }

    /// <summary>
    /// 获取配置数据.
    /// </summary>
    public void GetWebConfigData()
    {
        // Without a token the stored config is left as it is and nothing is saved.
        if (string.IsNullOrEmpty(GameDataManager.WXData.TOKEN))
        {
            Debug.Log("Token为空不能获取配置数据");
            return;
        }
        HttpControl http = HttpPostListConfig.GetConfigData;
        http.content = new JsonData()
        {
            ["loadall"] = true,
        }.ToJson();

        http.incident.OnCompleted = (string data) =>
        {
            JsonData json = JsonMapper.ToObject(data);
            if (json["code"].ToString() == "200000")
            {
                Debug.Log("WEB_HTTP_ConfigData :" + json["data"].ToJson());

                // Each config value is copied by its own action. Numbers go through int.Parse, so
                // a value of "5" for Vit_MaxNum becomes 5, and a non-numeric value makes int.Parse
                // throw.
                MyTool.SetHttpDataToUnity(new Action[]
                {
                    () =>
                    {
                        _ConfigData.Vit_MaxNum = int.Parse(json["data"]["Vit_MaxNum"].ToString());
                        Debug.Log("WEB_HTTP_ 同步拥有体力最大上限 :" + _ConfigData.Vit_MaxNum.ToString());
                    },
                    () =>
                    {
                        _ConfigData.Vit_AddTimeLong = int.Parse(json["data"]["Vit_AddTimeLong"].ToString());
                        Debug.Log("WEB_HTTP_ 同步设置增加一点体力的时间 单位秒 :" + _ConfigData.Vit_AddTimeLong.ToString());
                    },
                    () =>
                    {
                        _ConfigData.Vit_LookVideoAddNum = int.Parse(json["data"]["Vit_LookVideoAddNum"].ToString());
                        Debug.Log("WEB_HTTP_ 同步设置看一次激励视频奖励多少体力 :" + _ConfigData.Vit_LookVideoAddNum.ToString());
                    },
                    () =>
                    {
                        _ConfigData.OnLineButton_MaxCount = int.Parse(json["data"]["OnLineButton_MaxCount"].ToString());
                        Debug.Log("WEB_HTTP_ 同步设置在线奖励按钮每日领取的最大次数 :" + _ConfigData.OnLineButton_MaxCount.ToString());
                    },
                    () =>
                    {
                        _ConfigData.OnLineButton_MaxTimeCD = int.Parse(json["data"]["OnLineButton_MaxTimeCD"].ToString());
                        Debug.Log("WEB_HTTP_ 同步设置在线奖励每次领取的间隔CD  单位秒 :" + _ConfigData.OnLineButton_MaxTimeCD.ToString());
                    },
                    () =>
                    {
                        _ConfigData.BubbleHBButton_MaxCount = int.Parse(json["data"]["BubbleHBButton_MaxCount"].ToString());
                        Debug.Log("WEB_HTTP_ 同步气泡红包每日最大领取次数 :" + _ConfigData.BubbleHBButton_MaxCount.ToString());
                    },
                    () =>
                    {
                        _ConfigData.Lucky_TodayMaxCounter = int.Parse(json["data"]["Lucky_TodayMaxCounter"].ToString());
                        Debug.Log("WEB_HTTP_ 同步大转盘每日最大领取次数 :" + _ConfigData.Lucky_TodayMaxCounter.ToString());
                    },
                    () =>
                    {
                        _ConfigData.BubbleHBButton_CreatTime = json["data"]["BubbleHBButton_CreatTime"].ToString();
                        // The matching GameDataManager init runs straight after its string is
                        // stored, so it works from the new value. The same store-then-init order
                        // holds for the money, lucky-wheel and feed entries below.
                        SingletonMonoManager<GameDataManager>.Instance.BubbleButton_Init();
                        Debug.Log("WEB_HTTP_ 同步每次创建气泡红包需要的时间 :" + _ConfigData.BubbleHBButton_CreatTime);
                    },
                    () =>
                    {
                        _ConfigData.GetMoney_HBOrLevelData = json["data"]["GetMoney_HBOrLevelData"].ToString();
                        SingletonMonoManager<GameDataManager>.Instance.GetMoneyOrLevel_Init();
                        Debug.Log("WEB_HTTP_ HB提现档位与关卡配置 :" + _ConfigData.GetMoney_HBOrLevelData);
                    },
                    () =>
                    {
                        _ConfigData.GetMoney_InfiniteArrData = json["data"]["GetMoney_InfiniteArrData"].ToString();
                        SingletonMonoManager<GameDataManager>.Instance.InfiniteGetMoney_Init();
                        Debug.Log("WEB_HTTP_ 无限提现档位配置 :" + _ConfigData.GetMoney_InfiniteArrData);
                    },
                    () =>
                    {
                        _ConfigData.Lucky_showAwardToLuck = json["data"]["Lucky_showAwardToLuck"].ToString();
                        SingletonMonoManager<GameDataManager>.Instance.LuckyData_Init();
                        Debug.Log("WEB_HTTP_ 奖励数量对应的转盘显示的内容 :" + _ConfigData.Lucky_showAwardToLuck);
                    },
                    () =>
                    {
                        _ConfigData.Task_CommontoReceive = json["data"]["Task_CommontoReceive"].ToString();
                        Debug.Log("WEB_HTTP_ 任务普通领取奖励的区间:" + _ConfigData.Task_CommontoReceive);
                    },
                    () =>
                    {
                        _ConfigData.ContinuousClickHB_IsOpen = int.Parse(json["data"]["ContinuousClickHB_IsOpen"].ToString());
                        Debug.Log("WEB_HTTP_ 右下角连点红包按钮是否开启:" + _ConfigData.ContinuousClickHB_IsOpen.ToString());
                    },
                    () =>
                    {
                        _ConfigData.ContinuousClickHB_MaxCount = int.Parse(json["data"]["ContinuousClickHB_MaxCount"].ToString());
                        Debug.Log("WEB_HTTP_ 右下角连点红包每日可领取奖励的最大次数:" + _ConfigData.ContinuousClickHB_MaxCount.ToString());
                    },
                    () =>
                    {
                        _ConfigData.Level_currentIsOver = int.Parse(json["data"]["Level_currentIsOver"].ToString());
                        Debug.Log("WEB_HTTP_ 每次通关奖励的红包币数量:" + _ConfigData.Level_currentIsOver.ToString());
                    },
                    () =>
                    {
                        _ConfigData.DownLoadApkUrl = json["data"]["DownLoadApkUrl"].ToString();
                        Debug.Log("WEB_HTTP_ 强制更新地址:" + _ConfigData.DownLoadApkUrl);
                    },
                    () =>
                    {
                        _ConfigData.FeedUpData = json["data"]["FeedUpData"].ToString();
                        SingletonMonoManager<GameDataManager>.Instance.Feed_InitUp();
                        Debug.Log("WEB_HTTP_信息流提拉数据:" + _ConfigData.FeedUpData);
                    },
                });
                //保存.
                GameDataManager.Instance.CONFIGData_Save();
            }
        };
        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 请求广告奖励ding

    /// <summary>
    /// 请求广告奖励ding
    /// </summary>
    /// <param name="award"></param>
    /// <param name="callBack">回调</param>
    /// <param name="postType"></param>
    public void AdReward(RewardAward award, Action<int, int> callBack, string postType = "")
    {
        // A non-empty postType overwrites pos_type on the award object passed in, so the caller's
        // object is changed as well.
        if (postType != "")
        {
            award.pos_type = postType;
        }

        HttpControl http = HttpPostListConfig.Adreward;
        http.content = new JsonData()
        {
            ["trace_id"] = award.trace_id,
            ["platform"] = award.platform,
            ["pos_type"] = award.pos_type,
            ["ecpm"] = award.ecpm,
            ["slotid"] = award.slotid
        }.ToJson();
        Debug.Log("奖励" + http.content);

        http.incident.OnCompleted = (string s) =>
        {
            Debug.Log("奖励返回" + s);
            JsonData data = JsonMapper.ToObject(s);
            if (data["code"].ToString() != "200000")
            {
                Debug.LogError("获取视频奖励错误");
                // "200007" gets special handling: IsLoadReward is cleared if it was set and the
                // daily-limit message is shown. Other failure codes only log an error. Either way
                // callBack is not invoked.
                if (data["code"].ToString() == "200007")
                {
                    if (SingletonMonoManager<GameDataManager>.Instance.GameData.IsLoadReward)
                    {
                        SingletonMonoManager<GameDataManager>.Instance.GameData.IsLoadReward = false;
                    }
                    UIManagerFramework.Instance.ShowGlobalMessage("激励视频已经达到每日观看上限!");
                }
                return;
            }

            // The reward amounts for this view are read from data.reward and data.fake_packet. The
            // stored balances are overwritten below with the remain_* totals from the server.
            int ingotMoney = int.Parse(data["data"]["reward"].ToString());
            int hbMoney = int.Parse(data["data"]["fake_packet"].ToString());
            SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount = int.Parse(data["data"]["reward_today_count"].ToString());


            Debug.Log("本次看激励视频返回的奖励是 : HB:" + hbMoney.ToString() + "   YB: " + ingotMoney.ToString());

            SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney = int.Parse(data["data"]["remain_fake_packet"].ToString());
            SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney = int.Parse(data["data"]["remain_packet"].ToString());
            // Refreshes the super red-packet state after every successful reward, before the
            // caller gets the amounts.
            SingletonMonoManager<HttpTool>.Instance.GetSuperHBData();
            // Arguments are passed as (red-packet amount, ingot amount), which is the reverse of
            // the order they were read in.
            callBack?.Invoke(hbMoney, ingotMoney);
        };
        StartCoroutine(HttpRank(null, http));
    }

    /// <summary>
    /// 新─請求廣告奖励ding
    /// </summary>
    /// <param name="award"></param>
    /// <param name="callBack">回调</param>
    /// <param name="postType"></param>
    public void ARewardSuper(int count, RewardAward award, Action<int, int> callBack, string postType = "")
    {
        // Same flow as AdReward, with an extra count field in the body. postType likewise
        // overwrites pos_type on the caller's award object.
        if (postType != "")
        {
            award.pos_type = postType;
        }

        HttpControl http = HttpPostListConfig.ARewardSuper;
        http.content = new JsonData()
        {
            ["trace_id"] = award.trace_id,
            ["platform"] = award.platform,
            ["pos_type"] = award.pos_type,
            ["ecpm"] = award.ecpm,
            ["slotid"] = award.slotid,
            ["count"] = count
        }.ToJson();

        Debug.Log("奖励" + http.content);

        http.incident.OnCompleted = (string s) =>
        {
            Debug.Log("奖励返回" + s);
            JsonData data = JsonMapper.ToObject(s);
            if (data["code"].ToString() != "200000")
            {
                Debug.LogError("获取视频奖励错误");
                if (data["code"].ToString() == "200007")
                {
                    if (SingletonMonoManager<GameDataManager>.Instance.GameData.IsLoadReward)
                    {
                        SingletonMonoManager<GameDataManager>.Instance.GameData.IsLoadReward = false;
                    }
                    UIManagerFramework.Instance.ShowGlobalMessage("激励视频已经达到每日观看上限!");
                }
                return;
            }
            // Starts the super award query before this reply is parsed, so that request is in
            // flight while the balances below are stored.
            SingletonMonoManager<HttpTool>.Instance.GetSuperAward();
            int ingotMoney = int.Parse(data["data"]["reward"].ToString());
            int hbMoney = int.Parse(data["data"]["fake_packet"].ToString());

            Debug.Log("本次看激励视频返回的奖励是 : HB:" + hbMoney.ToString() + "   YB: " + ingotMoney.ToString());
            SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount = int.Parse(data["data"]["reward_today_count"].ToString());
            SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney = int.Parse(data["data"]["remain_fake_packet"].ToString());
            SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney = int.Parse(data["data"]["remain_packet"].ToString());
            SingletonMonoManager<HttpTool>.Instance.GetSuperHBData();

            // Unlike AdReward, this refreshes the Navigation UI before invoking callBack.
            SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);

            callBack?.Invoke(hbMoney, ingotMoney);
        };
        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 添加红包币.
    /// <summary>
    /// 添加红包币, 游戏内的红包币只需添加不需要获取最新红包币.
    /// </summary>
    public void AddRedhb(int hbnum)
    {
        // Sends only the amount to add. The reply carries both remaining balances, and both are
        // stored.
        HttpControl http = HttpPostListConfig.AddFpacket;
        http.content = new JsonData()
        {
            ["packet"] = hbnum,
        }.ToJson();

        http.incident.OnCompleted = (string returndata) =>
        {
            JsonData add = JsonMapper.ToObject(returndata);
            if (add["code"].ToString() != "200000")
            {
                Debug.LogError("添加红包币错误--" + add["msg"]?.ToString());
                return;
            }

            // Both balances are replaced with the server's totals, not increased locally, so local
            // values always follow the server after a success.
            SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney = int.Parse(add["data"]["remain_packet"].ToString());
            SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney = int.Parse(add["data"]["remain_fake_packet"].ToString());
        };

        StartCoroutine(HttpRank(null, http));
    }
    #endregion

    #region 添加元宝
    /// <summary>
    /// 添加元宝.
    /// </summary>
    public void AddIngot(int Ingonum)
    {
        HttpControl http = HttpPostListConfig.AddPacket;
        // Same endpoint pattern as AddRedhb, with a fixed type of 0 added to the body.
        http.content = new JsonData()
        {
            ["packet"] = Ingonum,
            ["type"] = 0,
        }.ToJson();

        http.incident.OnCompleted = (string returndata) =>
        {
            JsonData add = JsonMapper.ToObject(returndata);
            if (add["code"].ToString() != "200000")
            {
                Debug.LogError("添加元宝错误--" + add["msg"]?.ToString());
                return;
            }

            SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney = int.Parse(add["data"]["remain_packet"].ToString());
            SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney = int.Parse(add["data"]["remain_fake_packet"].ToString());
        };

        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 初始化新手奖励

    public void InitAward(double ecpm, Action<int, int> grantAction)
    {
        // Only the first call in a process gets past this check. The counter is raised before the
        // request, so a failed reply does not allow a retry.
        if (count != 0)
        {
            return;
        }
        count++;

        HttpControl http = HttpPostListConfig.InitAward;
        http.content = new JsonData()
        {
            ["ecpm"] = (int)ecpm,
        }.ToJson();

        Debug.Log("初始化新手奖励" + http.content);

        http.incident.OnCompleted = (string returndata) =>
        {
            JsonData data = JsonMapper.ToObject(returndata);
            if (data["code"].ToString() != "200000")
            {
                Debug.LogError("初始化新手奖励错误--" + data["msg"]?.ToString());
                // On failure grantAction still runs, with (0, 0), so the caller always gets a
                // reply.
                grantAction?.Invoke(0, 0);
                return;
            }
            data = data["data"];
            int ingonum = int.Parse(data["remain_packet"].ToString());
            int hbnum = int.Parse(data["remain_fake_packet"].ToString());
            // On success the caller gets (remaining ingots, remaining red packets), taken from the
            // server totals.
            grantAction?.Invoke(ingonum, hbnum);
        };

        StartCoroutine(HttpRank(null, http));
    }
    #endregion

    #region 广告事件记录.

    /// <summary>
    /// 广告事件记录.
    /// </summary>
    /// <param name="trace_id"></param>
    /// <param name="evt_type"></param>
    /// <param name="ad_type"></param>
    /// <param name="platform"></param>
    /// <param name="slotid"></param>
    /// <param name="ecpm"></param>
    public void AdEvent(string trace_id, string evt_type, int ad_type, string platform, string slotid, int ecpm)
    {
        // Reports one ad event. The handler only logs the server's msg and changes no local state.
        HttpControl http = HttpPostListConfig.AdEvent;
        http.content = new JsonData()
        {
            ["trace_id"] = trace_id,
            ["evt_type"] = evt_type,
            ["ad_type"] = ad_type,
            ["platform"] = platform,
            ["slotid"] = slotid,
            ["ecpm"] = ecpm,
        }.ToJson();

        Debug.Log("广告事件接口:" + http.content);

        http.incident.OnCompleted = (string s) =>
        {
            JsonData data = JsonMapper.ToObject(s);

            Debug.Log("广告事件接口:" + data["msg"]?.ToString());
        };

        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 获取设备信息.
    public JsonData GetDeviceInfo()
    {
        JsonData js = new JsonData();
        // The first call loads the device-info object through a static Java
        // getInstance().getDeviceInfo() chain and keeps it in info. Later calls reuse it, so those
        // values are read only once.
        if (info == null)
        {
            info = new AndroidJavaClass("com.teldalin.game.DeviceCore").CallStatic<AndroidJavaObject>("getInstance").Call<AndroidJavaObject>("getDeviceInfo");
        }

        js["appcode"] = GameDataManager.WXData.WXID;
        js["appver"] = UnityConfig.version;
        // A null or empty imei is sent as "" rather than left out.
        js["imei"] = string.IsNullOrEmpty(info.Get<string>("imei")) ? "" : info.Get<string>("imei");
        js["imei2"] = string.IsNullOrEmpty(info.Get<string>("imei")) ? "" : info.Get<string>("imei");
        js["oaid"] = info.Get<string>("oaid");
        // idfa is always empty and os is always 1. The remaining fields come from the Java object
        // or UnityToAndroidTool.
        js["idfa"] = "";
        js["os"] = 1;
        js["osv"] = info.Get<string>("osVersion");
        js["td_device_id"] = info.Get<string>("androidId");
        js["brand"] = info.Get<string>("brand");
        js["ua"] = UnityToAndroidTool.GetUA();
        js["model"] = UnityToAndroidTool.GetModel();

        Debug.Log("WEB_HTTP_设备信息" + js.ToJson());
        return js;
    }

    #endregion

    #region 上报app打开.

    /// <summary>
    /// 上报app打开.
    /// </summary>
    public void OpenApp()
    {
        HttpControl http = HttpPostListConfig.OpenApp;
        // The body is an empty JSON object. Only the token set on the control identifies the
        // caller.
        http.content = new JsonData().ToJson();

        http.incident.OnCompleted = (string returndata) =>
        {
            JsonData data = JsonMapper.ToObject(returndata);
            if (data["code"].ToString() != "200000")
            {
                Debug.LogError("初始化新手奖励错误--" + data["msg"]?.ToString());
                return;
            }
            Debug.Log("WEB_HTTP_上报app打开 成功!");
        };

        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 提现接口.

    /// <summary>
    /// 微信提现
    /// </summary>
    public void WXPay(int id, HttpControl payControl, Action callBack = null)
    {
        HttpControl http = payControl;
        // An id of -1 sends an empty body. Any other id is sent as item_id.
        if (id != -1)
        {
            http.content = new JsonData()
            {
                ["item_id"] = id,
            }.ToJson();
        }
        else
        {
            http.content = new JsonData().ToJson();
        }

        http.incident.OnCompleted = (string s) =>
        {
            JsonData data = JsonMapper.ToObject(s);
            string code = string.Empty;

            // If reading the code throws, the reply is logged as malformed and dropped, with no UI
            // shown.
            try
            {
                code = data["code"].ToString();
            }
            catch (Exception e)
            {
                Debug.LogError("提现返回数据解析错误--" + e);
                return;
            }

            if (code == "200000")
            {
                // A parse error while applying the success reply is logged and then rethrown, so
                // callBack does not run.
                try
                {
                    JsonData dataJson = data["data"];
                    SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney = int.Parse(dataJson["remain_packet"].ToString());
                    SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney = int.Parse(dataJson["remain_fake_packet"].ToString());
                    SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
                    callBack?.Invoke();
                }
                catch
                {
                    Debug.Log("WEB_HTTP_提现成功异常!");
                    throw;
                }
            }
            else
            {
                // The failure code and message are stored in static fields on GetMoneyMessageBG
                // before ShowUI opens that panel.
                GetMoneyMessageBG.code = code;
                GetMoneyMessageBG.message = data["msg"].ToString();
                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.GetMoneyMessageBG);
            }
        };


        StartCoroutine(HttpRank(null, http));
    }

    /// <summary>
    /// 微信提现记录查询.
    /// </summary>
    public void WXQuery(Action<List<WithdrawRecordData>> action = null)
    {
        List<WithdrawRecordData> queries;

        HttpControl http = HttpPostListConfig.WXquery;
        // Always asks for page 1 with size 10, so at most the first ten records the server returns
        // are requested.
        http.content = new JsonData()
        {
            ["page"] = 1,
            ["size"] = 10,
        }.ToJson();

        http.incident.OnCompleted = (string s) =>
        {
            JsonData data = JsonMapper.ToObject(s);
            // On a failure code the action is not invoked at all. Only a success reply with null
            // data passes null to it.
            if (data["code"].ToString() != "200000")
            {
                return;
            }

            if (data["data"] == null)
            {
                action?.Invoke(null);
                return;
            }
            queries = null;
            // The data array is mapped straight onto a list of WithdrawRecordData by LitJson,
            // matching JSON keys to member names.
            queries = JsonMapper.ToObject<List<WithdrawRecordData>>(data["data"].ToJson());
            action?.Invoke(queries);

        };
        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 设置首次ECPM.

    /// <summary>
    /// 设置首次ECPM
    /// </summary>
    public void UpFristEcpm(int ecpmValue, Action action = null)
    {
        HttpControl http = HttpPostListConfig.UpFristEcpm;
        http.content = new JsonData()
        {
           ["ecpm"] = ecpmValue,
        }.ToJson();
        Debug.Log("WEB_HTTP_设备信息 :" + http.content);

        http.incident.OnCompleted = (string returnData) =>
        {
            JsonData jsonData = JsonMapper.ToObject(returnData);

            // On any code other than "200000" the reply is only logged and the action is skipped.
            Debug.Log("WEB_HTTP_設置首次empm :" + returnData);
            if (jsonData["code"].ToString() != "200000")
            {
                return;
            }

            Debug.Log("WEB_HTTP_設置首次empm 成功 ");
            action?.Invoke();
        };

        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region  获取超级红包数据.
    /// <summary>
    /// 获取超级红包数据.
    /// </summary>
    public void GetSuperHBData()
    {
        // No content is set before sending. A null data field in a success reply means the super
        // red packet is finished for today.
        HttpControl http = HttpPostListConfig.GetSuperHBData;
        http.incident.OnCompleted = (string data) =>
        {
            JsonData superHBData = JsonMapper.ToObject(data);

            if (superHBData["code"].ToString() == "200000")
            {
                Debug.Log("超级红包是 null的 :" + superHBData["data"]?.ToString());
                if (superHBData["data"] == null)
                {
                    // TodayIsGetSuperHB is set to 1 and the Navigation UI is refreshed. Otherwise
                    // the required video count from data.count is stored in
                    // SuperHBMaxLookVideoNumber.
                    SingletonMonoManager<GameDataManager>.Instance.GameData.TodayIsGetSuperHB = 1;
                    Debug.Log("是否全部完成 超级红包 :" + SingletonMonoManager<GameDataManager>.Instance.GameData.TodayIsGetSuperHB.ToString());
                    UIManagerFramework.Instance.Refresh(UIName.Navigation);
                    return;
                }

                int superHBLookVideoMaxNone = int.Parse(superHBData["data"]["count"].ToString());
                Debug.Log("超级红包需要的视频次数 :" + superHBLookVideoMaxNone.ToString());
                SingletonMonoManager<GameDataManager>.Instance.ConfigData.SuperHBMaxLookVideoNumber = superHBLookVideoMaxNone;

                UIManagerFramework.Instance.Refresh(UIName.Navigation);
            }
        };

        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region  获取超级红包奖励数据.
    /// <summary>
    /// 获取超级红包奖励数据.
    /// </summary>
    public void GetSuperAward()
    {
        // Uses the same control as GetSuperHBData, but this handler refreshes no UI.
        HttpControl http = HttpPostListConfig.GetSuperHBData;
        http.incident.OnCompleted = (string data) =>
        {
            JsonData superHBData = JsonMapper.ToObject(data);

            if (superHBData["code"].ToString() == "200000")
            {
                // Null data, or data whose text is empty, is treated as finished for today.
                // Otherwise the video count is stored just as in GetSuperHBData.
                if (string.IsNullOrEmpty(superHBData["data"]?.ToString()))
                {
                    SingletonMonoManager<GameDataManager>.Instance.GameData.TodayIsGetSuperHB = 1;
                    return;
                }

                SingletonMonoManager<GameDataManager>.Instance.ConfigData.SuperHBMaxLookVideoNumber = int.Parse(superHBData["data"]["count"].ToString());
            }
        };

        StartCoroutine(HttpRank(null, http));
    }

    #endregion

    #region 获取微信头像 和昵称.

    /// <summary>
    /// 获取微信头像 和昵称.
    /// </summary>
    public void WXGetIcon(string url, Action<Texture> action = null)
    {
        // Builds a new HttpControl for the given URL and runs GetIcon on it, passing the
        // downloaded texture to the action.
        HttpControl http = new HttpControl(url);
        StartCoroutine(http.GetIcon((t) =>
        {
            action?.Invoke(t);
        }));
    }

    #endregion

    /// <summary>
    /// 刷新微信信息回调.
    /// </summary>
    public Action<string, Texture> refreshWxData;

    public Action<int> RefreshAdNumView;
}
