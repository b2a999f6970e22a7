using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Playing a level to its end and reward, and stamina.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Characters left in the tray; a right answer removes one.
    /// </summary>
    int TrayCount => Engine.Find(Tray).transform.childCount;

    void StartLevel()
    {
        Play();
        Run(0.5f);
        // With no server started, the wait ends at once; otherwise it waits until
        // HttpTool.ISUpWebData is true.
        RunUntil(() => server == null || HttpTool.ISUpWebData);
        Click(StartButton);
        Run(0.5f);
    }

    [Fact]
    public void StartButtonLaysOutCrossedIdiomsWithOneBlankEach()
    {
        StartLevel();
        // Stamina shows 5/10 once the level has started.
        Assert.Equal("5/10", TextOf(Nav + "/NavigationUP/showVit"));
        Assert.False(Shown(Nav + "/Navigation_StartGameBG"));
        string[] idioms = { "画龙点睛", "龙飞凤舞", "舞文弄墨" };
        for (int i = 0; i < idioms.Length; i++)
        {
            string word = string.Concat(Game.leve.preListPos[i].Select(p => Game.pos_Arr[p.x, p.y].transform.GetChild(0).GetComponent<WrodPrefabs>().resultWord));
            Assert.Equal(idioms[i], word);
        }
        // 3 idioms of 4 characters share 2 cells where they cross: 12 - 2 = 10 cells hold a
        // character.
        Assert.Equal(10, Game.pos_Arr.Cast<PostionXY>().Count(cell => cell.transform.childCount == 1));
        Assert.Equal(3, Game.fillingInWords_Arr.Count);
        Assert.Equal(3, Game.fillingInWords_Arr.Select(w => w.resultWord).Distinct().Count());
        // The tray holds exactly the blanks' characters, in any order.
        Assert.Equal(Game.fillingInWords_Arr.Select(w => w.resultWord).OrderBy(c => c),
            Enumerable.Range(0, 3).Select(i => Engine.Find(Tray).transform.GetChild(i).GetComponent<WrodPrefabs>().currentWord).OrderBy(c => c));
        Assert.Equal(WordBG.Selectde, Game.selectedWord.wordCurrentyState);
    }

    [Fact]
    public void WrongCharacterMarksTheBlankRightOneFillsItAndSelectsTheNext()
    {
        StartLevel();
        WrodPrefabs blank = Game.selectedWord;
        Answer(right: false);
        // A wrong character marks the blank as Error and stays in the tray.
        Assert.Equal(WordBG.Error, blank.wordCurrentyState);
        Assert.Equal(3, TrayCount);

        Answer();
        Assert.Equal(WordBG.Right, blank.wordCurrentyState);
        Assert.Equal(blank.resultWord, blank.currentWord);
        Assert.Equal(2, TrayCount);
        // After a right answer the selection moves on to another blank.
        Assert.NotSame(blank, Game.selectedWord);
        Assert.Equal(WordBG.Selectde, Game.selectedWord.wordCurrentyState);
    }

    [Fact]
    public void HintFillsTheSelectedBlankUntilTodaysHintsRunOut()
    {
        StartLevel();
        WrodPrefabs blank = Game.selectedWord;
        Click("Canvas/GameBG/hitButton");
        Assert.Equal(WordBG.Right, blank.wordCurrentyState);
        // The hint counter drops from 20 to 19.
        Assert.Equal("19", TextOf("Canvas/GameBG/hitButton/hitText"));

        Data.GameData.TheGamePrompts_TodayNum = 0;
        blank = Game.selectedWord;
        Click("Canvas/GameBG/hitButton");
        // With no hints left the blank stays selected and a message is shown instead.
        Assert.Equal(WordBG.Selectde, blank.wordCurrentyState);
        Assert.Equal("今日提示次数已用完,请明日再来!", Message);
    }

    [Fact]
    public void LevelEndPaysItsRedPacketsThenPassALevelAndCountsTheLevel()
    {
        StartServer();
        StartLevel();
        Answer();
        Answer();
        Answer();
        // Three right answers finish the first level.
        Assert.True(Shown("Canvas/LevelOverEffect(Clone)"));
        Run(1.5f);
        Assert.Equal("+5", TextOf(Award + "/hbText"));
        Assert.Equal("第2关", TextOf(Nav + "/NavigationUP/showLevel"));
        // Finishing the level raised task 6's count to 1.
        Assert.Equal(1, Data.Task_Data_ArrList[6].currentNumber);
        RunUntil(() => server.Requests.Exists(r => r.Path == "ad/fpacket"));

        Click(Award + "/getButton");
        Assert.True(Shown("Canvas/PassALevel(Clone)"));
        Assert.Equal(Data.GetTextShowLevelGetMoney(), TextOf("Canvas/PassALevel(Clone)/upPage/bodyText"));
        Run(1.5f);
        Click("Canvas/PassALevel(Clone)/upPage/continueButton");
        Assert.False(Shown("Canvas/PassALevel(Clone)"));
        // After level 1 no customs red-packet page follows.
        Assert.False(Shown("Canvas/CustomsClearanceRedEnvelopes(Clone)"));
        Assert.True(Shown(StartButton));
    }

    [Fact]
    public void AfterAnEvenLevelTheCustomsRedPacketPaysAVideoRewardAndTheNextLevelFollows()
    {
        StartServer();
        Play();
        // Setting the level to 1 before Start plays the second level, which has 4 blanks.
        Data.GameData.LevelCurrentNum = 1;
        RunUntil(() => HttpTool.ISUpWebData);
        Click(StartButton);
        Run(0.5f);
        Assert.Equal(4, TrayCount);
        for (int i = 0; i < 4; i++) Answer();
        Run(1.5f);
        Click(Award + "/getButton");
        Run(1.5f);
        Click("Canvas/PassALevel(Clone)/upPage/continueButton");
        const string page = "Canvas/CustomsClearanceRedEnvelopes(Clone)";
        Click(page + "/getButton");
        Run(1);
        Assert.False(Shown(page));
        // The reward amounts only appear after the server answers, so the test waits for the text.
        RunUntil(() => TextOf(Award + "/hbText") == "+1000");
        Assert.Equal("+300", TextOf(Award + "/ybText"));
        Click(Award + "/getButton");

        Click(StartButton);
        Run(0.5f);
        Assert.Equal("第3关", TextOf(Nav + "/NavigationUP/showLevel"));
        Assert.Equal("马到成功", string.Concat(Game.leve.wordList[0]));

        // Showing the page directly checks its close button without replaying two levels.
        UIManagerFramework.Instance.ShowUI(UIName.CustomsClearanceRedEnvelopes);
        Click(page + "/closeButton");
        Assert.False(Shown(page));
    }

    [Fact]
    public void WithNoStaminaAVideoAddsItUpToTheMaximum()
    {
        StartServer();
        Play();
        Data.GameData.VitCurrentNum = 0;
        Run(1);
        Click(StartButton);
        // With 0 stamina the level does not start, and the stamina page opens instead.
        Assert.True(Shown(StartButton));
        Click("Canvas/VitAddPage(Clone)/upPage/lookVideoGetVit");
        Run(1);
        Assert.False(Shown("Canvas/VitAddPage(Clone)"));
        Assert.Equal("+2", TextOf("Canvas/VitAddPage_Verify(Clone)/upPage/showVitNumAward"));
        Click("Canvas/VitAddPage_Verify(Clone)/upPage/getAwardVit");
        Assert.Equal("2/10", TextOf(Nav + "/NavigationUP/showVit"));

        Data.GameData.VitCurrentNum = 9;
        UIManagerFramework.Instance.ShowUI(UIName.VitAddPage_Verify);
        // 9 + 2 = 11 is capped at the maximum, showing 10/10.
        Click("Canvas/VitAddPage_Verify(Clone)/upPage/getAwardVit");
        Assert.Equal("10/10", TextOf(Nav + "/NavigationUP/showVit"));
    }

    [Fact]
    public void StaminaBelowTheMaximumComesBackOnePointEachPeriod()
    {
        Play();
        Data.ConfigData.Vit_AddTimeLong = 3;
        Data.GameData.VitCurrentNum = 8;
        // Run(2.3f) steps 19 frames of 0.125 s, which is 2.375 s of game time.
        Run(2.3f);
        Assert.Equal("00:02", TextOf(Nav + "/NavigationUP/showAddVitTime"));
        Run(3);
        Assert.Equal("9/10", TextOf(Nav + "/NavigationUP/showVit"));
        Run(4);
        Assert.Equal("10/10", TextOf(Nav + "/NavigationUP/showVit"));
        Run(2);
        Assert.Equal(10, Data.GameData.VitCurrentNum);
        // TextOf gives null when Engine.Find finds nothing at the path, so this shows the
        // countdown is gone at full stamina.
        Assert.Null(TextOf(Nav + "/NavigationUP/showAddVitTime"));
    }

    [Fact]
    public void TappingABlankSelectsItAndAWrongOneCanBeRetried()
    {
        StartLevel();
        WrodPrefabs first = Game.selectedWord;
        WrodPrefabs other = Game.fillingInWords_Arr.First(w => w != first);
        Click(PathOf(other));
        Assert.Same(other, Game.selectedWord);
        Assert.Equal(WordBG.Selectde, other.wordCurrentyState);
        Assert.Equal(WordBG.Unselected, first.wordCurrentyState);

        Answer(right: false);
        Assert.Equal(WordBG.Error, other.wordCurrentyState);
        Click(PathOf(first));
        Click(PathOf(other));
        // Leaving an Error blank and tapping it again returns it to Selectde with its wrong
        // character cleared.
        Assert.Equal(WordBG.Selectde, other.wordCurrentyState);
        Assert.Equal("", other.currentWord);
        Answer();
        Assert.Equal(WordBG.Right, other.wordCurrentyState);
        Click(PathOf(other));
        // Tapping a blank already filled right leaves it Right.
        Assert.Equal(WordBG.Right, other.wordCurrentyState);
    }

    /// <summary>
    /// Builds the blank's click path from its cell's index among the cell's siblings, in the "[i]"
    /// form that Answer also uses for tray characters.
    /// </summary>
    static string PathOf(WrodPrefabs word)
    {
        Transform cell = word.transform.parent;
        return $"Canvas/GameBG/phraseBG/BG(Clone)[{Enumerable.Range(0, cell.parent.childCount).First(i => cell.parent.GetChild(i) == cell)}]/Word(Clone)";
    }

    [Fact]
    public void EveryLevelLaysOutInsideTheGridWithItsIdiomsCrossed()
    {
        // Runs 40 rounds, cycling through the game's levels plus two added ones. Each round clears
        // the grid and the tray, then builds the level again and checks that every idiom lies
        // inside the 10 x 9 grid and reads right.
        StartLevel();
        JsonLevelData levels = CYLevelData.GetAllLevelData();
        int gameLevels = levels.level.Count;
        // Beside the game's levels: one whose last idiom crosses none, one whose third crosses the first.
        levels.level.Add(new System.Collections.Generic.List<string> { "画龙点睛", "龙飞凤舞", "舞文弄墨", "春暖花开" });
        levels.level.Add(new System.Collections.Generic.List<string> { "画龙点睛", "龙飞凤舞", "点石成金" });
        Game.levelData = levels;
        for (int round = 0; round < 40; round++)
        {
            foreach (PostionXY cell in Game.pos_Arr)
                if (cell.transform.childCount > 0) Object.Destroy(cell.transform.GetChild(0).gameObject);
            for (int i = 0; i < TrayCount; i++) Object.Destroy(Engine.Find(Tray).transform.GetChild(i).gameObject);
            // Object.Destroy takes effect at the end of a frame, so one frame runs before the new
            // layout is built.
            Frame();
            Data.GameData.LevelCurrentNum = round % levels.level.Count;
            Game.leve = new WordGameManager.GameLevel(Game);
            Game.leve.CreatLevel();

            System.Collections.Generic.List<string> idioms = levels.level[Data.GameData.LevelCurrentNum];
            for (int i = 0; i < idioms.Count; i++)
            {
                Assert.All(Game.leve.preListPos[i], p => Assert.InRange(p.x, 0, 9));
                Assert.All(Game.leve.preListPos[i], p => Assert.InRange(p.y, 0, 8));
                Assert.Equal(idioms[i], string.Concat(Game.leve.preListPos[i].Select(p => Game.pos_Arr[p.x, p.y].transform.GetChild(0).GetComponent<WrodPrefabs>().resultWord)));
            }
            Assert.DoesNotContain(Game.pos_Arr.Cast<PostionXY>(), cell => cell.transform.childCount > 1);
            // Each idiom after the first shares one cell, so n idioms fill 4n - (n - 1) = 3n + 1
            // cells. Only the game's own levels are checked, since the first added level has an
            // idiom that crosses none.
            if (Data.GameData.LevelCurrentNum < gameLevels)
                Assert.Equal(idioms.Count * 3 + 1, Game.pos_Arr.Cast<PostionXY>().Count(cell => cell.transform.childCount == 1));
            // Each idiom gets one blank, and no two blanks want the same character.
            Assert.Equal(idioms.Count, Game.fillingInWords_Arr.Select(w => w.resultWord).Distinct().Count());
        }
    }
}
