/*
 * Treasure-chest bonus game: the player opens up to maxBoxCount chests, and each one pays startBet
 * times a random 2 to 7. Show loads it into MiniGameView and sets the bet, the box count and the
 * end callback. Start gives each child button a click handler and a zero entry in boxValues. After
 * the last allowed pick, ShowAllBox reveals unpaid values at 2.5 s and GameOver runs the callback
 * and destroys the view at 5 s.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class QuickBonus_BaoXiang : MonoBehaviour
{
    private List<Button> boxList = new List<Button>();

    private Dictionary<Button, float> boxValues = new Dictionary<Button, float>();

    public const string viewPath = "BonusGame_GoldBox/BonusGame_GoldBox";

    public GameObject winAnm; 
    public Text winText;

    public GameObject boxs;

    private float startBet;

    public float totalWin;

    /// <summary>
    /// Range only limits the Inspector; Show writes boxCount without a check.
    /// </summary>
    [Range(1, 3)]
    public int maxBoxCount = 3;
    private int hasOpenBox = 0;

    public Action endAction;

    public string openClip;
    public Sprite closeSpi;
    public Sprite openSpi;

    // Use this for initialization
    void Start()
    {
        boxList = new List<Button>(boxs.GetComponentsInChildren<Button>());

        for (int i = 0; i < boxList.Count; i++)
        {
            var j = i;
            // j copies i so each lambda keeps its own index rather than the loop's final value.
            boxList[i].onClick.AddListener(() => { ClickABox(j); });

            if (!boxValues.ContainsKey(boxList[i]))
            {
                boxValues.Add(boxList[i], 0);
            }
        }
    }

    /// <summary>
    /// 玩家共获得的金币
    /// </summary>
    /// <param name="value"></param>
    /// <param name="boxCount"></param>
    /// <param name="endAct"></param>
    public static QuickBonus_BaoXiang Show( float value,int boxCount, Action endAct)
    {
        // Start has not run yet, so boxList is still empty here; clicks work only after Unity
        // calls Start.
        var game = MiniGameView.instance.LoadMiniGame<QuickBonus_BaoXiang>(viewPath, 0.5f);
        game.startBet = value;
        game.maxBoxCount = boxCount;
        game.Init();

        game.endAction = endAct;

        return game;
    }

    void Init()
    {
    }
    /// <summary>
    /// 设置皮肤
    /// </summary>
    /// <param name="openClip"></param>
    /// <param name="closeSpi"></param>
    /// <param name="openSpi"></param>
    public void SetSkin(string openClip, Sprite closeSpi, Sprite openSpi)
    {
        this.openClip = openClip;
        this.closeSpi = closeSpi;
        this.openSpi = openSpi;

        var btns = boxs.GetComponentsInChildren<Button>();

        foreach (var btn in btns)
        {
            btn.GetComponent<Image>().sprite = closeSpi;
        }
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="key"></param>
    public void ClickABox(int key)
    {
        // Once maxBoxCount boxes are open, further clicks open nothing until the game closes.
        if (hasOpenBox >= maxBoxCount)
        {
            return;
        }
        Sound.instances.PlayEffect(openClip);

        if (openSpi != null)
            boxList[key].GetComponent<Image>().sprite = openSpi;

        // Integer Random.Range excludes the upper bound, so the multiplier is 2 to 7: a bet of
        // 1000 wins 2000 to 7000.
        var mulit = UnityEngine.Random.Range(2, 8);
        var winValue = startBet * mulit;

        //记录下赢的额度
        boxValues[boxList[key]] = winValue;

        GameData.Instance.WinCoins(winValue);

        AnmCoin.ShowAnm(winValue, boxList[key].transform.position, LevelUIView.instance.topTotalCreditsPos, true);

        hasOpenBox += 1;
        CreateAWinText(boxList[key]);
        // Disabling the Button component rather than the object blocks further clicks while the
        // box stays visible.
        boxList[key].enabled = false;

        if (hasOpenBox >= maxBoxCount)
        {
            // Invoke looks methods up by name, so renaming ShowAllBox or GameOver breaks the end
            // sequence without a compile error.
            Invoke("ShowAllBox", 2.5f);
            Invoke("GameOver", 5f);
        }
    }

    public void ShowAllBox()
    {
        foreach (var btn in boxList)
        {
            if (boxValues.ContainsKey(btn))
            {
                if (boxValues[btn] < 0.1f)
                {
                    // These revealed values are displayed but never passed to WinCoins.
                    var mulit = UnityEngine.Random.Range(2, 8);
                    var winValue = startBet * mulit;
                    boxValues[btn] = winValue;
                    if (openSpi != null)
                        btn.GetComponent<Image>().sprite = openSpi;
                    CreateAWinText(btn);
                    btn.enabled = false;
                }
            }
        }
    }

    public void CreateAWinText(Button btn)
    {
        if (boxValues.ContainsKey(btn))
        {
            var value = boxValues[btn];

            // Clones the hidden winText template under the box, centres it, and shows the value
            // through ToKilo.
            var text = Instantiate(winText, btn.transform,false);
            text.gameObject.SetActive(true);
            text.transform.localPosition = Vector3.zero;
            text.text = value.ToKilo();
        }
    }

    //结束游戏
    public void GameOver()
    {
        if (endAction != null)
            endAction();

        MiniGameView.instance.CloseMask();
        Destroy(this.gameObject);
    }
}
