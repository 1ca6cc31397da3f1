using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening;
///<summary>
///BonusGame icon
/// </summary>
public class BonusGame_ChooseApple : AMiniGame
{

    /// <summary>
    /// This is a Resources path, relative to a Resources folder.
    /// </summary>
    public static string viewPath = "BonusGame_ChooseApple/BonusGame_ChooseApple";


    /// <summary>
    /// 可能的选择倍数 除了最后一个倍数 其他的数据都不用
    /// 经确认 取消用数据决定倍数的模式
    /// </summary>
    /// <value>The values.</value>
    public List<float> allBets = new List<float>();

   

    // Use this for initialization
    void Start()
    {
        foreach (Button apple in GetComponentsInChildren<Button>())
        {
            apple.onClick.AddListener(PLayGame);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// startBet, bonusCount and endAction are handed to MiniGameView, which creates the view.
    /// </summary>
    public static BonusGame_ChooseApple Show(float startBet, int bonusCount, Action<float> endAction)
    {
        BonusGame_ChooseApple view = MiniGameView.instance.ShowAMiniGame<BonusGame_ChooseApple>(viewPath, startBet, bonusCount, endAction);
        return view;
    }
    public void PLayGame()
    {
        totalWinCoins = startBet * allBets[allBets.Count - 1];
        GameData.Instance.WinCoins(totalWinCoins);
        GameOver();
    }
}
