/*
 * Level whose Wild cards carry multipliers that add extra payout. Start attaches a Card9 to every
 * card in play. When a spin result is set, SetWild clears each card's multiplier and, with chance
 * wildProbty, makes the card a Wild worth 1 to 4. After the spin, CheckWinBet sums those
 * multipliers into curTotalWildBet, the multiplier effects play one per second, and GetWinCredits
 * pays the line win plus the line win times that sum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotLevel9 : BaseLevel
{

    public Text curWinBetText;

    public GameObject wildBetAnm;//鲎痔叨鹅

    public float hasWildProbty = 0.2f;//浅绵赂傻雀浚
    private float minHasWildProbty = 0.05f;
    private float maxHasWildProbty = 0.3f;

    public float wildProbty = 0.2f;//碴牡蔷嗡涛该率
    private float minWildProbty = 0.05f;
    private float maxWildProbty = 0.3f;

    public float curTotalWildBet = 1;//浅绵赂傻枚哼滓

    private List<Card9> allCards9 = new List<Card9>();
    private List<Card9> allWildCard9 = new List<Card9>();


    void Start()
    {
        base.Start();
        allCards9.Clear();
        foreach (var item in Cards.instance.allCardsInGame)
        {
            // Cards.instance.allCardsInGame must already be filled here; cards added later get no
            // Card9.
            allCards9.Add(item.gameObject.AddComponent<Card9>());
        }
    }


    public override void SetASpinResult()
    {
        SendMess(LevelSteps.SetSpinResult);
        aSpinResult.SetAllChooseType();
        aSpinResult.SetResult();
        // Runs after SetResult, so the pool draw cannot overwrite the Wilds set here.
        SetWild();
        StartPlaySpinAnm();
    }

    public override void CheckASpinResult()
    {
        SendMess(LevelSteps.CheckSpinResult);
        aSpinResult = new SpinResult();
        aSpinResult.CheckResult();
        aSpinResult.CountWinCredits();
        aRoundReuslt.SetRoundData(aSpinResult);
        // Must run after the result check and before GetWinCredits, which reads curTotalWildBet.
        CheckWinBet();
        StartCoroutine(PlayWildAnm());
        GetWinCredits();
    }


    public override void GetWinCredits()
    {

        aSpinWinCredits = aSpinResult.normalWinCredits;
        // With a line win of 100 and two Wilds worth 2 and 3, the payout is 100 + 100 × 5 = 600.
        // With no Wilds the sum is 0 and only the base 100 is paid.
        aSpinWinCredits += aSpinResult.normalWinCredits * curTotalWildBet;
        aRoundWinCredits += aSpinWinCredits;


        Debug.Log("WinCredits_" + aSpinWinCredits);
        Debug.Log("当前中奖线的数量为" + aSpinResult.winningLines.Count);
        GameData.Instance.WinCoins(aSpinWinCredits);
        PlaySpinWinAnm();
        Messenger.Broadcast(aSpinWinCreditsMessage);
    }

    //庶苯缅鹅
    public override void AddWinProbty()
    {
        base.AddWinProbty();
    }

    //庶苯么鹅
    public override void SubWinProbty()
    {
        base.SubWinProbty();
    }

    private void SetWild()
    {
        foreach (var item in allCards9)
        {
            item.curWildBet = 0;
            if (wildProbty.ToProbty())
            {
                item.myCard.cardType = CardType.Wild;
                // The int overload of Random.Range excludes 5, so the multiplier is 1 to 4.
                item.curWildBet = Random.Range(1, 5);
            }
        }
    }

    private void CheckWinBet()
    {
        allWildCard9.Clear();
        curTotalWildBet = 0;
        foreach (var item in allCards9)
        {
            curTotalWildBet += item.curWildBet;
            if (item.curWildBet > 0)
            {
                allWildCard9.Add(item);
            }
        }
    }

    /// <summary>
    /// Plays one multiplier effect per second; GetWinCredits runs without waiting for it.
    /// </summary>
    IEnumerator PlayWildAnm()
    {
        for (int i = 0; i < allWildCard9.Count; i++)
        {
              allWildCard9[i].PlayWildAnm(wildBetAnm);
            yield return new WaitForSeconds(1f);
        }
    }

}
