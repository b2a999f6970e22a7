/*
 * Runs the idiom-crossword level. Start builds a column-by-row grid of background cells, loads the
 * level table, and wires the hint button and the static new-level action. GameLevel lays the
 * level's idioms on the grid, crossing an already placed idiom at a shared character where it can.
 * It then shifts the layout inside the grid and spawns a tile per used cell. One character per
 * idiom becomes a blank slot with a matching waiting-box tile. WrodPrefabs tiles report fills back
 * through selectedWord, wordIsOK and fillingInWords_Arr, and GameOver clears the grid and advances
 * the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class WordGameManager : MonoBehaviour
{
    public Button hitButton;
    public Text hitText;

    /// <summary>
    /// Parent of the waiting-box tiles; CreatNewLevelIE waits for its child count to reach zero
    /// before building the next level.
    /// </summary>
    public Transform onCliockWordBG;
    public Transform phraseBG;

    /// <summary>
    /// The blank slot the next fill goes into; it is null after the last slot of a level is filled,
    /// until CreatPrefabWord sets the next one.
    /// </summary>
    public WrodPrefabs selectedWord;
    /// <summary>
    /// Blank slots in creation order; after a correct fill, the first one not yet in wordIsOK
    /// becomes selected.
    /// </summary>
    public List<WrodPrefabs> fillingInWords_Arr;

    /// <summary>
    /// Grid cells indexed [x, y], with x in 0..column-1 and y in 0..row-1, filled by InitBGBox.
    /// </summary>
    public PostionXY[,] pos_Arr;

    public JsonLevelData levelData;

    /// <summary>
    /// The current level's idioms split into single characters; this is the same list object as
    /// GameLevel.wordList.
    /// </summary>
    public List<List<string>> wordPhraseList_Arr;

    /// <summary>
    /// Blank slots already filled correctly; it is used as a set, and the only value added is 0.
    /// </summary>
    public Dictionary<WrodPrefabs, int> wordIsOK;

    //坐标与Wrod对象的映射
    public Dictionary<string, WrodPrefabs> wrodPrefabs_Dir;

    public GameLevel leve;

    /// <summary>
    /// Static hook that starts CreatNewLevelIE on the manager whose Start ran last; it stays null
    /// until a Start has run.
    /// </summary>
    public static Action CreatNewLevel_Action;

    /// <summary>
    /// Grid height and width in cells (inspector values replace these defaults); CreatBGBox,
    /// InitBGBox and PosFindMap all read them.
    /// </summary>
    public int row = 9;
    public int column = 10;

    public Text ShowLevleGetMonet;

    public void Start()
    {
        Debug.Log("111111111155555555555555555555fgfffffffffggggg");

		// The hint counter shows today's remaining hints from the saved game data.
		hitText.text = SingletonMonoManager<GameDataManager>.Instance.GameData.TheGamePrompts_TodayNum.ToString();
        Debug.Log("111111111155555555555555555555fgfffffffffg");
        // The grid must exist before any level can place tiles into pos_Arr.
        CreatBGBox();

        Debug.Log("111111111155555555555555555555fggg");
        SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.Navigation);

        Debug.Log("111111111155555555555555555555");

        //点击按钮，获取提示的方法
        hitButton.onClick.AddListener(delegate ()
        {
            // With no hints left, only a message is shown and nothing is spent.
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.TheGamePrompts_TodayNum <= 0)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("今日提示次数已用完,请明日再来!");
                return;
            }
			else if (selectedWord != null)
			{
                // A hint finds the first waiting-box tile whose character is the selected slot's
                // answer and fills it as if that tile were clicked.
                for (int i = 0; i < onCliockWordBG.childCount; i++)
                {
                    WrodPrefabs word = onCliockWordBG.GetChild(i).GetComponent<WrodPrefabs>();

                    if (word.currentWord == selectedWord.resultWord)
                    {
                        word.OnCliockFillingInWord();
                        break;
                    }
                }
                // One hint is spent per press while a slot is selected.
                SingletonMonoManager<GameDataManager>.Instance.GameData.TheGamePrompts_TodayNum --;
                hitText.text = SingletonMonoManager<GameDataManager>.Instance.GameData.TheGamePrompts_TodayNum.ToString();
            }
    });

		Debug.Log("111111111155555555555555555555ddddddddd");
		// The level table must be loaded before CreatNewLevel_Action builds a level, because
		// GetPhraseList indexes into levelData.
		levelData = CYLevelData.GetAllLevelData();
        // The action only starts a coroutine, so the new level can wait for the previous level's
        // waiting tiles to disappear.
        CreatNewLevel_Action = new Action(() =>
        {
            StartCoroutine(CreatNewLevelIE());
        });

        Debug.Log("111111111155555555555555555555dddddddddfggg");
		ShowLevleGetMonet.text = SingletonMonoManager<GameDataManager>.Instance.GetTextShowLevelGetMoney();
    }
    public void CreatBGBox()
    {
        // pos_Arr is sized [column, row] to match the [x, y] indexing; with the defaults, 10 × 9 =
        // 90 BG instances are created.
        pos_Arr = new PostionXY[column, row];
        //创建按钮框
        int length = column * row;
        for (int i = 0; i < length; i++)
        {
            GameObject.Instantiate(Resources.Load<GameObject>("Words/BG"), phraseBG);
        }

        // InitBGBox maps every child of phraseBG, so it must run after this loop and expects
        // phraseBG to hold only these cells.
        InitBGBox();
    }
    
    /// <summary>
    /// 创建一个新的关卡
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreatNewLevelIE()
    {
        // Yields at least once before the waiting box is checked.
        yield return new WaitForSeconds(0);
        // Tiles destroyed in GameOver stay children until the end of the frame, so this loop waits
        // frame by frame until the box is really empty.
        while (onCliockWordBG.childCount > 0)
        {
            yield return null;
        }
        // The GameLevel constructor resets wordIsOK, so the new level starts with no slots counted
        // as filled.
        leve = new WordGameManager.GameLevel(this);
        leve.CreatLevel();
    }

    /// <summary>
    /// 游戏结束的表示
    /// </summary>
    public void GameOver()
    {
        // Removes the tile at child 0 of every grid cell that has one.
        foreach (var item in pos_Arr)
        {
            if (item.transform.childCount > 0)
            {
                GameObject.Destroy(item.transform.GetChild(0).gameObject);
            }
        }

        if (wrodPrefabs_Dir != null)
        {
            wrodPrefabs_Dir.Clear();
        }

        Debug.Log(string.Format("当前是第 {0} 关", SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum));
        if (onCliockWordBG.childCount > 0) //如果等待框中有字， 那么销毁
        {
            for (int i = 0; i < onCliockWordBG.childCount; i++)
            {
                GameObject.Destroy(onCliockWordBG.GetChild(i).gameObject);
            }
        }
        // Rewards, the level counter and the money text are updated one second later in
        // GameOverIE.
        StartCoroutine(GameOverIE());
    }

	private IEnumerator GameOverIE()
	{
        yield return new WaitForSeconds(1f);
        Debug.Log("游戏结束! 关卡增加,刷新关卡!!!");
        // At or above 983000 RedPageMoney, Level_currentIsOver is passed as the fourth argument
        // with 0 as the third; below it, the two are swapped.
        if (SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney >= 983000)
        {
            SingletonMonoManager<GameDataManager>.Instance.Award_ShwoSetDataOpenPage(0, UIName.PassALevel, 0, SingletonMonoManager<GameDataManager>.Instance.ConfigData.Level_currentIsOver, true);
        }
        else
        {
            SingletonMonoManager<GameDataManager>.Instance.Award_ShwoSetDataOpenPage(0, UIName.PassALevel, SingletonMonoManager<GameDataManager>.Instance.ConfigData.Level_currentIsOver, 0, true);
        }
        SingletonMonoManager<GameDataManager>.Instance.Task_AddCompleteNum(3);
        // Incrementing LevelCurrentNum here makes the next GetPhraseList pick the following level.
        SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum++;
        SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.Navigation);
		ShowLevleGetMonet.text = SingletonMonoManager<GameDataManager>.Instance.GetTextShowLevelGetMoney();
	}

    public void InitBGBox()
    {
        // Local posX holds the column index and local posY the row index. Children are
        // walked from last to first: with 10 columns, child 89 is (9,0), child 80 is (0,0) and
        // child 79 is (9,1).
        int posY = 0, posX = column - 1;

        for (int i = 0; i < phraseBG.childCount; i++)
        {
            PostionXY child = phraseBG.GetChild(phraseBG.childCount - i - 1).GetComponent<PostionXY>();
            // Each cell stores its own coordinates, so posX and posY on a cell match its index in
            // pos_Arr.
            child.posX = posX;
            child.posY = posY;

            pos_Arr[posX, posY] = child;
            posX--;

            if (posX < 0)
            {
                posY++;
                posX = column - 1;
            }
        }
    }

    /// <summary>
    /// 关卡的枚举
    /// </summary>
    public class GameLevel
    {
        //数组，保存声称的成语，如果0-2的数据 ，已经存在，那么随机下一个，

        public Dictionary<string, List<WoredPostion>> wordPos; //Dir，每个字符的位置，两个元素信息

        private WordGameManager wordMan;

        /// <summary>
        /// Step per character of the idiom being placed: (0,-1) is vertical, with y falling by one
        /// per character, and (1,0) is horizontal, with x rising by one.
        /// </summary>
        private int xAdd;
        private int yAdd;

        /// <summary>
        /// Cell positions of each idiom in wordList order, one entry per character including a
        /// shared cell; these are separate objects from those in wordPos.
        /// </summary>
        public List<List<WoredPostion>> preListPos;

        private List<List<WrodPrefabs>> preLsit;
        /// <summary>
        /// 保存成语的List，排序的 //List[i][x], List[i][y]
        /// </summary>
        public List<List<string>> wordList;

        /// <summary>
        /// 等待填入的字
        /// </summary>
        public Dictionary<string, int> fillingInWord_Arr; //填入的该对象的字， 算物体对象的字

        private int dirc = -1;//-1表错误， 0 表不变 1  变化

        public GameLevel(WordGameManager _wordMan)
        {
            wordMan = _wordMan;

            // Resetting wordIsOK here stops filled slots from the previous level from counting in
            // this one.
            wordMan.wordIsOK = new Dictionary<WrodPrefabs, int>(); //创建一组字
        }

        /// <summary>
        /// 创建第一个关卡
        /// </summary>
        public void CreatLevel()
        {
            // Fills wordList and fillingInWord_Arr, which the placement loop and CreatPrefabWord
            // rely on.
            GetPhraseList();

            wordPos = new Dictionary<string, List<WoredPostion>>(); //初始化这个数组

            dirc = -1; //初始化表示第一次产生

            // Random start cell for the first idiom; later idioms are placed relative to it, and
            // PosFindMap later shifts the whole layout into the grid.
            int column = UnityEngine.Random.Range(0, 8);
            int row = UnityEngine.Random.Range(0, 7);

            preListPos = new List<List<WoredPostion>>(); //创建一个List

            for (int i = 0; i < wordList.Count; i++)
            {
                List<string> idiom = wordList[i]; //每个词组

                // Called once per idiom, so consecutive idioms alternate between horizontal and
                // vertical, unless a crossing below turns one.
                GetAddXY(out xAdd, out yAdd); //如果是有共同字符得， 这个就是默认的X, Y

                // Only the first character already on the grid is used as the crossing point.
                int elementIndex = WeatherExistDic(idiom); //检测是否这个字典里面有需要探查的字 //如果存在 ， 那么返回当前的字的，索引

                string resultWord = "";
                for (int k = 0; k < idiom.Count; k++)
                {
                    resultWord += idiom[k];
                }

                List<WoredPostion> posList = new List<WoredPostion>(); //保存这个成语的 列表的位置

                if (elementIndex == -1) //代表 数组的第一个是不会重复的
                {
                    // A later idiom that crosses none is laid beside every placed cell, so it
                    // shares none: a vertical one right of them, a horizontal one below them.
                    if (i > 0)
                    {
                        // Example: placed cells span x 2..5 and y 3..6; a vertical idiom then
                        // starts at (7, 6) and a horizontal one at (2, 1).
                        List<WoredPostion> placed = preListPos.SelectMany(p => p).ToList();
                        column = xAdd == 0 ? placed.Max(p => p.x) + 2 : placed.Min(p => p.x);
                        row = xAdd == 0 ? placed.Max(p => p.y) : placed.Min(p => p.y) - 2;
                    }
                    for (int j = 0; j < idiom.Count; j++) //代表 数组的分子
                    {
                        // The j == 0 branch yields the same position as the general formula with j
                        // = 0.
                        if (j == 0)//第一个元素 ，不管重复不重复， 以Pos传入字典保存
                        {
                            if (wordPos.ContainsKey(idiom[j]))
                            {
                                wordPos[idiom[j]].Add(new WoredPostion(column, row));
                                posList.Add(new WoredPostion(column, row));
                            }
                            else
                            {
                                wordPos.Add(idiom[j], new List<WoredPostion>() { new WoredPostion(column, row) });
                                posList.Add(new WoredPostion(column, row));
                            }
                        }
                        else
                        {
                            // A character that occurs more than once in the level gets one
                            // position per occurrence in its wordPos list.
                            if (wordPos.ContainsKey(idiom[j]))
                            {
                                wordPos[idiom[j]].Add(new WoredPostion(column + xAdd * j, row + yAdd * j)); //判断成功后 ，那么添加
                                posList.Add(new WoredPostion(column + xAdd * j, row + yAdd * j));
                            }
                            else
                            {
                                wordPos.Add(idiom[j], new List<WoredPostion>() { new WoredPostion(column + xAdd * j, row + yAdd * j) });
                                posList.Add(new WoredPostion(column + xAdd * j, row + yAdd * j));
                            }
                        }
                    }
                }
                else
                {
                    // The crossing uses the character's first recorded position, even when the
                    // character has been placed more than once.
                    int resultX = wordPos[idiom[elementIndex]][0].x;
                    int resultY = wordPos[idiom[elementIndex]][0].y;
                    // The idiom runs across the one that holds the shared cell, so it turns when
                    // that idiom was laid in the direction of this turn.
                    List<WoredPostion> crossed = preListPos.Find(p => p.Exists(q => q.x == resultX && q.y == resultY));
                    // The crossed idiom is vertical when its first two cells share x, so it needs
                    // at least two cells. Turning swaps (0,-1) and (1,0) but leaves dirc as it
                    // was, so dirc still decides the next idiom's direction.
                    if ((crossed[0].x == crossed[1].x) == (xAdd == 0))
                    {
                        xAdd = 1 - xAdd;
                        yAdd = -1 - yAdd;
                    }
                    for (int num = 0; num < idiom.Count; num++)
                    {
                        if (num != elementIndex)
                        {
                            // Example: shared cell (4,5) at elementIndex 1 of a four-character
                            // idiom gives (4,6), (4,5), (4,4), (4,3) vertically and (3,5), (4,5),
                            // (5,5), (6,5) horizontally.
                            if (xAdd == 0)//竖列，不变
                            {
                                if (wordPos.ContainsKey(idiom[num]))
                                {
                                    wordPos[idiom[num]].Add(new WoredPostion(resultX, resultY + (elementIndex - num)));
                                    posList.Add(new WoredPostion(resultX, resultY + (elementIndex - num)));
                                }
                                else
                                {
                                    wordPos.Add(idiom[num], new List<WoredPostion>() { new WoredPostion(resultX, resultY + (elementIndex - num)) });
                                    posList.Add(new WoredPostion(resultX, resultY + (elementIndex - num)));
                                }
                            }
                            else //横列，改变x
                            {
                                if (wordPos.ContainsKey(idiom[num]))
                                {
                                    wordPos[idiom[num]].Add(new WoredPostion(resultX - (elementIndex - num), resultY));
                                    posList.Add(new WoredPostion(resultX - (elementIndex - num), resultY));
                                }
                                else
                                {
                                    wordPos.Add(idiom[num], new List<WoredPostion>() { new WoredPostion(resultX - (elementIndex - num), resultY) });
                                    posList.Add(new WoredPostion(resultX - (elementIndex - num), resultY));
                                }
                            }
                        }
                        else
                        {
                            // The shared cell is already in wordPos, so only posList records it
                            // for this idiom.
                            posList.Add(new WoredPostion(resultX, resultY));
                        }
                    }
                }
                preListPos.Add(posList);
            }

            // PosFindMap calls PosSetMap, which calls CreatPrefabWord, so the whole level is built
            // by the time this call returns.
            PosFindMap();
        }

        /// <summary>
        /// 检测边界 大于9的 .小于9的 调整 整体位置 ， 调整到地图内，
        /// 边界矫正
        /// </summary>
        public void PosFindMap()//字典，(x,y)
        {
            // addx and addy collect the shift that brings the farthest stray cell back: positive
            // for cells below 0, negative for cells past the last index.
            int addx = 0;
            int addy = 0;

            foreach (var item in wordPos)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    if (item.Value[i].x < 0)
                    {
                        //小于零的情况
                        int shift = 0 - item.Value[i].x;
                        if (shift > addx)
                        {
                            addx = shift;
                        }
                    }
                    if (item.Value[i].x > wordMan.column - 1)
                    {
                        // Example: with column 10, a cell at x = 12 gives a shift of 9 - 12 = -3;
                        // a cell at x = -2 gives a shift of 2.
                        int shift = (wordMan.column - 1) - item.Value[i].x;//绝对值

                        if (shift < addx)
                        {
                            addx = shift;
                        }
                    }
                    if (item.Value[i].y < 0)
                    {
                        int shift = 0 - item.Value[i].y;
                        if (shift > addy)
                        {
                            addy = shift;
                        }
                    }
                    if (item.Value[i].y > wordMan.row - 1)
                    {
                        int shift = (wordMan.row - 1) - item.Value[i].y;//绝对值

                        if (shift < addy)
                        {
                            addy = shift;
                        }

                    }
                }
            }
            PosSetMap(addx, addy); //设置新地址
        }

        /// <summary>
        /// 有了 Addx ， addy 加上去就能找到那个点
        /// 只有正的坐标值能为负的x,y
        /// </summary>
        /// <param name="addx"></param>
        /// <param name="addy"></param>
        public void PosSetMap(int addx, int addy)
        {
            // wordPos and preListPos hold separate WoredPostion objects, since every Add creates
            // its own, so both must be shifted for the tiles and the fill check to agree.
            foreach (var item in wordPos)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    item.Value[i].x += addx;
                    item.Value[i].y += addy;
                }
            }

            for (int i = 0; i < preListPos.Count; i++)
            {
                for (int j = 0; j < preListPos[i].Count; j++)
                {
                    preListPos[i][j].x += addx;
                    preListPos[i][j].y += addy;
                }
            }
            // Tiles are spawned only after the shift, because pos_Arr indexes must lie inside the
            // grid.
            CreatPrefabWord();
        }

        /// <summary>
        /// 这里 填入 所声称的字！
        /// 注意 这里用上面的WoredPostion[]真的只是拿【0】这个东西做一切标志
        /// </summary>
        public void CreatPrefabWord()
        {
            // Both collections are rebuilt for each level; fillingInWords_Arr follows the loop
            // order over wordPos.
            wordMan.fillingInWords_Arr = new List<WrodPrefabs>(); //初始化列表
            wordMan.wrodPrefabs_Dir = new Dictionary<string, WrodPrefabs>();

            Dictionary<string, int> fillingInWrodAfter_Arr = new Dictionary<string, int>(); //后续填入等待填入的字的字典
            foreach (var item in wordPos)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    // Each position gets a new Word tile under its grid cell; a crossing cell
                    // appears once in wordPos, so it gets a single tile.
                    Transform trans = wordMan.pos_Arr[item.Value[i].x, item.Value[i].y].transform; //获取当前坐标的物体
                    WrodPrefabs wordOver = GameObject.Instantiate(Resources.Load<GameObject>("Words/Word"), trans).GetComponent<WrodPrefabs>();

                    if (fillingInWord_Arr.ContainsKey(item.Key)) //如果这个key 是等待填入的key
                    {
                        // Only the first position met for a fill-in character becomes the blank
                        // slot; its other positions show the character on plain tiles.
                        if (!fillingInWrodAfter_Arr.ContainsKey(item.Key))
                        {
                            Debug.Log("要填入的字 是 : " + item.Key);
                            WordBG bg = WordBG.Unselected;
                            // The slot chosen for idiom 0 (value 0) starts selected; every other
                            // slot starts unselected.
                            if (fillingInWord_Arr[item.Key] == 0)
                            {
                                bg = WordBG.Selectde;
                                wordMan.selectedWord = wordOver; //选中框
                            }
                            // The slot shows blank text and keeps the character as resultWord,
                            // which OnCliockFillingInWord compares against.
                            wordOver.SetWrodBGOrColor(wordMan, "", WordColor.WRITE, bg, item.Key); //设置填入消除

                            wordMan.fillingInWords_Arr.Add(wordOver);

                            //创建等待填入框中得文字
                            GameObject preWord = GameObject.Instantiate(Resources.Load<GameObject>("Words/Word"), wordMan.onCliockWordBG);
                            // The matching waiting-box tile shows the character in the
                            // OnCliiockWord state, so clicking it tries to fill the selected slot.
                            preWord.GetComponent<WrodPrefabs>().SetWrodBGOrColor(wordMan, item.Key, WordColor.BLACK, WordBG.OnCliiockWord, "");

                            fillingInWrodAfter_Arr.Add(item.Key, 0);
                            continue;
                        }
                        else////如果这个字重复了
                        {
                            wordOver.SetWrodBGOrColor(wordMan, item.Key, WordColor.BLACK, WordBG.Default, item.Key);
                        }
                    }
                    else
                    {
                        //同理
                        wordOver.SetWrodBGOrColor(wordMan, item.Key, WordColor.BLACK, WordBG.Default, item.Key);
                    }
                }
            }
        }

        //获取增量。X轴 //Y轴
        public void GetAddXY(out int xAdd, out int yAdd)
        {
            // -1 picks a random first direction, and each later call flips it. Example: a random 1
            // gives horizontal, then vertical, then horizontal for three idioms.
            switch (dirc)
            {
                case -1:
                    dirc = UnityEngine.Random.Range(0, 2);
                    break;
                case 0:
                    dirc = 1;
                    break;
                case 1:
                    dirc = 0;
                    break;
            }
            if (dirc == 0) //竖列
            {
                xAdd = 0;
                yAdd = -1;
                return;
            }
            xAdd = 1;
            yAdd = 0; //横着
        }

        /// <summary>
        /// 检测这个传入的数组，和当前的数组是否有匹配的字符， 如果有， 返回匹配的字符的index，
        /// </summary>
        /// <param name="wordArr"></param>
        /// <returns></returns>
        public int WeatherExistDic(List<string> wordArr)
        {
            // Scans in idiom order and returns the first index whose character is already on the
            // grid. It returns -1 when none is, as for the first idiom, because wordPos starts
            // empty.
            for (int i = 0; i < wordArr.Count; i++)
            {
                if (wordPos.ContainsKey(wordArr[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取关卡的成语列表，随机的声称第一个关卡！
        /// </summary>
        public void GetPhraseList()
        {
            wordList = new List<List<string>>();


            List<string> levelIdioms;

            //这里是判断关卡是否大于配置表的关卡数，如果大于，那么就是用取模 重复关卡
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum >= wordMan.levelData.level.Count)
            {
                // Example: with 30 levels in the table, LevelCurrentNum 32 plays level index 2.
                int levelIndex = SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum % wordMan.levelData.level.Count;
                Debug.Log("列表关卡是 :" + levelIndex);
                levelIdioms = wordMan.levelData.level[levelIndex];
            }
            else
            {
                levelIdioms = wordMan.levelData.level[SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum];
            }

            for (int i = 0; i < levelIdioms.Count; i++)
            {
                List<string> characters = new List<string>();
                // The pattern "." matches one UTF-16 char other than a newline, so each idiom
                // string is split into single characters.
                Regex reg = new Regex(".");

                for (int j = 0; j < reg.Matches(levelIdioms[i]).Count; j++)
                {
                    characters.Add(reg.Matches(levelIdioms[i])[j].ToString());
                }

                wordList.Add(characters);
            }

            //保存，项目后面，判断正确的时候将提示框的正确答案数值位置返回0，字段 ，判断，如果等于0，那就是正确
            wordMan.wordPhraseList_Arr = wordList;

            // Fill-in characters can only be chosen once wordList is built.
            GetfillingInWord();
        }

        /// <summary>
        /// 这里是保存声称的，等待移动的字
        /// </summary>
        public void GetfillingInWord()
        {
            // One fill-in character per idiom, keyed by the character with the idiom index as
            // value, so no two idioms share a blank character.
            fillingInWord_Arr = new Dictionary<string, int>();
            for (int i = 0; i < wordList.Count; i++) //大List的i元素, 词语索引
            {
                FindDifferentWord(i);
            }
        }

        /// <summary>
        /// 如果和前面的词组有相同的字，那么新的填入字就不会重复，如果重复或没有任何字，那么继续随机
        /// </summary>
        /// <param name="idiomIndex"></param>
        public void FindDifferentWord(int idiomIndex) //List Index
        {
            // Draws a random character index and, on a clash with an already chosen character,
            // recurses to draw again; so each idiom needs at least one character not chosen by an
            // earlier idiom.
            int num = UnityEngine.Random.Range(0, wordList[idiomIndex].Count); //保存第idiomIndex个词组的随机的一个String

            if (!fillingInWord_Arr.ContainsKey(wordList[idiomIndex][num])) //如果 word这个key不存在， 那么就找到唯一的 填入字
            {
                fillingInWord_Arr.Add(wordList[idiomIndex][num], idiomIndex); //保存定义填入的字
            }
            else
            {
                FindDifferentWord(idiomIndex); //有同样的字则重新找到
            }
        }
    }
}
