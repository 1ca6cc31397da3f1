/*
 * Jackpot pools, one for each jackpotCount from 3 to 11, each an AJackpotItem whose accumulated
 * amount is kept in a keyed SFloat. The singleton fills the pool table in Init. SetAllJackpot adds
 * a share of a round's bet to every pool, and GetJackpot reports a pool's accumulated amount plus
 * the current bet times that pool's base reward.
 */
using System.Collections.Generic;
using UnityEngine;

public class JackpotData
{
    private static JackpotData _instance;

    /// <summary>
    /// Keyed by jackpotCount, which AJackpotItemView looks up through myJackpotCount.
    /// </summary>
    private Dictionary<int, AJackpotItem> jackpotRewardsPool = new Dictionary<int, AJackpotItem>();

    public static JackpotData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new JackpotData();
                _instance.Init();
            }
            return _instance;
        }
    }

    void GetConfig()
    {

    }

    public void Init()
    {
        // This value goes into each item's storage key, so accumulated amounts are kept apart for
        // each value of it.
        var curLevel = GameManager.instance.curPlayLevel;

        // Clearing first lets Init run again without Add throwing on duplicate keys;
        // JackpotView.Init calls it after the getter already has.
        jackpotRewardsPool.Clear();
        jackpotRewardsPool.Add(3, new AJackpotItem(curLevel, 3, 10, 0.02f, 0));
        jackpotRewardsPool.Add(4, new AJackpotItem(curLevel, 4, 50, 0.03f,0));
        jackpotRewardsPool.Add(5, new AJackpotItem(curLevel, 5, 100, 0.04f, 0));
        jackpotRewardsPool.Add(6, new AJackpotItem(curLevel, 6, 500,0.04f, 0));
        jackpotRewardsPool.Add(7, new AJackpotItem(curLevel, 7, 1000,0.05f, 0));
        jackpotRewardsPool.Add(8, new AJackpotItem(curLevel, 8, 2000, 0.05f,0));
        jackpotRewardsPool.Add(9, new AJackpotItem(curLevel, 9, 5000, 0.05f,0));
        jackpotRewardsPool.Add(10, new AJackpotItem(curLevel, 10, 10000, 0.05f,0));
        jackpotRewardsPool.Add(11, new AJackpotItem(curLevel, 11, 100000, 0.05f, 0));
       
    }

    public void ResetLevelJackpot()
    {
        // Replaces the singleton with a fresh one; the object this is called on is left unchanged.
        _instance = new JackpotData();
        _instance.Init();
    }

    #region Reward
    public float GetJackpot(int jackpotCount)
    {
        if (jackpotRewardsPool.ContainsKey(jackpotCount))
        {
            return jackpotRewardsPool[jackpotCount].GetCurBetReward();
        }
        // Counts without a pool give 0.
        return 0;
    }
    #endregion

    public void SetAllJackpot(float bet)
    {
        foreach(var item in jackpotRewardsPool)
        {
            // Example: a bet of 100 adds 2 to the count-3 pool (0.02) and 5 to the count-11 pool
            // (0.05).
            item.Value.SetReward(bet);
        }
    }
}

public class AJackpotItem
{
    public int jackpotLevel;
    public int jackpotCount;
    public float baseJackpotReward;
    public float jackpotAddBet;

    public SFloat curJackpotReward;//当前的
    public float maxJackpotReward;

    string jackpotStr = string.Empty;

    public AJackpotItem(int level, int count, float baseReward, float addBet, float maxReward)
    {
        jackpotLevel = level;
        jackpotCount = count;
        // Example key for level 4 and count 3: "JackpotData_AJackpot4_3".
        jackpotStr = "JackpotData_AJackpot" + jackpotLevel + "_" + jackpotCount;
        baseJackpotReward = baseReward;
        jackpotAddBet = addBet;
        curJackpotReward = new SFloat(jackpotStr, 0);
    }

    public float GetReward()
    {
        // A fifth of the accumulated amount, leaving out the bet-based part.
        return curJackpotReward.data * 0.2f;
    }

    public float GetCurBetReward()
    {
        // Example: accumulated 2, bet 100 and base 10 give 1002.
        return curJackpotReward.data + GameData.Instance.GetCurBet() * baseJackpotReward;
    }

    public void SubReward(float value)
    {
        curJackpotReward.data -= value;
        // The result never drops below the base reward, even when value exceeds the accumulated
        // amount.
        curJackpotReward.data = Mathf.Max(curJackpotReward.data, baseJackpotReward);
    }

    public void SetReward(float bet)
    {
        curJackpotReward.data += bet * jackpotAddBet;
    }
}
