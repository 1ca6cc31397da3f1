/*
 * Runs a slot level that turns cards into wilds, gives wild cards a fire or frozen effect when the
 * spin animation ends, and multiplies the spin's win by the wild cards' bonuses. Start pairs every
 * grid card with an added Card8, keyed by that card. SetASpinResult starts the spin animation.
 * SpinAnmPlayEnd then calls CheckASpinResult, which calls GetWinCredits. The three chance fields
 * are passed to Extends.ToProbty and moved in fixed steps within bounds by AddWinProbty and
 * SubWinProbty.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SlotLevel8 : BaseLevel
{
    public static SlotLevel8 instance;

    /// <summary>
    /// 机关出现概率
    /// </summary>
    public float frozenProbty;

    public float fireProbty = 1f;

    public float wildProbty = 0.2f;

    /// <summary>
    /// Filled only in Start, so the spin methods' lookups throw if a card in allCardsInGame was not
    /// in the grid.
    /// </summary>
    public Dictionary<ACard, Card8> allCard8Dic = new Dictionary<ACard, Card8>();



    bool hasFire;
    public bool hasFrozen;


    public GameObject beFrezonAnm;
    public GameObject fireAnm;
    public GameObject frozenAnm;


    #region UNITY
    void Awake()
    {
        base.Awake();
        instance = this;
    }
    public override void Start()
    {
        base.Start();

        ACard aCard;
        ACard[,] tempCards = Cards.instance.cards;
        int groupNum = tempCards.GetLength(0);
        int rowNum = tempCards.GetLength(1);
        for (int i = 0; i < groupNum; i++)
        {
            for (int j = 0; j < rowNum; j++)
            {
                aCard = tempCards[i, j];
                Card8 tempCard8 = aCard.gameObject.AddComponent<Card8>();
                // Add throws if the same card appears twice in the grid.
                allCard8Dic.Add(aCard, tempCard8);
            }
        }
    }
    #endregion


    public override void SetASpinResult()
    {
        SendMess(LevelSteps.SetSpinResult);

        aSpinResult.SetAllChooseType();
        aSpinResult.SetResult();

        foreach (var item in Cards.instance.allCardsInGame)
        {
            if (Extends.ToProbty(wildProbty))
            {
                item.cardType = CardType.Wild;
            }

            // A card whose Card8 reports isBeFrozen becomes Wild whatever the wildProbty roll
            // returned.
            if (allCard8Dic[item].isBeFrozen)
            {
                item.cardType = CardType.Wild;
            }
        }

        StartPlaySpinAnm();
    }
    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);

        hasFire = false;
        hasFrozen = false;

        foreach (var item in Cards.instance.allCardsInGame)
        {
            if (item.cardType == CardType.Wild)
            {
                // The frozen roll runs only when the fire roll returns false, so a wild card gets
                // at most one of the two effects per spin.
                if (Extends.ToProbty(fireProbty))
                {
                    allCard8Dic[item].BeFired(fireAnm);

                }
                else if (Extends.ToProbty(frozenProbty))
                {
                    allCard8Dic[item].BeFrozen(frozenAnm);
                }
            }
        }

        CheckASpinResult();
    }
    public override void CheckASpinResult()
    {
        SendMess(LevelSteps.CheckSpinResult);

        // A fresh SpinResult replaces the one built in SetASpinResult before the result is checked
        // and counted.
        aSpinResult = new SpinResult();
        aSpinResult.CheckResult();
        aSpinResult.CountWinCredits();

        aRoundReuslt.SetRoundData(aSpinResult);

        GetWinCredits();
    }
    public override void GetWinCredits()
    {
        aSpinWinCredits = aSpinResult.normalWinCredits;

        // The multiplier is 1 plus the winBet of each Wild card; for example, two wilds with
        // winBet 0.5 each turn 100 normal credits into 200.
        float wildmulti = 1;
        foreach (var m in allCard8Dic)
        {
            if (m.Key.cardType == CardType.Wild)
            {
                wildmulti += m.Value.winBet;
            }
        }
        aSpinWinCredits *= wildmulti;

        aRoundWinCredits += aSpinWinCredits;
        // Writes the multiplied amount back, so later readers of the result see the boosted win.
        aSpinResult.normalWinCredits = aSpinWinCredits;

        GameData.Instance.WinCoins(aSpinWinCredits);

        PlaySpinWinAnm();

        Messenger.Broadcast(aSpinWinCreditsMessage);
    }



    #region ProbtyControl
    public override void AddWinProbty()
    {
        base.AddWinProbty();
        frozenProbty += 0.05f;
        fireProbty -= 0.05f;
        wildProbty += 0.05f;

        // The clamp runs after the step, so wildProbty goes from 0.2 to 0.25, then to 0.3, and
        // then stays at 0.3.
        frozenProbty = Mathf.Min(frozenProbty, 0.3f);
        fireProbty = Mathf.Max(fireProbty, 0.3f);
        wildProbty = Mathf.Min(wildProbty, 0.3f);
    }
    public override void SubWinProbty()
    {
        base.SubWinProbty();
        frozenProbty -= 0.05f;
        fireProbty += 0.05f;
        wildProbty -= 0.05f;

        frozenProbty = Mathf.Max(frozenProbty, 0.1f);
        // fireProbty starts at 1, so the first call gives 1.05, which is clamped to 0.7.
        fireProbty = Mathf.Min(fireProbty, 0.7f);
        wildProbty = Mathf.Max(wildProbty, 0.1f);
    }
    #endregion
}
