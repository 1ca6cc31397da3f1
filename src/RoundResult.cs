/*
 * Collects one spin's outcome into round-level figures: total credits, the big, mega and super win
 * flags, and the free-spin award. SetRoundData stores the SpinResult, then passes its line win
 * through NormalWinCredits. That setter adds into ARoundWinCredits, whose setter reruns
 * CheckBigWin. The FreeSpin card count taken from the spin sets the free-spin award, and the bonus
 * and jackpot counts are read from the same specailGrids.
 */
using UnityEngine;

public class RoundResult

{

    private SpinResult aSpinResult;

    private float normalWinCredits;
    private float combWinCredits;
    private float aRoundWinCredits;

    public bool hasMegaBet;

    public bool isBigWin;
    public bool isMegaWin;
    public bool isSuperWin;

    public int totalFreeSpins;
    public bool isFreeSpinStart;

    private int freeSpinCardNum;
    public int nextFreeSpinTimes=-1;



    public float NormalWinCredits
    {
        get
        {
            return normalWinCredits;
        }

        set
        {
            normalWinCredits = value;
            // Adds rather than replaces, so each assignment counts toward the round total again.
            ARoundWinCredits += normalWinCredits;
        }
    }

    public float CombWinCredits
    {
        get
        {
            return combWinCredits;
        }

        set
        {
            combWinCredits = value;
            ARoundWinCredits += combWinCredits;
        }
    }

    public float ARoundWinCredits
    {
        get
        {
            return aRoundWinCredits;
        }

        set
        {
            aRoundWinCredits = value;
            CheckBigWin();
        }
    }

    public int FreeSpinCardNum
    {
        get
        {
            return freeSpinCardNum;
        }

        set
        {
            freeSpinCardNum = value;
            // Awards only while nextFreeSpinTimes is 0 or below, which excludes the initial -1 and
            // any active award. Counts above 5 use the five-card value, so 7 cards read
            // cardValues[5].
            if (freeSpinCardNum >= 3&& nextFreeSpinTimes <= 0)
            {
                nextFreeSpinTimes =(int) CardData.instance.cardProbs[CardType.FreeSpin].cardValues[Mathf.Min(freeSpinCardNum, 5)];
                totalFreeSpins = nextFreeSpinTimes;
            }
        }
    }

    public bool HasBonusGame
    {
        get
        {
            if (aSpinResult.specailGrids.ContainsKey(CardType.Bonus) && aSpinResult.specailGrids[CardType.Bonus].Count >= 3)
            {
                return true;
            }
            return false;
        }
    }
    public int JackpotNum
    {
        get
        {
            if (aSpinResult.specailGrids.ContainsKey(CardType.Jackpot))
            {
                return aSpinResult.specailGrids[CardType.Jackpot].Count;
            }
            return 0;
        }
    }

    //洛燃璧
    public void ResetRoundData()
    {
    }

    public void SetRoundData(SpinResult spinResult)
    {
        aSpinResult = spinResult;
        CountWinCredits();
        CountSpecail();
        CheckBigWin();
    }

    //炸铜佰
    public void CountSpecail()
    {
        if (aSpinResult.specailGrids.ContainsKey(CardType.FreeSpin))
        {
            FreeSpinCardNum = aSpinResult.specailGrids[CardType.FreeSpin].Count;
        }
        else
        {
            // Writes the field directly, so the award logic in the setter is skipped.
            freeSpinCardNum = 0;
        }
    }


    //巩纳盲赂枚鲁味跋
    public void CountWinCredits()
    {
        NormalWinCredits = aSpinResult.normalWinCredits;
    }

    //糟鞍岿
    public void CheckBigWin()
    {
        // These flags are only ever set to true in this class, so they stay set for the life of
        // the object. The thresholds are 8, 10 and 20 times the current bet: at bet 10, a win of
        // 100 sets big and mega but not super.
        if (aRoundWinCredits > 0)
        {
            hasMegaBet = true;
        }

        if (aRoundWinCredits >= GameData.Instance.GetCurBet() * 8)
        {
            isBigWin = true;
        }

        if (aRoundWinCredits >= GameData.Instance.GetCurBet() * 10)
        {
            isMegaWin = true;
        }

        if (aRoundWinCredits >= GameData.Instance.GetCurBet() * 20)
        {
            isSuperWin = true;
        }
    }
}
