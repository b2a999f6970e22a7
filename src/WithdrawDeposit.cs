using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


public class WithdrawDeposit : MonoBehaviour, IUIMethod
{
    public Animator ani;

    // 关闭按钮
    public Button backButton;

    // 打开提现明细列表
    public Button WithdrawRecordButton;
    #region 红包
    // 领取红包按钮
    public Button getRedPageButton;

    public Text RedPageNumberShwo;

    // Toggle的父类
    public Transform redtoggleParent;
    public ToggleGroup redPageGroup;

    private int redPageSelectID;

    List<WDRedMoney> allRedToggleObj;
    List<GetMoneyOrLevelData> moneyLevels;


    #region 红包详情
    // 红包进度条 Img
    public Image redProgress;
    public Text redMessage;
    public Text progressMessage;

    // 进度条的父类对象
    public GameObject progressGameObject;

    public GameObject messageGameObject;

    // 提现文本
    public Text levelMessage;

    #endregion
    #endregion

    #region 元宝
    // 领取元宝按钮
    public Button getLngotButton;

    // 显示元宝数量
    public Text LngotNumberShwo;

    // 元宝预制体父类
    public Transform LngottoggleParent;
    public ToggleGroup LngotGroup;

    private List<LnfiniteGetMoneyData> Lng;
    List<WDIngotMoney> allWDLngotMoneyObj;

    private int LngotSelectID;

    #endregion

    #region 流程
    private void Awake()
    {
        //关闭按钮->关闭当前界面
        backButton.onClick.AddListener(() => {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.WithdrawDeposit);
        });

