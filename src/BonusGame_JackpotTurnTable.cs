/*
 * A prize-wheel mini-game. A spin picks a random segment, reads that segment's multiplier from its
 * text label and rotates the wheel so it lands on that segment. When the tween ends, it credits
 * the multiplier times the starting bet and ends the game. Show opens the game through
 * MiniGameView, passing the bet, the remaining count and the end callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 积分转盘小游戏类
/// </summary>
public class BonusGame_JackpotTurnTable : AMiniGame
{
    public static string viewPath = "BonusGame_JackpotTurnTable/BonusGame_JackpotTurnTable";
    public Dictionary<int,Action> resultActions = new Dictionary<int, Action>();
    public Button spinButton;
    public Transform turntableTrans;
    public Transform resultsTrans;
    public List<Text> resultsTexts;
    public int resultValue;
    private int valuesLen;
    
	// Use this for initialization
	void Start ()
	{
	    spinButton.onClick.AddListener(ClickSpin);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    /// <summary>
    /// 显示积分转盘小游戏
    /// </summary>
    /// <param name="startBet">比赛初始投注</param>
    /// <param name="bonusCount">游戏剩余次数</param>
    /// <param name="endAction">对游戏结束时候的处理,包括额外积分</param>
    /// <returns></returns>
    public static BonusGame_JackpotTurnTable Show(float startBet,int bonusCount,Action<float> endAction)
    {
        BonusGame_JackpotTurnTable item = MiniGameView.instance.ShowAMiniGame<BonusGame_JackpotTurnTable>(viewPath, startBet, bonusCount, endAction);
        return item;
    }

    public override void Init()
    {
        base.Init();
        // The index in this list doubles as the segment index in the spin angle math, so the order
        // of the child labels must follow the wheel's layout.
        resultsTexts = new List<Text>(resultsTrans.GetComponentsInChildren<Text>());

    }

    public void ClickSpin()
    {
        // Disabling the button blocks a second spin while the tween runs; nothing here turns it
        // back on.
        spinButton.enabled = false;
        // Each part is switched off and back on so its effects restart from the beginning.
        turntableTrans.Find("spinPart1").gameObject.SetActive(false);
        turntableTrans.Find("spinPart1").gameObject.SetActive(true);
        turntableTrans.Find("spinPart2").gameObject.SetActive(false);
        turntableTrans.Find("spinPart2").gameObject.SetActive(true);
        transform.Find("spinPart").gameObject.SetActive(false);
        transform.Find("spinPart").gameObject.SetActive(true);
        
        
        int len = resultsTexts.Count;
        int result = UnityEngine.Random.Range(0,len);
        // int.Parse throws if the chosen label is not a plain integer.
        resultValue = int.Parse(resultsTexts[result].text);
        float angle = 360f/len;
        // 3600 is ten full turns. For example, len 8 gives 45° per segment, and result 2 gives
        // -(3600+90+90) = -3780, jittered by ±14°.
        float toAngle = -(3600 + angle * result + 90) + UnityEngine.Random.Range(-14f,14f);
        
        float randomX = UnityEngine.Random.Range(-0.3f,0.3f);
        
        // The extra -720 adds two more turns, giving -4500 for that example. FastBeyond360 keeps
        // every turn instead of taking the shortest path.
        turntableTrans.DOLocalRotate(new Vector3(0,0,toAngle - 720),10,RotateMode.FastBeyond360)
            .SetEase(Ease.OutBack,randomX,4)
            .OnComplete(ShowResult);

    }

    void ShowResult()
    {
        // For example, a label of 5 with a startBet of 2 pays 10.
        totalWinCoins = resultValue * startBet;
        GameData.Instance.WinCoins(totalWinCoins);
        GameOver();
    }

}
