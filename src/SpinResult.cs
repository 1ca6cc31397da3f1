/*
 * Builds and evaluates one spin. SetAllChooseType runs the win-rate control, then fills a weighted
 * pool with each card type whose roll passes, repeated cardNumInPool times. SetResult draws every
 * card's type from that pool and swaps in a random normal type where the drawn type is barred from
 * the card's group. CheckResult records special cards outside group 0 and row 0 and scans every
 * paying line. CountWinCredits prices those lines and adds the AnyPlaceThreeReward and Credits
 * rewards, each scaled by the current bet.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpinResult
{
    //路怠滓
    public bool isWin;

    public bool hasFiveOfAKind;
    //徊籽灭
    public float normalWinCredits;
    //路怠偶
    public float anotherWinCredits;

    //靖牧卤
    private List<CardType> allChooseType = new List<CardType>();

    //驯路刘
    public List<OneLine> winningLines = new List<OneLine>();

    //赴拧路判刘钎份
    public Dictionary<CardType, List<ACard>> specailGrids = new Dictionary<CardType, List<ACard>>();

    public int BonusCardNum
    {
        get
        {
            if (specailGrids.ContainsKey(CardType.Bonus))
            {
                return specailGrids[CardType.Bonus].Count;
            }
            return 0;
        }
    }

    public int JackpotCardNum
    {
        get
        {
            if (specailGrids.ContainsKey(CardType.Jackpot))
            {
                return specailGrids[CardType.Jackpot].Count;
            }
            return 0;
        }
    }

    public int FreeSpinCardNum
    {
        get
        {
            if (specailGrids.ContainsKey(CardType.FreeSpin))
            {
                return specailGrids[CardType.FreeSpin].Count;
            }
            return 0;
        }
    }

    /// <summary>
    /// 什么牌要有 怎么有 范围
    /// </summary>
    public void SetAllChooseType()
    {
        // Runs first, so the level's win-chance changes apply before this spin's pool is built.
        ProbtyManager.ProbtyCTL();
        allChooseType.Clear();

        foreach (ACardProb item in CardData.instance.cardProbList)
        {
            if (BaseLevel.instance.isFreeSpining)
            {
                // curSpinProbty is reassigned every spin from freeSpinProbty or normalSpinProbty,
                // depending on whether free spins are running.
                item.curSpinProbty = item.freeSpinProbty;
            }
            else
            {
                item.curSpinProbty = item.normalSpinProbty;
            }

            if (item.curSpinProbty.ToProbty())
            {
                // A type with cardNumInPool 3 is added three times, so it is drawn three times as
                // often as a type with 1.
                for (int i = 0; i < item.cardNumInPool; i++)
                {
                    allChooseType.Add(item.cardType);
                }
            }
        }
    }

    //赂枚
    public CardType ChooseATypeFormPool()
    {
        return allChooseType.GetRandom();
    }

    //姜荐太橙灯卞───
    public void SetCardPool()
    {

    }

    public void SetResult()
    {
        //贸扁拧鲁尉
        specailGrids.Clear();
        foreach (ACard item in Cards.instance.allCards)
        {
            item.cardType = ChooseATypeFormPool();//赂枚
                                                  //卤盲路《鲁鹿陆

            //蕉鲁卤鹿陆路驳
            if (CardData.instance.cardProbs[item.cardType].disAppearGroups.Contains(item.myGroup))
            {
                item.cardType = CardData.GetNormalTypeRandom();
            }
        }
    }
    //鲁尉

    public void CheckResult()
    {
        isWin = false;
        //路怠滓
        foreach (ACard item in Cards.instance.allCards)
        {
            item.IsWin = false;
            //锦赴拧匪···锦路判刘停
            if (CardData.instance.cardProbs[item.cardType].isSpecail && item.myGroup != CardGroup.Group0 && item.myRow != CardRow.Row0)
            {

                if (!specailGrids.ContainsKey(item.cardType))
                {
                    specailGrids.Add(item.cardType, new List<ACard>());
                }
                if (item.myGroup != CardGroup.Group0 && item.myRow != CardRow.Row0)
                {
                    specailGrids[item.cardType].Add(item);
                }
            }
        }


        //路怠滓 ---露旱 索隆拧鲁尉 路刘钎
        winningLines.Clear();
        // Reset here; CountWinCredits sets it when a run of five or more is priced.
        hasFiveOfAKind = false;


        //贸扁拧鲁尉路赂枚钎份路《
        foreach (ACard item in Cards.instance.allCards)
        {
            item.IsWin = false;
        }

        //捋路刘 露赂枚陇枚陇戮虏陆
        winningLines.AddRange(CheckWinningLines(DataSaver_WinLinesOrder.instance.winLines, Cards.instance.maxGroupInt));
    }


    List<OneLine> CheckWinningLines(List<OneLine> allWinningLine, int maxGroup)
    {
        List<OneLine> thisWiningLines = new List<OneLine>();


        int sameCardNum = 1;
        bool hassameCardType = false;
        CardType sameCardType = CardType.Type0;
        foreach (OneLine item in allWinningLine)
        {
            sameCardNum = 1;
            hassameCardType = false;
            sameCardType = CardType.Wild;
            // Groups are read from index 1 up to maxGroup; lineOrder[0] is not used in the scan.
            for (int i = 1; i <= maxGroup; i++)
            {
                // Walks left to right. Wilds extend the run, the first non-Wild fixes the line's
                // type, and a different type ends the run. Wild, A, A, B gives type A with a count
                // of 3; a line of all Wilds keeps the type Wild with a count of maxGroup.
                if (Cards.instance.cards[i, item.lineOrder[i]].cardType == CardType.Wild)
                {
                    sameCardNum = i;
                }
                else
                {
                    if (Cards.instance.cards[i, item.lineOrder[i]].cardType == sameCardType || !hassameCardType)
                    {
                        sameCardType = Cards.instance.cards[i, item.lineOrder[i]].cardType;
                        hassameCardType = true;
                        sameCardNum = i;
                    }
                    else
                    {
                        sameCardNum = i - 1;
                        break;
                    }
                }
            }
            if (sameCardNum >= CardData.instance.cardProbs[sameCardType].minWinNum && !CardData.instance.cardProbs[sameCardType].isSpecail)
            {

                // The line pays only if the type's value at its minimum run length is positive; it
                // is recorded with multiplier 1.
                if (CardData.instance.cardProbs[sameCardType].cardValues[CardData.instance.cardProbs[sameCardType].minWinNum] > 0)
                {
                    isWin = true;

                    thisWiningLines.Add( CopyAline(item.lineOrder, sameCardNum, sameCardType, 1));

                }

            }
        }

        return thisWiningLines;
    }

    public OneLine CopyAline(int[] order, int winNum, CardType winType, float winBet)
    {
        OneLine thisLine = new OneLine();

        //贸扁拧鲁尉路赂枚钎份路《
        for (int j = 0; j < order.Length; j++)
        {
            // order must have at most eight entries, the size of lineOrder.
            thisLine.lineOrder[j] = order[j];
        }

        // Marks the cards in positions 1 through winNum as winning.
        for (int j = 1; j <= winNum; j++)
        {
            SetWinCard(Cards.instance.cards[j, order[j]], true);
        }

        thisLine.lineType = winType;
        thisLine.lineWinNum = winNum;


        //阂媚禄
        thisLine.lineValueBet = winBet;
        return thisLine;
    }

    public void SetWinCard(ACard card, bool isWin)
    {
        card.IsWin = isWin;
    }

    public void CountWinCredits()
    {
        hasFiveOfAKind = false;
        normalWinCredits = 0;
        //写陈鲁尉路
        foreach (OneLine item in winningLines)
        {
            //墨露路刘虏
            item.lineBaseValue = CardData.instance.cardProbs[item.lineType].cardValues[item.lineWinNum];
            normalWinCredits += item.GetLineTotalValue();
            if (item.lineWinNum >= 5)
            {
                hasFiveOfAKind = true;
            }
        }
        // Line totals are per unit of bet: lines worth 5 and 3 at bet 20 give 160.
        normalWinCredits = normalWinCredits * GameData.Instance.GetCurBet();


        //鲁尉廉
        int dayangCardNum = 0;

        #region 炉澜卤鹅
        #region 氓赂枚
        List<ACard> anyPlaceCards = Cards.GetCardNumInGame(CardType.AnyPlaceThreeReward);
        // The count is capped at the number of groups, so 7 such cards on 5 groups read the 5-card
        // value.
        int anyPlaceThreeRowNum = Mathf.Min(anyPlaceCards.Count, Cards.instance.maxGroupInt);
        float anyPlaceThreeWinCredits = (CardData.GetCardValue(CardType.AnyPlaceThreeReward, anyPlaceThreeRowNum)) * GameData.Instance.GetCurBet();
        normalWinCredits += anyPlaceThreeWinCredits;

        if (anyPlaceThreeWinCredits > 0)
        {
            // Every such card is marked as winning whenever this reward is positive.
            anyPlaceCards.ForEach(
       (ACard myCard) =>
                myCard.IsWin = true);
        }
        #endregion
        #endregion


        //撇绝卤鹅
        if (CardData.instance.cardTypeList.Contains(CardType.Credits))
        {
            // Each Credits card in play adds the one-card value: value 2, three cards and bet 10
            // add 60.
            float creditValue = CardData.GetCardValue(CardType.Credits, 1);
            float creditsWinNum = 0;
            foreach (ACard item in Cards.instance.allCardsInGame)
            {
                if (item.cardType == CardType.Credits)
                {
                    creditsWinNum += creditValue;
                }
            }
            creditsWinNum *= GameData.Instance.GetCurBet();
            normalWinCredits += creditsWinNum;
        }



    }

}