        WithdrawRecordButton.onClick.AddListener(() => {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.WithdrawRecord);
        });

        // 提现红包
        getRedPageButton.onClick.AddListener(() => {
            int required = (int)(float.Parse(moneyLevels[RedPageSelectID].getmoneyNumber, CultureInfo.InvariantCulture) * 10000);
            if (float.Parse(moneyLevels[RedPageSelectID].getmoneyNumber, CultureInfo.InvariantCulture) == 100)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("红包余额不足!");
                return;
            }

            // 如果当前选择的数据和最后一个领取的数据不一样
            if (RedPageSelectID != SingletonMonoManager<GameDataManager>.Instance.GameData.HaveFinishedID)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("请按顺序依次提现!");
                return;
            }

            // 红包提现关卡
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum < SingletonMonoManager<GameDataManager>.Instance.GetMoney_LevelD(moneyLevels[RedPageSelectID].ID))
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage($"再完成{SingletonMonoManager<GameDataManager>.Instance.GetMoney_LevelD(moneyLevels[RedPageSelectID].ID) - SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum}关后可以提现,继续努力!");
                return;
            }

            // 钱够不够
            if (SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney < required)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("红包余额不足!");
                return;
            }

            // 如果没有解锁
            if (float.Parse(moneyLevels[RedPageSelectID].getmoneyNumber, CultureInfo.InvariantCulture) > 1)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("系统繁忙,请稍后再试!");
                return;
            }

            SingletonMonoManager<HttpTool>.Instance.WXPay(-1, HttpPostListConfig.WXFakePay, () =>
            {
                SingletonMonoManager<GameDataManager>.Instance.GameData.HaveFinishedID = RedPageSelectID + 1;
                Refresh();
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("提现成功!");
                try
                {
                    GameObject.Find("Canvas/BubbleButtonManager/LevelHBText").transform.GetComponent<Text>().text = SingletonMonoManager<GameDataManager>.Instance.GetTextShowLevelGetMoney();
                }
                catch (Exception)
                {
                    throw;
                }

               
            });
        });

        #region 元宝机制
        getLngotButton.onClick.AddListener(() =>
        {
            int required = (int)(float.Parse(Lng[LngotSelectID].moneyNum, CultureInfo.InvariantCulture) * 10000);
            if (SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney < required)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("元宝数量不足!");
                return;
            }

            if (Lng[LngotSelectID].isGetMoney == 0)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("系统繁忙,请稍后再试!");
                return;
            }
           
            int itemId = 1;
            switch (float.Parse(Lng[LngotSelectID].moneyNum, CultureInfo.InvariantCulture))
            {

                case 0.3f:
                    itemId = 1;
                    break;
                case 0.5f:
                    itemId = 2;
                    break;
                case 1:
                    itemId = 3;
                    break;


            }

            SingletonMonoManager<HttpTool>.Instance.WXPay(itemId, HttpPostListConfig.WXPay, () =>
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("提现成功!");
                Refresh();
            });
        });
        #endregion
    }
    #endregion

    #region 红钱机制
    // 界面出现时初始化界面
    public void RefreshRedPage()
    {
        RedPageNumberShwo.text = $"{SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney}≈<size=40> {SingletonMonoManager<GameDataManager>.Instance.GetHBMoney()}元</size>";
        InitRedPageMoney();
        ShowRedMoneyMessage(RedPageSelectID);
    }

    public int RedPageSelectID
    {
        get => redPageSelectID;
        set
        {
            redPageSelectID = value;

            ShowRedMoneyMessage(value);

        }
    }

    public void InitRedPageMoney()
    {
        bool firstUnfinishedSelected = false;
        if (moneyLevels == null)
        {
            moneyLevels = SingletonMonoManager<GameDataManager>.Instance.GetMoneyOrLevel_ArrData;
        }
        if (allRedToggleObj == null)
        {
            allRedToggleObj = new List<WDRedMoney>();

            for (int i = 0; i < moneyLevels.Count; i++)
            {
                var ToggleObj = GameObject.Instantiate(Resources.Load<GameObject>("WithdrawDepositS/RedMoney"), redtoggleParent).GetComponent<WDRedMoney>();
                allRedToggleObj.Add(ToggleObj);
            }
        }

        for (int i = 0; i < allRedToggleObj.Count; i++)
        {
            // 是否领取完了
            bool isFinish = moneyLevels[i].ID < SingletonMonoManager<GameDataManager>.Instance.GameData.HaveFinishedID;
            // 如果将要领取的ID 领取完了 而且是没有领取过的ID
            if (isFinish == false)
            {
                if (firstUnfinishedSelected == false)
                {
                    allRedToggleObj[i].SetShowState(moneyLevels[i], isFinish, redPageGroup, (int ID) =>
                    {
                        RedPageSelectID = ID;
                    },true);
                    firstUnfinishedSelected = true;
                }
                else
                {
                    allRedToggleObj[i].SetShowState(moneyLevels[i], isFinish, redPageGroup, (int ID) =>
                    {
                        RedPageSelectID = ID;
                    });
                }
            }
            else
            {
                allRedToggleObj[i].SetShowState(moneyLevels[i], isFinish, redPageGroup, (int ID) =>
                {
                    RedPageSelectID = ID;
                });
            }



        }
    }

    /// <summary>
    /// 显示进度条的详细信息
    /// </summary>
    /// <param name="ID"></param>
    public void ShowRedMoneyMessage(int ID)
    {
        // 是否是 100 元档位
        if (float.Parse(moneyLevels[ID].getmoneyNumber, CultureInfo.InvariantCulture) == 100)
        {

            progressGameObject.SetActive(false);
            messageGameObject.SetActive(true);
            levelMessage.text = $"无任何条件，余额满100就可提现！";
            return;
        }
        levelMessage.text = "达到过关条件即可提现!";

        if (ID == SingletonMonoManager<GameDataManager>.Instance.GameData.HaveFinishedID)
        {
            progressGameObject.SetActive(true);
            messageGameObject.SetActive(false);

            int passedLevels = SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum > SingletonMonoManager<GameDataManager>.Instance.GetMoney_LevelD(moneyLevels[ID].ID) ? SingletonMonoManager<GameDataManager>.Instance.GetMoney_LevelD(moneyLevels[ID].ID) : SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum;
            float LevelNumber = SingletonMonoManager<GameDataManager>.Instance.GetMoney_LevelD(moneyLevels[ID].ID);
            // 计算，当前进度
            redProgress.fillAmount = passedLevels / LevelNumber;

            progressMessage.text = $"{passedLevels} / {LevelNumber}";

            redMessage.text = $"提现条件 : 累计通过{ LevelNumber}关 ";
        }
        else
        {
            progressGameObject.SetActive(false);
            messageGameObject.SetActive(true);
        }
    }
    #endregion

    #region 元宝机制
    public void InitLngotMoney()
    {
        if (Lng == null) {
            Lng = SingletonMonoManager<GameDataManager>.Instance.InfiniteGetMoney_ArrData;
        }

        if (allWDLngotMoneyObj == null) {
            allWDLngotMoneyObj = new List<WDIngotMoney>();
            for (int i = 0; i < Lng.Count; i++)
            {
                var ToggleObj = GameObject.Instantiate(Resources.Load<GameObject>("WithdrawDepositS/IngotMoney"), LngottoggleParent).GetComponent<WDIngotMoney>();
                allWDLngotMoneyObj.Add(ToggleObj);
            }
        }

        for (int i = 0; i < allWDLngotMoneyObj.Count; i++)
        {
            if (i == 0)
            {
                allWDLngotMoneyObj[i].SetShowState(Lng[i], LngotGroup, (int ID) =>
                {
                    LngotSelectID = ID;
                },true);
          
            }
            else
            {
                allWDLngotMoneyObj[i].SetShowState(Lng[i], LngotGroup, (int ID) =>
                {
                    LngotSelectID = ID;
                });
            }
            

        }
    }
    #endregion

    #region 逻辑方法
    /// <summary>
    /// 刷新元宝界面
    /// </summary>
    public void RefreshLngot()
    {
        LngotNumberShwo.text = $"{SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney}≈<size=40> {SingletonMonoManager<GameDataManager>.Instance.GetYBMoney()}元</size>";

        InitLngotMoney();
    }

    // 关闭方法
    public void Close()
    {
        ani.Play("WDClose", 0, 0);
    }

    public void DetroyThis()
    {

        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        RefreshLngot();
        RefreshRedPage();
    }

    public void Show()
    {
        ani.Play("WithdrawDeposit", 0, 0);
        Refresh() ;
    }
    #endregion

}
