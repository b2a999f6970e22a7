/*
 * Loads the level table from a JSON text resource and defines the tile used for both grid cells
 * and waiting-box characters. Each WrodPrefabs tile keeps its shown character in currentWord, its
 * answer in resultWord and its look in wordCurrentyState, and loads its background sprite by the
 * state's name. Clicking a waiting-box tile compares its character with the selected slot's
 * answer. A match marks the slot Right, plays wordOK on any idiom this completes and moves
 * selection to the next unfilled slot. A miss marks the slot Error.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
/// <summary>
/// 猜诗词游戏配置表
/// </summary>
public class CYLevelData
{
    /// <summary>
    /// 获取所有的配置的数据，缓存配置表
    /// </summary>
    /// <returns></returns>
    public static JsonLevelData GetAllLevelData()
    {
        // Loads the "Json/level" TextAsset and parses it on every call; the text's top level must
        // be an object with a level array of string arrays.
        return JsonMapper.ToObject<JsonLevelData>(Resources.Load("Json/level").ToString());
    }
}

//成语关卡Json
public class JsonLevelData
{
    /// <summary>
    /// level[n] holds level n's idioms, each a whole string that GetPhraseList splits into
    /// characters.
    /// </summary>
    public List<List<string>> level;

    public JsonLevelData()
    {
        level = new List<List<string>>();
    }
}




public class WrodPrefabs : MonoBehaviour
{
    /// <summary>
    /// Right is final: both SetWrodBGOrColor overloads return early once a tile is in this state.
    /// </summary>
    public WordBG wordCurrentyState;//当前字的状态
    public Button selectedButton;
    public Text wordText; //字符文本
    public Image bgImage;
    /// <summary>
    /// Answer character for a blank slot, compared with a waiting tile's currentWord on each fill.
    /// </summary>
    public string resultWord;
    /// <summary>
    /// Set only by the five-argument SetWrodBGOrColor, so clicks need that overload to have run on
    /// this tile first.
    /// </summary>
    private WordGameManager wordMan;

    public Animator animationWord;//动画

    private void Start()
    {
        selectedButton.onClick.AddListener(delegate ()
        {
            switch (wordCurrentyState)
            {
                // Default and Right tiles disable their own button on a click.
                case WordBG.Default:
                    selectedButton.enabled = false;
                    break;
                case WordBG.Unselected: ////前面点击的框 ，前面框变成取消，当前框变成选中
                    SetUnSelectdeThis();
                    SetSelectdeThis();
                    break;
                case WordBG.Selectde:
                    break;
                // An Error slot becomes the selected slot again, with its wrong character cleared.
                case WordBG.Error:
                    SetUnSelectdeThis();
                    wordMan.selectedWord = this;
                    SetWrodBGOrColor("", WordColor.BLACK, WordBG.Selectde); 
                    break;
                case WordBG.Right:
                    selectedButton.enabled = false;
                    break;
                case WordBG.OnCliiockWord:
                    OnCliockFillingInWord();
                    break;
            }
        });
    }

    /// <summary>
    /// 设置字符差异
    /// </summary>
    /// <param name="_wordMan"></param>
    /// <param name="word">要设置的字</param>
    /// <param name="color">颜色</param>
    /// <param name="bgName">背景Enum</param>
    public void SetWrodBGOrColor(WordGameManager _wordMan, string word, WordColor color, WordBG bgName, string result = "" /*声称的字*/)
    {
        if (wordCurrentyState == WordBG.Right)
        {
            //如果是正确的， 就直接跳出去 ， 防止接下来设置脸色ff
            return;
        }

        currentWord = word;
        // The character is wrapped in rich-text color and bold tags: BLACK gives black, and any
        // other color gives white.
        if (color == WordColor.BLACK)
        {
            wordText.text = "<color=#000000><b>" + word + "</b></color>";
        }
        else
        {
            wordText.text = "<color=#FFFFFF><b>" + word + "</b></color>";
        }

        // An empty result leaves resultWord unchanged, so waiting tiles created with "" keep
        // whatever resultWord they had.
        if (result != "")
        {
            resultWord = result;
        }

        wordMan = _wordMan;
        if (bgName == WordBG.Default || bgName == WordBG.Right)
        {
            selectedButton.enabled = false;
        }
        wordCurrentyState = bgName;
        // The sprite path is built from the enum name, so a sprite named after each used WordBG
        // state is expected under WoridBG in Resources.
        bgImage.sprite = Resources.Load<Sprite>(string.Format("WoridBG/{0}", bgName));
    }

    /// <summary>
    /// 设置字符差异
    /// </summary>
    /// <param name="word">要设置的字</param>
    /// <param name="color">颜色</param>
    /// <param name="bgName">背景Enum</param>
    public void SetWrodBGOrColor(string word, WordColor color, WordBG bgName)
    {
        if (wordCurrentyState == WordBG.Right)
        {
            //如果是正确的， 就直接跳出去 ， 防止接下来设置脸色ff
            return;
        }

        // Unlike the five-argument overload, this one leaves resultWord and wordMan as they are.
        currentWord = word;
        if (color == WordColor.BLACK)
        {
            wordText.text = "<color=#000000><b>" + word + "</b></color>";
        }
        else
        {
            wordText.text = "<color=#FFFFFF><b>" + word + "</b></color>";
        }

        if (bgName == WordBG.Default || bgName == WordBG.Right)
        {
            selectedButton.enabled = false;
        }
        wordCurrentyState = bgName;
        bgImage.sprite = Resources.Load<Sprite>(string.Format("WoridBG/{0}", bgName));
    }

    /// <summary>
    /// 设置当前选择的对象
    /// </summary>
    public void SetSelectdeThis()
    {
        // Setting selectedWord makes this tile the target of the next fill.
        wordMan.selectedWord = this;
        SetWrodBGOrColor(currentWord, WordColor.BLACK, WordBG.Selectde);
    }


    /// <summary>
    /// 设置取消的对象
    /// </summary>
    public void SetUnSelectdeThis()
    {
        // Only a slot still in Selectde is reverted to Unselected; an Error slot keeps its look.
        if (wordMan.selectedWord.wordCurrentyState == WordBG.Selectde)//如果是选中
        {
            wordMan.selectedWord.SetWrodBGOrColor(wordMan.selectedWord.currentWord, WordColor.BLACK, WordBG.Unselected);
        }
    }

    /// <summary>
    /// Shown character; it is empty on a blank slot until a correct fill writes the answer.
    /// </summary>
    public string currentWord = "";

    /// <summary>
    /// 某一个空格对应的文字正确
    /// </summary>
    public void SetFillingInWords()
    {
        // The slot is added to wordIsOK before selection moves on, so the scan below skips the
        // slot just filled.
        wordMan.wordIsOK.Add(wordMan.selectedWord, 0);
        wordMan.selectedWord = null; // 单机选择那个，是正确的

        //循环检测
        for (int i = 0; i < wordMan.fillingInWords_Arr.Count; i++)//正确的时候， 在id的顺序里找到，比较之前的字典的物体 ，返回第一个能填补n的物体
        {
            if (!wordMan.wordIsOK.ContainsKey(wordMan.fillingInWords_Arr[i]))
            {
                wordMan.selectedWord = wordMan.fillingInWords_Arr[i]; //设置下一个字
                break;
            }
        }

        //算出当前的行数和宽度来找到成语具体的行数
        //关卡成功的时候
        if (wordMan.selectedWord == null)
        {
            //显示动画
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.LevelOverEffect);
            wordMan.GameOver();
            return;
        }
        else
        {
            Debug.Log("切换下一个字 执行了几遍 " );
            wordMan.selectedWord.SetWrodBGOrColor(wordMan.selectedWord.currentWord, WordColor.BLACK, WordBG.Selectde); //之前的那个字变成黑色
        }
        // The used waiting tile is removed here only when another slot remains.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 在点击含字的方框 填入数值
    /// 1.点击空格中的字和当前字进行比较，错了返回红色框
    /// 2.对了变颜色，先不销毁
    /// 3.检测整个成语，填完或直接销毁
    /// 4.播放一段时间后销毁
    /// </summary>
    public void OnCliockFillingInWord()
    {
        // This is the clicked waiting tile; its character is compared with the selected slot's
        // answer.
        if (currentWord == wordMan.selectedWord.resultWord) //和当前字匹配
        {
            wordMan.selectedWord.SetWrodBGOrColor(currentWord, WordColor.WRITE, WordBG.Right); //如果是正确的，那么就高亮， 所有关于高亮的地方，都要严格排查

            //检测方法.检测所有成语是否正确
            for (int i = 0; i < wordMan.leve.preListPos.Count; i++)
            {
                bool isCorrect = true; //假设当前成语进行检测

                List<WrodPrefabs> wrodPrefabs = new List<WrodPrefabs>();

                for (int j = 0; j < wordMan.leve.preListPos[i].Count; j++)
                {
                    WoredPostion postion = wordMan.leve.preListPos[i][j];//成语的每个位置

                    wrodPrefabs.Add(wordMan.pos_Arr[postion.x, postion.y].transform.GetChild(0).GetComponent<WrodPrefabs>());
                }
                string str = "";
                for (int j = 0; j < wrodPrefabs.Count; j++) //检测当前成语的当前状态是否正确
                {
                    str += wrodPrefabs[j].currentWord;
                    // A blank slot has an empty currentWord until it is filled, so any unfilled
                    // slot makes its idiom incorrect.
                    if (wrodPrefabs[j].currentWord != wrodPrefabs[j].resultWord)
                    {
                        isCorrect = false; //如果有词不正确 ， 那么成语必不正确,接下来的 节点不用检测
                    }
                }

                Debug.Log($"当前成语是 {wrodPrefabs.Count} :" + str);
                // An idiom made fully correct by this fill plays wordOK on every cell; idioms
                // completed before do not play it again, and cells already Right keep their style.
                if (isCorrect && wrodPrefabs.Contains(wordMan.selectedWord))//整个成语填入是正确的情况下
                {
                    for (int j = 0; j < wrodPrefabs.Count; j++)
                    {
                        WrodPrefabs word = wrodPrefabs[j];
                        word.SetWrodBGOrColor(word.currentWord, WordColor.WRITE, WordBG.Right);
                        word.animationWord.SetTrigger("wordOK");
                    }
                }
            }
            // Runs after the idiom check so that the slot just filled is still selectedWord while
            // the check runs.
            SetFillingInWords();
        }
        else //不匹配
        {
            // A miss leaves the slot selected, in Error and showing the wrong character, so the
            // next waiting tile is checked against the same answer.
            wordMan.selectedWord.SetWrodBGOrColor(currentWord, WordColor.BLACK, WordBG.Error); //点击错误的地方
        }
    }
}
