/*
 * Prize-box game: a highlight hops over the prize items and then stops on a randomly chosen prize,
 * which is paid when the view closes. Show loads the view, sets the config key, default and bets,
 * and reads the prize and probty lists from remote config. The caller may then choose coins or
 * diamonds with SetWinType. Play picks the winner at once, moves the highlight every 0.2 s, and
 * lands on the winner at 3 s; CloseView pays through CollectBonus.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/**随机盒子表现**/
public class BoxBonusView : MonoBehaviour
{
    public const string viewPath = "Modules/BoxBonusView/BoxBonusView";

    public Button startButton;
    public Button closeButton;
    public GameObject chooseLogo;
    public GameObject winAnm;

    public Transform[] chooseItems;

    private float[] tableValues;
    private float[] probtyValues;
    private string configKey = "BoxBonusConfig";
    /// <summary>
    /// Two lists separated by '|': tableValue[i] is paid when GetRandomKey returns i for the probty
    /// list, so both lists must be the same length, and chooseItems needs at least that many
    /// entries.
    /// </summary>
    private string configdefValue = "tableValue=660|20000|1800|1300|1100|3000|1500|4000|7777,probty=1|2|3|4|5|6|7|8|9";
    private Dictionary<string, string> configDic = new Dictionary<string, string>();

    private int winKey;
    private float winValue;
    private float bet = 1;
    private float vipBet = 1;
    private int winType = 0;

    private bool isChoosing;

    // Use this for initialization
    void Start()
    {
        // Children are looked up by name and replace any Inspector references, so the prefab must
        // contain children named startButton, closeButton, chooseLogo and winAnm.
        startButton = transform.Find("startButton").GetComponent<Button>();
        closeButton = transform.Find("closeButton").GetComponent<Button>();
        chooseLogo = transform.Find("chooseLogo").gameObject;
        winAnm = transform.Find("winAnm").gameObject;

        startButton.onClick.AddListener(Play);
        closeButton.onClick.AddListener(CloseView);
    }

    public static BoxBonusView Show(string key, string def, float bet, float vipBet
        , string path = viewPath)
    {
        var view = TopUI.instance.LoadUI<BoxBonusView>(path, 0.8f);
        view.configKey = key;
        view.configdefValue = def;
        view.bet = bet;
        view.vipBet = vipBet;

        // Config is read here rather than in Start, so the key and default passed to Show take
        // effect.
        view.GetConfig();
        view.Init();

        return view;
    }

    void GetConfig()
    {
        configDic = UnityRemoteConfig.Instance.GetConfigDic(configKey, configdefValue);

        tableValues = configDic.GetFloats("tableValue", string.Empty).ToArray();
        probtyValues = configDic.GetFloats("probty", string.Empty).ToArray();
    }

    void Init()
    {
        
    }

    /// <summary>
    /// 决定是Credits还是diamonds
    /// </summary>
    /// <param name="winType"></param>
    /// <returns></returns>
    public BoxBonusView SetWinType(int winType = 0 )
    {
        // 0 pays through GetCoins, 1 through WinCoins, 10 through GetDiamonds and 11 through
        // WinDiamonds; any other value pays nothing in CollectBonus.
        this.winType = winType;
        return this;
    }

    //开始游戏
    void Play()
    {
        // The winner is fixed before the animation starts, so the hopping highlight has no effect
        // on the result.
        winKey = MyRandom.GetRandomKey(probtyValues);
        winValue = tableValues[winKey];

        //播放动画
        isChoosing = true;
        // The repeat is never cancelled; once isChoosing turns false at 3 s, later ticks return
        // early.
        InvokeRepeating("PalyChooseAnm", 0, 0.2f);
        Invoke("PlayWinAnm", 3);
    }

    void PalyChooseAnm()
    {
        if (!isChoosing)
            return;

        var rdValue = UnityEngine.Random.Range(0, tableValues.Length);

        chooseLogo.transform.position = chooseItems[rdValue].position;
    }

    void PlayWinAnm()
    {
        isChoosing = false;

        var winItem = chooseItems[winKey];

        chooseLogo.transform.position = winItem.position;

        winAnm.transform.position = winItem.position;
        // Off then on restarts the win effect at the chosen item.
        winAnm.SetActive(false);
        winAnm.SetActive(true);
    }

    void CollectBonus()
    {
        var winItem = chooseItems[winKey];

        if (winType == 0)
        {
            GameData.Instance.GetCoins(winValue);

            AnmCoin.instance.ShowCoinAnm(winItem, LobbyView.instance.totalCoinsTextTrans, 30, 3);

        }else if (winType == 1)
        {
            GameData.Instance.WinCoins(winValue);

            AnmCoin.instance.ShowCoinAnm(winItem, LobbyView.instance.totalCoinsTextTrans, 30, 3);

        }else if (winType == 10)
        {
            // Diamond prizes are truncated to int, so 1800 pays 1800 but 7.9 would pay 7.
            GameData.Instance.GetDiamonds((int) winValue);

            AnmCoin.instance.ShowCoinAnm(winItem, LobbyView.instance.totalCoinsTextTrans, 30, 3);

        }else if (winType == 11)
        {
            GameData.Instance.WinDiamonds((int)winValue);

            AnmCoin.instance.ShowCoinAnm(winItem, LobbyView.instance.totalCoinsTextTrans, 30, 3);
        }

    }

    void CloseView()
    {
        // If Play never ran, winValue is still 0, so closing pays 0.
        CollectBonus();
        TopUI.instance.CloseMask();
        Destroy(gameObject);
    }

}
