/*
 * Keeps the game's player, progress and settings state as three objects, each serialized with
 * LitJson into its own PlayerPrefs string. It also builds the withdrawal, task, lottery,
 * bubble-button and floating-bubble tables from that state. Init must run in its listed order,
 * because the config object has to be loaded before the table builders that read it. Reading
 * UserData or GameData first writes the object back when its JSON changed, and a changed GameData
 * is also sent through HttpTool when uploads are on. Daily counters are reset by
 * RefreshDataTheNextDay, and withdrawal targets come from the first eCPM, a per-tier factor and
 * the stamina gained per video.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LitJson;
public class GameDataManager : SingletonMonoManager<GameDataManager>, BaseInit
{
    /// <summary>
    /// Each award sets this through Award_ShwoSetDataOpenPage and Award_ClosePageData puts it back
    /// to true, so it holds the flag of the award page currently open.
    /// </summary>
    public bool IsAddWEBAward=true;
    /// <summary>
    /// 个人信息数据
    /// </summary>
    private USERData _userData;

    /// <summary>
    /// 游戏数据
    /// </summary>
    public GAMEData _gameData;

    /// <summary>
    /// 配置
    /// </summary>
    private CONFIGData _configData;

    public string GlobalMessage;

    #region 个人信息
    public USERData UserData
    {
        get
        {
            // The save runs inside the getter, so changes made to the returned object reach
            // PlayerPrefs on the next read of UserData, not when they are made. The save skips the
            // write when the JSON is unchanged.
            USERData_Save();
            return _userData;
        }
    }
    #endregion

    #region 游戏数据
    public GAMEData GameData
    {
        get
        {
            // Same pattern as UserData, but GAMEData_Save may also upload, so any read of GameData
            // can trigger a server call when the data changed since the last save.
            GAMEData_Save();
            return _gameData;
        }
    }
    #endregion

    #region 游戏配置
    public CONFIGData ConfigData
    {
        get
        {
            return _configData;
        }
        set
        {
            // Only assigning a whole object persists it. Changing a field of the object returned
            // by the getter is not written until the next assignment or an explicit
            // CONFIGData_Save.
            _configData = value;
            CONFIGData_Save();
        }
    }
    #endregion
    public void Init()
    {
        // Order matters: CONFIGData_Init must come before the withdrawal, lottery, bubble-button
        // and Feed initializers, which all read ConfigData. TaskData_Init also clears the stored
        // task countdown.
        USERData_Init();
        GAMEData_Init();
        CONFIGData_Init();
        GetMoneyOrLevel_Init();
        InfiniteGetMoney_Init();
        TaskData_Init();
        LuckyData_Init();
        BubbleButton_Init();
        Feed_InitUp();
    }
   
    #region 玩家信息
    /// <summary>
    ///  UserS_Init  个人信息数据初始化
    /// </summary>
    public void USERData_Init()
    {
        // A missing or empty stored string means no saved user. A default USERData is then created
        // and written at once, so the next launch takes the parse branch.
        if (string.IsNullOrEmpty(USERData_JsonData))
        {
            _userData = new USERData();
            USERData_Save();
        }
        else
        {
            _userData = JsonMapper.ToObject<USERData>(USERData_JsonData);
        }
    }
    public string USERData_JsonData
    {
        get
        {
            // Empty string is the default, which USERData_Init treats as no saved user.
            return PlayerPrefs.GetString("_UserJsonData", "");
        }
        set
        {
            PlayerPrefs.SetString("_UserJsonData", value);
        }
    }
    /// <summary>
    /// 个人信息数据本地保存
    /// </summary>
    public void USERData_Save()
    {
        // Comparing the freshly serialized JSON with the stored string keeps the frequent
        // getter-driven saves from rewriting PlayerPrefs when nothing changed.
        string Json = JsonMapper.ToJson(_userData);
        if (USERData_JsonData == Json)//如果数据一样那么不保存
                                       return;
        Debug.Log("存储 :USERData_JsonData :" + Json);
        USERData_JsonData = Json;

    }
    #endregion
    #region 游戏数据
    public string GAMEData_JsonData
    {
        get
        {
            return PlayerPrefs.GetString("_GAMEData_JsonData", "");
        }
        set
        {
            PlayerPrefs.SetString("_GAMEData_JsonData", value);
        }
    }
    /// <summary>
    /// 游戏数据 初始化
    /// </summary>
    /// 
    public void GAMEData_Init(JsonData json = null)
    {
        // A server response, when passed, overwrites the local PlayerPrefs copy before parsing, so
        // it replaces what was saved locally. Unlike user and config data, a fresh GAMEData is not
        // saved here; it is written by the first read of GameData.
        if (json != null)
        {
            Debug.Log("WEB_HTTP_从服务器拉去游戏数据 :" + json["GAMEData_JsonData"].ToString());
            GAMEData_JsonData = json["GAMEData_JsonData"].ToString();
        }
        if (string.IsNullOrEmpty(GAMEData_JsonData))
        {
            _gameData = new GAMEData();
            Debug.Log("Data_初始化 _gameData 数据!");
        }
        else
        {
            _gameData = JsonMapper.ToObject<GAMEData>(GAMEData_JsonData);
        }

    }
    /// <summary>
    /// 游戏数据本地保存
    /// </summary>
    public void GAMEData_Save()
    {
        // Nothing is uploaded unless the local value changed, so repeated reads of GameData
        // without edits send nothing.
        string Json = JsonMapper.ToJson(_gameData);
        if (GAMEData_JsonData == Json)//如果数据一样那么不保存
            return;
        GAMEData_JsonData = Json;
        if (HttpTool.ISUpWebData)
        {
            Debug.Log("Data_服务器数据上传 游戏数据 :" + Json);
            SingletonMonoManager<HttpTool>.Instance.UpGameData("GAMEData_JsonData", GAMEData_JsonData);
        }
    }
    #endregion
    /// <summary>
    ///  游戏配置
    /// </summary>
    public string CONFIGData_JsonData
    {
        get
        {
            return PlayerPrefs.GetString("_CONFIGData_JsonData", "");
        }
        set
        {
            PlayerPrefs.SetString("_CONFIGData_JsonData", value);
        }
    }
    /// <summary>
    /// 游戏数据 初始化
    /// </summary>
    public void CONFIGData_Init()
    {
        // Empty means nothing saved yet: an object with CONFIGData's field initializers is created
        // and saved.
        if (string.IsNullOrEmpty(CONFIGData_JsonData))
        {
            _configData = new CONFIGData();
            CONFIGData_Save();
        }
        else
        {
            _configData = JsonMapper.ToObject<CONFIGData>(CONFIGData_JsonData);
        }
    }
    /// <summary>
    /// 游戏数据本地保存
    /// </summary>
    public void CONFIGData_Save()
    {
        // There is no compare step here, unlike the user and game saves: every call rewrites
        // PlayerPrefs, including each ConfigData assignment.
        string Json = JsonMapper.ToJson(_configData);
        Debug.Log("Data_Json_GAMEData :" + Json);
        CONFIGData_JsonData = Json;
    }

    #region 领取奖励信息

    public int award_countType;
    public RewardAward award_RewardData;
    public UIName award_ClosePage_OpenName;
    public int award_hbGen;
    public int award_ybGen;
    /// <summary>
    /// 奖励显示页面数据设置
    /// </summary>
    /// <param name="_countType">扣除次数的类型 3-任务 4-大转盘</param>
    /// <param name="_openUIName">页面名  任务页面Page_TaskOrLottery?  大转盘WatchVideoLottery</param>
    /// <param name="HB">红包</param>
    /// <param name="YB">元宝</param>
    public void Award_ShwoSetDataOpenPage(int _countType, UIName _openUIName, int HB = 0, int YB = 0,bool isAddWEBaward = true)
    {
        // The values go onto the singleton so the award page opened below can read them;
        // Award_ClosePageData puts them back to neutral values afterwards.
        SingletonMonoManager<GameDataManager>.Instance.award_countType =  _countType;
       SingletonMonoManager<GameDataManager>.Instance.award_ClosePage_OpenName =  _openUIName;
       SingletonMonoManager<GameDataManager>.Instance.award_hbGen =  HB;
       SingletonMonoManager<GameDataManager>.Instance.award_ybGen =  YB;
        IsAddWEBAward = isAddWEBaward;
        SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.GetAwardPage_verify);
    }
    public void Award_ClosePageData()
    {
        // Resets every award field, including award_RewardData, which the opening method does not
        // set, so the next award page starts from neutral values.
        IsAddWEBAward = true;
        SingletonMonoManager<GameDataManager>.Instance.award_RewardData = null;
        SingletonMonoManager<GameDataManager>.Instance.award_ClosePage_OpenName = UIName.NULL;
        SingletonMonoManager<GameDataManager>.Instance.award_hbGen = 0;
        SingletonMonoManager<GameDataManager>.Instance.award_ybGen = 0;
        award_countType = 0;

    }
    #endregion


    #region 刷新为第二天的数据


    /// <summary>
    /// 刷新第二天的数据
    /// </summary>
    public void RefreshDataTheNextDay()
    {
        // A new day is detected when the user's RegisteredDay exceeds the stored DailyRefresh.
        // Example: RegisteredDay 3 and DailyRefresh 2 resets the counters once and stores 3, so a
        // second call the same day does nothing. Each GameData access saves the object as it was
        // before the assignment, so the last write here is persisted on the next GameData read.
        Debug.Log("注册天数  :" + UserData.RegisteredDay + "已经刷新的天数 :" + GameData.DailyRefresh);
        if (UserData.RegisteredDay > GameData.DailyRefresh)
        {
            Debug.Log("#######################第二天数据刷新#######################");
            GameData.DailyRefresh = UserData.RegisteredDay;
            Task_ClearData();//刷新  每日任务数据
            // The lottery allowance goes back to the configured daily maximum, not to GAMEData's
            // field default.
            GameData.LuckyTodayUsageCounter = ConfigData.Lucky_TodayMaxCounter;//刷新  每日大转盘使用次数
            GameData.ContinuousClickHB_TodayGetNum = 0;//冒泡按钮数据
            GameData.BubbleButton_CurrentNumber = 0;//冒泡按钮数据
            SingletonMonoManager<GameDataManager>.Instance.GameData.FeedTodayNumber = 0;
            SingletonMonoManager<GameDataManager>.Instance.GameData.OnLineButton_TodayNum = 0;
            SingletonMonoManager<GameDataManager>.Instance.GameData.TheGamePrompts_TodayNum = 20;
            SingletonMonoManager<GameDataManager>.Instance.GameData.IsLoadReward = true;
            SingletonMonoManager<GameDataManager>.Instance.GameData.TodayIsGetSuperHB = 0;
        }
    }
    #endregion


    #region 游戏进度奖励
    /// <summary>
    /// One entry per withdrawal tier. The level methods use the list index as the tier number and
    /// callers pass an entry's ID, which matches for the default table below (IDs 0 to 14 in
    /// order).
    /// </summary>
    public List<GetMoneyOrLevelData> GetMoneyOrLevel_ArrData;
     public void GetMoneyOrLevel_Init()
    {
        // An empty config string selects the built-in table; otherwise the JSON in ConfigData
        // replaces it entirely.
        if (string.IsNullOrEmpty(ConfigData.GetMoney_HBOrLevelData))
        {
            GetMoneyOrLevel_ArrData = new List<GetMoneyOrLevelData>();
            // Arguments are (ID, amount, level factor, fixed target level). Only tier 0 has a
            // fixed target of 3 levels; the others pass 0 and are computed in GetMoney_Level.
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(0, 0.3f, "1", 3));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(1, 0.3f, "0.8",0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(2, 0.3f, "0.7", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(3, 0.3f, "0.6", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(4, 0.3f, "0.5", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(5, 0.3f, "0.5", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(6, 0.4f, "0.4", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(7, 0.4f, "0.4", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(8, 0.5f, "0.3", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(9, 0.5f, "0.3", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(10, 1.0f, "0.2", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(11, 1.0f, "0.2", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(12, 10f, "0.2", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(13, 50f, "0.2", 0));
            GetMoneyOrLevel_ArrData.Add(new GetMoneyOrLevelData(14, 100f, "0.2", 0));

            Debug.Log("提现档位:" + JsonMapper.ToJson(GetMoneyOrLevel_ArrData));
            
        }
        else
        {
            GetMoneyOrLevel_ArrData = JsonMapper.ToObject<List<GetMoneyOrLevelData>>(ConfigData.GetMoney_HBOrLevelData);
        }
        Debug.Log("Data_Tixian提现档位与关卡数 是否初始化完成 :" + GetMoneyOrLevel_ArrData.Count);
    }
    /// <summary>
    /// 输出在对应的关卡获取提现数值
    /// </summary>
    /// <param name="id">第几个进度</param>
    public int GetMoney_LevelD(int id,bool isGetago = true)
    {
        // GetMoney_Level already rounds up to a whole number of levels, so the cast keeps that
        // value.
        float LevelD = GetMoney_Level(id, isGetago);
        Debug.Log("目标的数量是 " + (int)Math.Ceiling(LevelD));
        return (int)LevelD;
    }
    public float GetMoney_Level(int id,bool isGetago)
    {
        // A non-zero targetLevel from the table is returned as is, skipping the formula and the
        // cumulative sum. With the default table this applies to tier 0, which needs 3 levels.
        int fixedTargetLevel = GetMoneyOrLevel_ArrData[id].targetLevel;
        if (fixedTargetLevel != 0)
            return fixedTargetLevel;
        // A first eCPM not known yet (0) counts as 1, the lowest, so the target stays a real level
        // count until the first ad gives it.
        int Money_FirstEcpm = Math.Max(UserData.FristEcpm, 1);
        // The amount is parsed with the invariant culture, matching how GetMoneyOrLevelData wrote
        // it, and scaled by 10000, so "0.3" becomes 3000.
        int Money_NeedMoney = (int)(float.Parse(GetMoneyOrLevel_ArrData[id].getmoneyNumber, CultureInfo.InvariantCulture) * 10000);//提现目标金额
        float Money_LevelFactor = float.Parse(GetMoneyOrLevel_ArrData[id].levelFactor, CultureInfo.InvariantCulture);//系数
        // Levels = amount / (eCPM * 10) / factor * stamina per video. Tier 1 with a first eCPM of
        // 100, factor "0.8" and Vit_LookVideoAddNum 2: 3000 / 1000 = 3, 3 / 0.8 = 3.75, 3.75 * 2 =
        // 7.5.
        float  afterCalculation = (Money_NeedMoney / (Money_FirstEcpm  * 1000f / 100f)) / Money_LevelFactor * ConfigData.Vit_LookVideoAddNum;
       
        // Rounding up turns 7.5 into 8. A higher eCPM lowers the target and a lower factor raises
        // it.
        int targetLevel = (int)Math.Ceiling(afterCalculation);
        Debug.Log($"当前提现金额 :{Money_NeedMoney} 当前首次ecpm: {Money_FirstEcpm} 当前系数:{Money_LevelFactor} 当前体力增加数量 :{ConfigData.Vit_LookVideoAddNum }  目标关卡 :{afterCalculation}");
        // Tier 1 also adds the stamina cap, so the example becomes 8 + 10 = 18 with the default
        // Vit_MaxNum.
        if (id == 1)
        {
            targetLevel += ConfigData.Vit_MaxNum;
        }
        // With isGetago, later tiers add the counts of the tiers before them, which turns the
        // per-tier count into a cumulative level number. Tier 2 with factor "0.7": 3 / 0.7 * 2 is
        // about 8.57, rounded up to 9, plus tier 1's 18 gives 27.
        if (isGetago && id > 1)
            targetLevel += (int)GetMoneyOrLevel_GetLevel(id);
       
        return targetLevel;
    }
    public GetMoneyOrLevelData GetMoneyOrLevel_GetNexData()
    {
        // Walks the tiers in list order and returns the first whose cumulative target is above the
        // current level, which is the next tier not yet reached. It returns null once the current
        // level passes the last tier. Each call re-sums earlier tiers, so the work grows with the
        // square of the tier count.
        for (int i = 0; i < GetMoneyOrLevel_ArrData.Count; i++)
        {
           
            if (GetMoney_Level(i, true) > SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum)
            {
                return GetMoneyOrLevel_ArrData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取 在对应的关卡获取提现小于当前关卡所需要的关卡数
    /// </summary>
    /// <param name="id">第几个进度</param>
    public float GetMoneyOrLevel_GetLevel(int id)
    {
        // Sums tiers 1 to id-1 with isGetago false, so each term is that tier's own count and the
        // calls do not nest. Tier 0 is left out because the loop starts at 1. For id 0, 1 and 2 it
        // returns 0, 0 and tier 1's count.
        float targetLevel = 0;
        for (int i = 1; i < id; i++)
        {
            targetLevel += GetMoney_Level(i, false);
        }
        return targetLevel;
    }

    public string GetTextShowLevelGetMoney()
    {
        // There are three texts. All tiers are done when there is no next tier. The ready text is
        // shown when HaveFinishedID is below the next tier's ID. Otherwise the levels left are
        // shown as the cumulative target minus LevelCurrentNum, for example 27 - 20 = 7 for tier
        // 2.
        GetMoneyOrLevelData nextData = SingletonMonoManager<GameDataManager>.Instance.GetMoneyOrLevel_GetNexData();
        if (nextData != null)
        {
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.HaveFinishedID < nextData.ID)
            {
                return "已达成提现条件,可以提现" + "<color=red>" + nextData.getmoneyNumber + "元</color>!";
            }
            else
            {
                return string.Format("再过<color=red>{0}关</color>可以提现<color=red>{1}元</color>", SingletonMonoManager<GameDataManager>.Instance.GetMoney_LevelD(nextData.ID, true) - SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum, nextData.getmoneyNumber);

            }
        }
        else
            return "所有关卡提现已经完成!";
    }

    #endregion
    #region 无限提现
    public List<LnfiniteGetMoneyData> InfiniteGetMoney_ArrData;
    public void InfiniteGetMoney_Init()
    {
        // Same choice as the tier table: an empty config string uses the six built-in entries,
        // otherwise the configured JSON replaces them.
        if (string.IsNullOrEmpty(ConfigData.GetMoney_InfiniteArrData))
        {
          

            InfiniteGetMoney_ArrData = new List<LnfiniteGetMoneyData>();
            // Arguments are (ID, isGetMoney, amount), so the first entry starts with isGetMoney 1
            // and the rest with 0.
            InfiniteGetMoney_ArrData.Add(new LnfiniteGetMoneyData(0, 1, "0.3"));//1
            InfiniteGetMoney_ArrData.Add(new LnfiniteGetMoneyData(1, 0, "1"));
            InfiniteGetMoney_ArrData.Add(new LnfiniteGetMoneyData(2, 0, "2"));//1
            InfiniteGetMoney_ArrData.Add(new LnfiniteGetMoneyData(3, 0, "10"));
            InfiniteGetMoney_ArrData.Add(new LnfiniteGetMoneyData(4, 0, "20"));//1
            InfiniteGetMoney_ArrData.Add(new LnfiniteGetMoneyData(5, 0, "100"));
            
            Debug.Log("无限提现档位与关卡配置:" + JsonMapper.ToJson(InfiniteGetMoney_ArrData));

        }
        else
        {
            InfiniteGetMoney_ArrData = JsonMapper.ToObject<List<LnfiniteGetMoneyData>>(ConfigData.GetMoney_InfiniteArrData);
        }
        
    }
    public List<WithdrawRecordData> WithdrawRecordData_Init(JsonData json = null)
    {
        // The query is sent on every call, with or without json. The returned list comes only from
        // the json argument, re-serialized with ToJson so JsonMapper can map it to typed records.
        SingletonMonoManager<HttpTool>.Instance.WXQuery();
        // Without a server response there are no records yet: the list is empty.
        return json == null ? new List<WithdrawRecordData>() : JsonMapper.ToObject<List<WithdrawRecordData>>(json.ToJson());
    }
    #endregion
    #region 幸运抽奖
    public void LuckyData_Init()
    {
        // The config value is an underscore-separated list of integers, "100_200_1000" by default,
        // giving three entries. A non-numeric part makes int.Parse throw. An empty string falls
        // back to the same three values.
        if (string.IsNullOrEmpty(ConfigData.Lucky_showAwardToLuck))
        {
            LuckyBigOrSamlleData = new List<int>();
            LuckyBigOrSamlleData.Add(100);
            LuckyBigOrSamlleData.Add(200);
            LuckyBigOrSamlleData.Add(1000);
        }
        else
        {
            LuckyBigOrSamlleData = new List<int>();
            string[] awards = ConfigData.Lucky_showAwardToLuck.Split('_');
            for (int i = 0; i < awards.Length; i++)
            {
                LuckyBigOrSamlleData.Add(int.Parse(awards[i]));
            }
        }
        
    }
    public List<int> LuckyBigOrSamlleData;
    #endregion

    #region 清理 冒泡点击按钮 挤出道具 冒泡激活按钮

    /// <summary>
    /// Countdown length in seconds, since the coroutine subtracts one after each one-second wait.
    /// </summary>
    public int Task_MaxTimeCD = 120;
    public int Task_CurrentTimeCD 
    {
        // Written to PlayerPrefs on every tick, but TaskData_Init sets it back to 0, so a
        // countdown does not carry over to the next launch.
        get { return  PlayerPrefs.GetInt("_Task_CurrentTimeCD", 0); }
        set { PlayerPrefs.SetInt("_Task_CurrentTimeCD", value); }

    }
    public void Task_OpneDownTime()
    {
        // With the default of 120 the counter runs 120, 119 and so on, reaching 0 about two
        // minutes later.
        SingletonMonoManager<GameDataManager>.Instance.Task_CurrentTimeCD = SingletonMonoManager<GameDataManager>.Instance.Task_MaxTimeCD ;
        // A countdown still running is stopped first, so only one counts down.
        if (DownTimeCoroutine != null)
            StopCoroutine(DownTimeCoroutine);
        DownTimeCoroutine = StartCoroutine(DownTimeOrTASK());
    }
    Coroutine DownTimeCoroutine;
    /// <summary>
    /// The counter is read and written through the PlayerPrefs-backed property, so other code can
    /// show the remaining seconds without touching the coroutine.
    /// </summary>
    IEnumerator DownTimeOrTASK()
    {
        while (true)
        {
            // Once the counter reaches zero the coroutine stops itself; a new call to
            // Task_OpneDownTime stops the one still running before it starts another.
            if (Task_CurrentTimeCD <= 0)
            {
                if (DownTimeCoroutine != null)
                StopCoroutine(DownTimeCoroutine);
            }
            yield return new WaitForSeconds(1);
            Task_CurrentTimeCD--;
        }
    }
    #endregion

    #region 每日任务数据

    /// <summary>
    /// Filled by TaskData_Init. Task_ClearData returns early while the list is null, but the other
    /// task methods index it directly and need TaskData_Init to have run.
    /// </summary>
    public List<TaskData> Task_Data_ArrList;
    /// <summary>
    /// 是否有任务完成了
    /// </summary>
    /// <returns></returns>
    public bool Task_IsComplete
    {
        get
        {
            return Task_IsCompleteNotGetAward();
        }
    }
    /// <summary>
    /// 是否有任务完成，但是没有领取
    /// </summary>
    public  bool Task_IsCompleteNotGetAward()
    {
        // A task counts only when its progress equals its target exactly and it is unclaimed.
        // Task_AddCompleteNum never pushes progress past the target, so equality is reached there.
        // A value set above the target through Task_SetMaxGetNumOrCurrentNum would not count.
        for (int i = 0; i < Task_Data_ArrList.Count; i++)
        {
            if (Task_Data_ArrList[i].isGetAward == false && Task_Data_ArrList[i].currentNumber == Task_Data_ArrList[i].completeTargetNumber)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 每日任务的数据  任务进度 
    /// </summary>
    public string Task_DataJson
    {
        // A null default means no saved list, which TaskData_Init checks with IsNullOrEmpty.
        get
        {
            return PlayerPrefs.GetString("_GameDataManager_TaskDataJson", null);
        }
        set
        {
            PlayerPrefs.SetString("_GameDataManager_TaskDataJson", value);
        }
    }

    /// <summary>
    /// 重置每日任务数据
    /// </summary>
    public void Task_ClearData()
    {
        // The daily refresh calls this, and when the list is not loaded yet there is nothing to
        // reset or save. IDs, types and targets stay as they are; only progress and claim flags
        // are cleared.
        if (Task_Data_ArrList == null)
        {
            return;
        }
        for (int i = 0; i < Task_Data_ArrList.Count; i++)
        {
            Task_Data_ArrList[i].currentNumber = 0;
            Task_Data_ArrList[i].isGetAward = false;//已经领取的奖励
        }
        // Each task method saves the whole list and refreshes the task page right after changing
        // it, so the stored JSON and the page follow every change.
        Task_DataJson = JsonMapper.ToJson(Task_Data_ArrList);
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.TaskPage);
    }
    /// <summary>
    /// 加型每日任务完成数
    /// </summary>
    /// <param name="_state">如果那么添加全部</param>
    public void Task_AddCompleteNum(int _state)
    {
        // State 0 advances both the daily-overview task (type 0) and the video tasks (type 1); any
        // other state advances only tasks of that type. Claimed tasks and tasks at their target
        // are skipped. Example: with the default list, a call with 0 raises IDs 0 to 3 by one, and
        // ID 1 (target 1) stays at 1 after that.
        for (int i = 0; i < Task_Data_ArrList.Count; i++)
        {
            int currentNumber = Task_Data_ArrList[i].currentNumber;
            int completeTargetNumber = Task_Data_ArrList[i].completeTargetNumber;
            int _TaskState = Task_Data_ArrList[i].TaskState;
            bool _isGetAward = Task_Data_ArrList[i].isGetAward;
            if (_state == 0)
            {
                if ((_TaskState == 1 || _TaskState == 0) && !_isGetAward && currentNumber + 1 <= completeTargetNumber)
                {
                    Task_Data_ArrList[i].currentNumber += 1;
                }
            }
            else
            {
                if (_TaskState == _state && !_isGetAward && currentNumber + 1 <= completeTargetNumber)
                {
                    Task_Data_ArrList[i].currentNumber += 1;
                }
            }
        }
        Task_DataJson = JsonMapper.ToJson(Task_Data_ArrList);
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.TaskPage);
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);

    }
    /// <summary>
    /// 设置任务中的进度
    /// </summary>
    /// <param name="taskID">任务ID</param>
    /// <param name="MaxNum">最大数量</param>
    /// <param name="currentNum">当前进度</param>
    public void  Task_SetMaxGetNumOrCurrentNum(int taskID,int currentNum,int MaxNum=-1)
    {
        // Pass -1 to leave a value as it is; MaxNum defaults to -1, so a two-argument call sets
        // progress only. Every task with the given ID is updated. An unknown ID changes nothing
        // but still saves and refreshes.
        for (int i = 0; i < Task_Data_ArrList.Count; i++)
        {
            if (Task_Data_ArrList[i].ID == taskID)
            {
                if (MaxNum != -1)
                {
                    Task_Data_ArrList[i].completeTargetNumber = MaxNum;
                }
                if (currentNum != -1)
                {
                    Task_Data_ArrList[i].currentNumber = currentNum;
                }
            }
        }
        Task_DataJson = JsonMapper.ToJson(Task_Data_ArrList);
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.TaskPage);
    }

    /// <summary>
    /// 设置某项任务已经领取 任务id
    /// </summary>
    /// <param name="ID"></param>
    public void Task_SetIsGetAward(int ID)
    {
        // Marks the task claimed without checking its progress. The navigation bar is refreshed
        // for every ID except 9.
        for (int i = 0; i < Task_Data_ArrList.Count; i++)
        {
            if (Task_Data_ArrList[i].ID == ID)
            {
                Task_Data_ArrList[i].isGetAward = true;
            }
        }
        Task_DataJson = JsonMapper.ToJson(Task_Data_ArrList);
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.TaskPage);
        if(ID !=9)
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
    }
    /// <summary>
    /// 每日任务数据初始化
    /// </summary>
    public void TaskData_Init()
    {
        // The countdown is cleared on every load, before the saved or default list is read.
        Task_CurrentTimeCD = 0;
        if (string.IsNullOrEmpty(Task_DataJson))
        {
            Task_Data_ArrList = new List<TaskData>();
            //id.taskID  taskID.任务类型   0.每日概述  1.观看视频任务  2.抽奖任务 3.提现任务
            int id = 0;
            // IDs are assigned 0 to 8 in order through id++. TaskData's argument order is (ID,
            // type, text, target, progress, claimed).
            Task_Data_ArrList.Add(new TaskData(id++, 0, "看视频今日可以领取10次奖励", 10, 0, false));//每日概述
            Task_Data_ArrList.Add(new TaskData(id++, 1, "今日累计看视频1次可领取奖励", 1, 0, false));//观看视频任务
            Task_Data_ArrList.Add(new TaskData(id++, 1, "今日累计看视频5次可领取奖励", 5, 0, false));//观看视频任务
            Task_Data_ArrList.Add(new TaskData(id++, 1, "今日累计看视频10次可领取奖励", 10, 0, false));//观看视频任务

            Task_Data_ArrList.Add(new TaskData(id++, 2, "今日累计使用大转盘5次可领取奖励", 5, 0, false));//幸运抽奖任务
            Task_Data_ArrList.Add(new TaskData(id++, 2, "今日累计使用大转盘10次可领取奖励", 10, 0, false));//幸运抽奖任务

            Task_Data_ArrList.Add(new TaskData(id++, 3, "今日累计通过5关可领取奖励", 5, 0, false));//提现任务
            Task_Data_ArrList.Add(new TaskData(id++, 3, "今日累计通过10关可领取奖励", 10, 0, false));//提现任务
            Task_Data_ArrList.Add(new TaskData(id++, 3, "今日累计通过30关可领取奖励", 30, 0, false));//提现任务
        }
        else
        {
            Task_Data_ArrList = JsonMapper.ToObject<List<TaskData>>(Task_DataJson);
        }
    }


    #endregion

    #region  点击红包增加额外奖励
    /// <summary>
    /// Builds a hint from today's video count. Video tasks (type 1) become entries holding their
    /// target, a fixed award of 3000 and a claimed flag, sorted by target ascending. The super
    /// bonus text wins when its configured threshold is at most the chosen target and the bonus was
    /// not taken today. Otherwise the task hint is used, and the result is an empty string when no
    /// target qualifies.
    /// </summary>
    public static string GetSuperTextShow() {
      
        // The list is static and reused, so it is cleared on each call instead of growing.
        if (lookVideo_Arr == null)
            lookVideo_Arr = new List<LookVideoTaskData>();
        else
            lookVideo_Arr.Clear();
        for (var i = 0; i < SingletonMonoManager<GameDataManager>.Instance.Task_Data_ArrList.Count; i++)
            if (SingletonMonoManager<GameDataManager>.Instance.Task_Data_ArrList[i].TaskState == 1)
                lookVideo_Arr.Add(new LookVideoTaskData(
                    SingletonMonoManager<GameDataManager>.Instance.Task_Data_ArrList[i].completeTargetNumber, 3000,
                    SingletonMonoManager<GameDataManager>.Instance.Task_Data_ArrList[i].isGetAward ? 1 : 0));
        var targetNumber = 0;
        var hbAward = 0;
        lookVideo_Arr.Sort((x, y) =>
        {
            if (x.number > y.number) return 1;
            return -1;
        });
        // Picks the smallest unclaimed video target at or above today's video count; targetNumber stays
        // 0 when none qualifies.
        for (var i = 0; i < lookVideo_Arr.Count; i++)
            if (SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount <= lookVideo_Arr[i].number &&
                lookVideo_Arr[i].IsTaskOk == 0)
            {
                targetNumber = lookVideo_Arr[i].number;
                hbAward = lookVideo_Arr[i].hbAwardNunber;
                break;
            }

        var text = "";
        var watchedToday = SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount;
       

        var superHBMaxNum = SingletonMonoManager<GameDataManager>.Instance.ConfigData.SuperHBMaxLookVideoNumber;
         
        // Example: threshold 5, chosen target 5 and 3 videos watched gives a "2 more" text; with 5
        // or more watched the bonus is reported as active.
        if((superHBMaxNum <= targetNumber) && SingletonMonoManager<GameDataManager>.Instance.GameData.TodayIsGetSuperHB!=1)
        {
            if (watchedToday < superHBMaxNum)
                text = string.Format("再观看<color=red>{0}次</color>激励视频可以激活超级红包!",superHBMaxNum- watchedToday);
            else
            {
                text = "超级红包已经激活,快去领取吧!";
            }
        }
        else
        if (targetNumber != 0 && hbAward != 0)
        {
            // Example: 3 watched and a next unclaimed target of 5 gives needNumber 2. A target
            // equal to today's count gives 0, and the text points to the task page instead.
            var needNumber = targetNumber - SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount;
            if (needNumber > 0)
                text = string.Format("再观看<color=red>{0}次</color>激励视频可额外获得<color=red>最高{1}</color>元宝!", needNumber,
                    hbAward);
            else
                text = string.Format("请前往任务领取<color=red>最高{0}</color>元宝!", hbAward);
        }

        

        return text;
    }
    /// <summary>
    /// Shared across calls and rebuilt by GetSuperTextShow each time.
    /// </summary>
    public static List<LookVideoTaskData> lookVideo_Arr;
    public class LookVideoTaskData
    {
        public int number;
        public int hbAwardNunber;
        /// <summary>
        /// 1 for a task already claimed and 0 otherwise; the selection loop looks only for 0.
        /// </summary>
        public int IsTaskOk;
        public LookVideoTaskData() { }
        public LookVideoTaskData(int _number, int _hbAwardNunber, int _IsTaskOk)
        {
            number = _number;
            hbAwardNunber = _hbAwardNunber;
            IsTaskOk = _IsTaskOk;
        }
    }
    #endregion
    #region 微信数据
    /// <summary>
    /// Static holder for login values. The token, icon URL and name persist in PlayerPrefs, while
    /// WXCode and WXIcon live only in memory for the session.
    /// </summary>
    public static class WXData
    {
        public static string TOKEN
        {
            get { return PlayerPrefs.GetString("GameDataManager_WXData_TOKEN", ""); }
            set { PlayerPrefs.SetString("GameDataManager_WXData_TOKEN", value); }
        }
        public static string WXID = "YOUR_WECHAT_APP_ID";
        public static string WXCode;
        public static string WXIconURL
        {
            get { return PlayerPrefs.GetString("GameDataManager_WXData_WxIconURL", ""); }
            set { PlayerPrefs.SetString("GameDataManager_WXData_WxIconURL", value); }
        }
        public static string WXName
        {
            get { return PlayerPrefs.GetString("GameDataManager_WXData_WXName", ""); }
            set { PlayerPrefs.SetString("GameDataManager_WXData_WXName", value); }
        }
        public static Texture WXIcon;

    }
    #endregion

    #region 在线红包数据
    /// <summary>
    /// 间隔时间
    /// </summary>
   public  int onlineAwardTime
    {
        // Persisted in PlayerPrefs; reads return 0 until a value is stored.
        get { return PlayerPrefs.GetInt("_onlineAwardTime", 0); }
        set { PlayerPrefs.SetInt("_onlineAwardTime", value); }
    }
    #endregion

    #region 冒泡按钮数据
    public List<BubbleButtonData> BubbleButton_CreatTime_Arr;
    public void BubbleButton_Init()
    {
        // The list is created only once and entries are appended, so each call adds the configured
        // entries after any already present.
        if (BubbleButton_CreatTime_Arr == null)
            BubbleButton_CreatTime_Arr = new List<BubbleButtonData>();
        // The format is comma-separated maxNumber_timeCD pairs; the default "5_0,50_10" gives (5,
        // 0) and (50, 10). A pair without an underscore or with a non-number throws while parsing.
        string[] _BubbleHBButtonArr = ConfigData.BubbleHBButton_CreatTime.Split(',');
        for (int i = 0; i < _BubbleHBButtonArr.Length; i++)
        {
            int maxNumber = int.Parse(_BubbleHBButtonArr[i].Split('_')[0]);
            int timeCD = int.Parse(_BubbleHBButtonArr[i].Split('_')[1]);
            
            BubbleButton_CreatTime_Arr.Add(new BubbleButtonData(maxNumber, timeCD));
        }
    }
    #endregion



    #region 点击爆炸红包
    public  int ContinuousClickHBID;
    #endregion

    #region 自动增长福利金
    public int HaveToReceiveHB;
    public int HaveToReceiveYB;
    public Vector2 AddHBYBStarPos;
    #endregion



    #region 漂浮红包气泡数据
    /// <summary>
    /// Defaults for the floating-bubble timing, which Feed_InitUp overwrites from
    /// ConfigData.FeedUpData. They are static, so all instances share them.
    /// </summary>
    private static float ratio = 0.7f;
    private static float updelayedTimeMin = 0.6f;
    private static float updelayedTimeMax = 1f;
    private static int feeIndex = 20;
    public void Feed_InitUp()
    {
        // The value is split on '-', so none of its parts can be negative: "20-0.7-0.8-1.2" sets
        // feeIndex 20, ratio 0.7 and delays from 0.8 to 1.2. Fewer than four parts throws an
        // IndexOutOfRangeException.
        string[] fee = SingletonMonoManager<GameDataManager>.Instance.ConfigData.FeedUpData.Split('-');
        feeIndex = int.Parse(fee[0]);
        ratio = float.Parse(fee[1], CultureInfo.InvariantCulture);
        updelayedTimeMin = float.Parse(fee[2], CultureInfo.InvariantCulture);
        updelayedTimeMax = float.Parse(fee[3], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 随机生产延迟时间
    /// </summary>
    /// <returns></returns>
    public float Feed_DelayedTime()
    {
        // Up to feeIndex bubbles a day, every delay is random. After that, a Random.value above
        // ratio gives no delay. With the defaults, past 20 bubbles about 30 percent return 0 and
        // the rest a delay between 0.8 and 1.3 seconds, the added 0.1 widening the upper end.
        if (SingletonMonoManager<GameDataManager>.Instance.GameData.FeedTodayNumber > feeIndex)
        {
            if (UnityEngine.Random.value > ratio)
            {
                return 0;
            }
            else
            {
                return UnityEngine.Random.Range(updelayedTimeMin, updelayedTimeMax + 0.1f);
            }
        }
        else
        {
            return UnityEngine.Random.Range(updelayedTimeMin, updelayedTimeMax + 0.1f);
        }
    }
    #endregion

    #region 合区
    public float GetHBMoney()
    {
        // Money is stored as an integer in units of 1/10000; this converts it and truncates to two
        // decimals. Example: 12345 gives 1.2345, times 100 is 123.45, the cast makes 123, so the
        // result is 1.23. The default 100 gives 0.01.
        return ((int)(((float)SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney / 10000) * 100) / 100f);
    }
    public float GetYBMoney()
    {
        // Same conversion and truncation, applied to LngotMoney.
        return ((int)(((float)SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney / 10000) * 100) / 100f);
    }
    #endregion
}
/// <summary>
/// 获取金额等级数据
/// </summary>
public class GetMoneyOrLevelData
{
    /// <summary>
    /// Amount and factor are stored as strings so the JSON in ConfigData carries them unchanged;
    /// GetMoney_Level parses both with the invariant culture.
    /// </summary>
    public int ID;//默认数字
    public string getmoneyNumber;//可获取的金额
    public string levelFactor;//等级系数
    public int targetLevel;//目标关卡
    /// <summary>
    /// JsonMapper.ToObject needs this parameterless constructor to build entries when loading a
    /// configured table.
    /// </summary>
    public GetMoneyOrLevelData() { }
    public GetMoneyOrLevelData(int _id, float moneyNum, string _levelFactor,int _targetLevel)
    {
        ID = _id;
        // The invariant culture writes a dot as the decimal separator, which GetMoney_Level's
        // invariant parse reads back under any device locale.
        getmoneyNumber = moneyNum.ToString(CultureInfo.InvariantCulture);
        levelFactor = _levelFactor;
        targetLevel = _targetLevel;
    }
}
/// <summary>
/// 无限提现数据
/// </summary>
public class LnfiniteGetMoneyData
{
    /// <summary>
    /// Comes from ConfigData.GetMoney_InfiniteArrData or InfiniteGetMoney_Init's defaults; the
    /// amount is a string, as in the tier table.
    /// </summary>
    public int ID;//默认数字
    public string moneyNum;//可获取的金额
    public int isGetMoney;//是否已经获取
    public LnfiniteGetMoneyData() { }

    public LnfiniteGetMoneyData(int _id,int _isGetMoney,string _moneyNum)
    {
        ID = _id;
        isGetMoney = _isGetMoney;
        moneyNum = _moneyNum;
    }
}
/// <summary>
/// 提现记录数据
/// </summary>
public class WithdrawRecordData
{
    /// <summary>
    /// Filled only from server JSON in WithdrawRecordData_Init, so field names must match that
    /// JSON's keys for JsonMapper to set them.
    /// </summary>
    public double amount;//提现金额
    public int status;//状态
    public string desc;//提示信息
    public int time;//时间
    public WithdrawRecordData() { }
    public WithdrawRecordData(double _amount,int _status,string _desc,int _time)
    {
        amount = _amount;
        status = _status;
        desc = _desc;
        time = _time;
    }    
}
/// <summary>
/// 每日任务数据
/// </summary>
public class TaskData
{
    /// <summary>
    /// Saved as a list in Task_DataJson. Type 0 is used by the daily overview task, which
    /// Task_AddCompleteNum advances together with type 1.
    /// </summary>
    public int ID;
    public int TaskState;//任务类别 1-观看视频任务 2-抽奖任务 3-提现任务
    public string taskMessage;
    public int completeTargetNumber;//完成目标数量
    public int currentNumber;//当前数量
    public bool isGetAward;//是否已经获取导奖励
    public TaskData() { }
    public TaskData(int _ID, int _TaskState, string _taskMessage, int _completeTargetNumber, int _currentNumber, bool _isGetAward)
    {
        ID = _ID;
        TaskState = _TaskState;
        taskMessage = _taskMessage;
        completeTargetNumber = _completeTargetNumber;
        currentNumber = _currentNumber;
        isGetAward = _isGetAward;
    }
}


/// <summary>
/// 冒泡点击按钮数据
/// </summary>
public class BubbleButtonData
{
    /// <summary>
    /// One entry per comma-separated pair in ConfigData.BubbleHBButton_CreatTime.
    /// </summary>
    public int maxNumber;
    public int timeCD;
    public BubbleButtonData() { }
    public BubbleButtonData(int _maxNumber, int _timeCD)
    {
        maxNumber = _maxNumber;
        timeCD = _timeCD;
    }
}


/// <summary>
/// 个人信息数据
/// </summary>
public class USERData
{
    /// <summary>
    /// 注册时间
    /// </summary>
    public string RegisteredTimeLong="";

    /// <summary>
    /// 上次签到时间
    /// </summary>
    public string LateSignTimeLong="";

    /// <summary>
    /// 注册天数
    /// </summary>
    public int RegisteredDay;

    /// <summary>
    /// 临时红包金额
    /// </summary>
    public int RedPageMoney=100;

    /// <summary>
    /// 临时元宝个数
    /// </summary>
    public int LngotMoney=100;
    /// <summary>
    /// 首次ecpm菜的值
    /// </summary>
    public int FristEcpm;
    /// <summary>
    /// 循环机密数值
    /// </summary>
    public string AID="";
    /// <summary>
    /// USERData_Save serializes the whole object, so every public field here is part of the stored
    /// JSON, and a renamed field reads back as its default from data saved under the old name.
    /// </summary>
    public string GROUP="";
    /// <summary>
    /// 累计签到天数
    /// </summary>
    public int SignDay;
    /// <summary>
    /// 是否这根当前的天数推广了
    /// </summary>
    public bool ISPromotion;
    /// <summary>
    /// 是否绑定微信
    /// </summary>
    public bool WechatBinded=false;

    /// <summary>
    /// 今日获取红包总个数
    /// </summary>
    public int RewardTotalCount;

    /// <summary>
    /// GetSuperTextShow compares this count with the video task targets to choose its hint.
    /// </summary>
    public int RewardTodayCount;
}
/// <summary>
/// 游戏数据
/// </summary>
public class GAMEData
{
    /// <summary>
    /// The field initializers apply whenever GAMEData_Init creates a fresh object.
    /// RefreshDataTheNextDay later resets the daily fields, the lottery count to the config value
    /// and prompts to 20.
    /// </summary>
    public int VitCurrentNum = 6;//当前体力
    public int ContinuousClickHB_TodayGetNum;//今日已经获取的额外次数

    #region 引导
    /// <summary>
    /// 引导第一步开启判断
    /// </summary>
    public int GuideIndex;//此处做判断

    #endregion
    #region 提现提现栏目
    /// <summary>
    /// 当前关卡数量
    /// </summary>
    public int LevelCurrentNum;
    #endregion

    #region  游戏提示
    public int TheGamePrompts_TodayNum=20;//游戏提示今日刷新的次数
    #endregion

    #region  幸运抽奖
    public int LuckyTodayUsageCounter = 20;//今日次数
   
    #endregion

    #region  幸运抽奖
    public bool IsLoadReward = true;

    #endregion
   
    /// <summary>
    /// 最后的刷新数据日期为几号
    /// </summary>
    public int DailyRefresh;//默认
    /// <summary>
    /// 冒泡按钮点击次数
    /// </summary>
    public int BubbleButton_CurrentNumber;


    /// <summary>
    /// 完成的关卡
    /// </summary>
    public int HaveFinishedID;
    #region Feed
    /// <summary>
    /// Compared with feeIndex in Feed_DelayedTime and set back to 0 on each new day.
    /// </summary>
    public int FeedTodayNumber;//今日FeedTodayNumber
    #endregion

    #region 在线签到
    public int OnLineButton_TodayNum;//今日在线按钮次数
    #endregion

    #region 限时爆炸机会
    /// <summary>
    /// 1 means the super bonus was taken today. GetSuperTextShow checks only for 1, and the daily
    /// refresh sets it to 0.
    /// </summary>
    public int TodayIsGetSuperHB;//今日是否获取超级红包
    #endregion
}


/// <summary>
/// 配置
/// </summary>
public class CONFIGData
{

    #region 连续点击红包
    /// <summary>
    /// 点击红包的总次数
    /// </summary>
    public int ContinuousClickHB_MaxCount = 10;
    /// <summary>
    /// 连续点击的开关 控制点击后是否延迟  0  1
    /// </summary>
    public int ContinuousClickHB_IsOpen ;
    #endregion

    #region 在线红包
    /// <summary>
    /// These defaults are what CONFIGData_Init saves when nothing is stored; later values come from
    /// whatever object is assigned to ConfigData.
    /// </summary>
    public int OnLineButton_MaxTimeCD =60;
    public int OnLineButton_MaxCount = 20;
    #endregion

    #region 体力  观看视频获取体力
    /// <summary>
    /// 看视频增加的体力数
    /// </summary>
    public int Vit_LookVideoAddNum = 2;
    /// <summary>
    /// 体力最大上限
    /// </summary>
    public int Vit_MaxNum = 10;
    /// <summary>
    /// 每分钟体力增加(赠送)数量
    /// </summary>
    public int Vit_AddTimeLong = 300;
  
    #endregion

    #region 冒泡点击按钮
    /// <summary>
    /// 每一次前往C的数量
    /// </summary>
    public int BubbleHBButton_MaxCount = 50;//连点的最大次数
    
    #endregion

    #region 幸运抽奖10_20_100

    /// <summary>
    /// 幸运抽奖每天最大使用数
    /// </summary>
    public int Lucky_TodayMaxCounter = 20;
    /// <summary>
    /// 当超过这个数的时候出现小奖范围
    /// </summary>
    public string Lucky_showAwardToLuck = "100_200_1000";

    #endregion

    #region  超级红包
    /// <summary>
    /// Video count that switches GetSuperTextShow to the super bonus text; it starts at 0.
    /// </summary>
    public int SuperHBMaxLookVideoNumber;
    #endregion

    #region 任务中的参数  id1 投放视频超过2才可以领 id2 抽奖到5次 id3 累计提现3次
    /// <summary>
    /// 超过这个数的红包广告的红包颜色
    /// </summary>
    public string Task_CommontoReceive = "10_20";

    #endregion
    #region 提现
    
    /// <summary>
    /// Empty strings select the built-in withdrawal tables; a JSON list stored here replaces them.
    /// </summary>
    public string GetMoney_HBOrLevelData = "";
    public string GetMoney_InfiniteArrData = "";
    #endregion

    #region 合区
    /// <summary>
    /// Comma-separated maxNumber_timeCD pairs parsed by BubbleButton_Init.
    /// </summary>
    public string BubbleHBButton_CreatTime= "5_0,50_10";
    public int Level_currentIsOver = 5;
    public string HeavenWInYB_AwardNumber = "5_10";
    public string DownLoadApkUrl = "";
    #endregion

    /// <summary>
    /// 漂浮气泡间隔频率    "5-0.7-0.8-1.2"
    /// </summary>
    public string FeedUpData = "20-0.7-0.8-1.2";
}

/// <summary>
/// 领取红包 或元宝奖励类
/// </summary>
public class RewardAward
{
    ///// <specification>调用唯一标识，跳转微信获取关注公众号验证码时需用到,点击已关注公众号领取红包时需上传</specification>
    public string trace_id;
    ///// <specification>请求来源平台 0:常规发起</specification>
    public string platform;
    ///// <specification>事件触发场景， ad 广告， game 游戏触发， test 测试事件，看广告弹出输入框符合该场景</specification>
    public string pos_type;
    ///// <specification>ecpm值,试玩ecpm若大于300，则默认为300</specification>
    public int ecpm;
    /// <summary>
    /// An instance is held in award_RewardData and cleared by Award_ClosePageData.
    /// </summary>
    public string slotid;
    public RewardAward() { }
    public RewardAward(string _trace_id, string _platform, string _pos_type, int _ecpm, string _slotid)
    {
        trace_id = _trace_id;
        platform = _platform;
        pos_type = _pos_type;
        ecpm = _ecpm;
        slotid = _slotid;
    }
}
/// <summary>
/// A component that only stores two integers, posX and posY, which Unity serializes as public
/// fields of a MonoBehaviour.
/// </summary>
public class PostionXY : MonoBehaviour
{
    public int posX;
    public int posY;
}
