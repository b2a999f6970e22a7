/*
 * Exercises GameDataManager's rules on an empty scene. Each test sets fields of Data's UserData,
 * GameData and ConfigData, then checks what its methods return or change: withdrawal targets, the
 * hint text built from them, task counters and the next-day reset. xUnit builds a new instance for
 * each test, so each starts from a fresh data folder.
 */
using Xunit;

/// <summary>GameDataManager's rules: withdrawal targets, task counting and the daily reset.</summary>
public class GameDataManagerTests : GameTest
{
    /// <summary>
    /// The empty scene file means no scene objects exist, so these rules run without any UI.
    /// </summary>
    public GameDataManagerTests() => Play(scene: false);

    [Fact]
    public void WithdrawalTargetsFollowTheTierTableFirstEcpmAndStamina()
    {
        // A first eCPM of 100 makes the tier targets below fixed numbers.
        Data.UserData.FristEcpm = 100;
        // Tier 0 has a fixed target; tier 1 adds the stamina cap: 3000 / 1000 / 0.8 * 2 = 7.5 -> 8, + 10.
        Assert.Equal(3, Data.GetMoney_Level(0, true));
        // Tier 1 on its own is 8 + 10 = 18.
        Assert.Equal(18, Data.GetMoney_Level(1, false));
        // Tier 2: 3 / 0.7 * 2 = 8.57 -> 9 on its own, cumulative with tier 1: 27.
        Assert.Equal(9, Data.GetMoney_Level(2, false));
        // The cumulative flag sums tier 1 and tier 2: 18 + 9 = 27.
        Assert.Equal(27, Data.GetMoney_Level(2, true));
        // The expected 37 is 10 more than the cumulative tier-2 target of 27.
        Assert.Equal(37, Data.GetMoney_LevelD(3));
        // A first eCPM not known yet counts as 1: 3000 / 10 / 0.7 * 2 = 857.1 -> 858.
        Data.UserData.FristEcpm = 0;
        Assert.Equal(858, Data.GetMoney_Level(2, false));

        // Doubling both the first eCPM and the stamina a video adds cancels out: 3000 / 2000 / 0.7
        // * 4 = 8.57 -> 9, the same as at eCPM 100.
        Data.UserData.FristEcpm = 200;
        Data.ConfigData.Vit_LookVideoAddNum = 4;
        Assert.Equal(9, Data.GetMoney_Level(2, false));
    }

    [Fact]
    public void WithdrawalHintNamesTheNextTier()
    {
        Data.UserData.FristEcpm = 100;
        // With no level passed, the hint counts down to tier 0's target of 3 levels.
        Assert.Equal("再过<color=red>3关</color>可以提现<color=red>0.3元</color>", Data.GetTextShowLevelGetMoney());
        Data.GameData.LevelCurrentNum = 3;
        // At level 3 the tier-0 target is reached, so the hint changes to the met text.
        Assert.StartsWith("已达成提现条件", Data.GetTextShowLevelGetMoney());
        Data.GameData.HaveFinishedID = 1;
        // Once tier 0 is finished, the target becomes tier 1's 18 levels, so 18 - 3 = 15 levels
        // remain.
        Assert.Equal("再过<color=red>15关</color>可以提现<color=red>0.3元</color>", Data.GetTextShowLevelGetMoney());
    }

    [Fact]
    public void TasksCountByTypeUpToTheirTargetAndNotOnceClaimed()
    {
        Data.Task_AddCompleteNum(1);
        Data.Task_AddCompleteNum(1);
        // After two type-1 calls, task 0 is untouched, task 1 stops at 1 and task 2 reaches 2.
        Assert.Equal(0, Data.Task_Data_ArrList[0].currentNumber);
        Assert.Equal(1, Data.Task_Data_ArrList[1].currentNumber);
        Assert.Equal(2, Data.Task_Data_ArrList[2].currentNumber);
        Assert.True(Data.Task_IsComplete);

        Data.Task_SetIsGetAward(1);
        // Claiming task 1 clears the complete flag.
        Assert.False(Data.Task_IsComplete);
        Data.Task_AddCompleteNum(0);
        // A type-0 call raises tasks 0 and 2, but the claimed task 1 stays at 1.
        Assert.Equal(1, Data.Task_Data_ArrList[0].currentNumber);
        Assert.Equal(1, Data.Task_Data_ArrList[1].currentNumber);
        Assert.Equal(3, Data.Task_Data_ArrList[2].currentNumber);

        Data.Task_AddCompleteNum(3);
        // Type 3 advances task 6 and leaves task 4 at 0.
        Assert.Equal(1, Data.Task_Data_ArrList[6].currentNumber);
        Assert.Equal(0, Data.Task_Data_ArrList[4].currentNumber);
    }

    [Fact]
    public void NextDayResetsDailyDataOnce()
    {
        Data.Task_AddCompleteNum(1);
        // These are set to values the reset must change, so each assertion after it proves the
        // reset ran.
        Data.GameData.LuckyTodayUsageCounter = 0;
        Data.GameData.TheGamePrompts_TodayNum = 3;
        Data.GameData.TodayIsGetSuperHB = 1;
        Data.GameData.IsLoadReward = false;
        Data.ConfigData.Lucky_TodayMaxCounter = 7;
        Data.UserData.RegisteredDay = 1;

        Data.RefreshDataTheNextDay();
        Assert.Equal(1, Data.GameData.DailyRefresh);
        Assert.Equal(0, Data.Task_Data_ArrList[1].currentNumber);
        // The lucky counter is refilled from the configured daily maximum of 7, not from a fixed
        // number.
        Assert.Equal(7, Data.GameData.LuckyTodayUsageCounter);
        Assert.Equal(20, Data.GameData.TheGamePrompts_TodayNum);
        Assert.Equal(0, Data.GameData.TodayIsGetSuperHB);
        Assert.True(Data.GameData.IsLoadReward);

        Data.GameData.LuckyTodayUsageCounter = 2;
        // A second call in a row leaves the counter at 2, so the reset runs only once.
        Data.RefreshDataTheNextDay();
        Assert.Equal(2, Data.GameData.LuckyTodayUsageCounter);
    }
}
