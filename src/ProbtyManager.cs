/*
 * Steers per-spin win chances toward a target return ratio. The singleton is built on first
 * access. It reads a '|'-separated list of rates from remote config, expands the list into
 * targetRate indexed by level, and restores CurWinRateBet from PlayerPrefs. ProbtyCTL compares the
 * player's won-to-spent ratio with the target for the current level, then asks the current
 * BaseLevel to add or subtract win chance. The Uni methods are shared versions of those
 * adjustments: they scale per-card spin chances by CurWinRateBet and move the FreeSpin and Wild
 * pool counts within their limits.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ProbtyManager
{
    #region 急
    private static ProbtyManager _instance;
    #endregion

    /// <summary>
    /// 嗝衡坍逝理牧剧洛写腆
    /// </summary>
    public const string configKey = "gameBackRateConfig";
    /// <summary>
    /// 冶铸写腆
    /// </summary>
    public const string defConfig = "backRates=2|0.95|0.95|0.95|0.95|0.95|0.95|0.95|0.95|0.95|0.95|0.95|0.95";

    private float curTargetRollor = 1;
    private float curTrueRollor = 1;
    private float curWinRateBet = 1;

    public int countStep = 100;

    private List<float> targetRate = new List<float>();
    private List<float> backRateConfig=new List<float>();

    public static ProbtyManager Instance
    {
        get
        {


            // GetConfig must run before Init, because Init builds targetRate from backRateConfig.
            if (_instance == null)
            {
                _instance = new ProbtyManager();
                _instance.GetConfig();
                _instance.Init();
            }
            return _instance;
        }
    }

    public float CurTargetRollor
    {
        get
        {
            return curTargetRollor;
        }
    }


    public float CurTrueRollor
    {
        get
        {
            return curTrueRollor;
        }
    }

    public float CurWinRateBet
    {
        get
        {
            return curWinRateBet;
        }

        set
        {
            curWinRateBet = value;
            PlayerPrefs.SetFloat("ProbtyManager_CurWinRateBet", curWinRateBet);
        }
    }

    Dictionary<string, string> configDic = new Dictionary<string, string>();

    //豫散衡坍逝理牧
    private void GetConfig()
    {
        string configStr = string.Empty;
        configDic.Clear();
        configDic = UnityRemoteConfig.Instance.GetConfigDic(configKey, defConfig);
        if (configDic.ContainsKey("backRates"))
        {
            configStr = configDic["backRates"];
        }
        else
        {
            // Used only when the returned config has no backRates key.
            configStr = "2|0.95|0.905|0.905|0.91|0.91|0.91|0.91|0.91|0.91|0.91|0.91|0.91";
        }
        string[] rate = configStr.Split('|');
        backRateConfig.Clear();
        for (int i = 0; i < rate.Length; i++)
        {
            // InvariantCulture makes '.' the decimal separator on every device locale; any
            // non-numeric entry makes float.Parse throw.
            backRateConfig.Add(float.Parse(rate[i], CultureInfo.InvariantCulture));
        }
    }

    private void Init()
    {
        curWinRateBet = PlayerPrefs.GetFloat("ProbtyManager_CurWinRateBet",1);
        // Each configured rate fills ten consecutive level slots, so 13 rates fill indices 0 to
        // 129. Then 201 copies of the last rate extend the table to 331 entries, so higher levels
        // reuse the final rate.
        for (int i = 0; i < backRateConfig.Count; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                targetRate.Add(backRateConfig[i]);
            }
        }

        for (int i = 0; i <= 200; i++)
        {
            targetRate.Add(backRateConfig[backRateConfig.Count-1]);
        }
    }

    public static void ProbtyCTL()
    {
        // countStep is reset to 0 below, so the next increment makes it 1 and the comparison runs
        // on every call.
        Instance.countStep++;
        if (Instance.countStep >=1)
        {
            Instance.countStep = 0;
            GetRateInfo();
            // A return ratio at or below the level's target, with up to ±0.01 of random jitter,
            // raises win chance; a higher ratio lowers it. With a target of 0.95 and a ratio of
            // 0.90, AddWinProbty runs. curLevel.data must be a valid index into targetRate.
            if (Instance.curTrueRollor <= Instance.targetRate[GameData.Instance.curLevel.data]+UnityEngine.Random.Range(-0.01f, 0.01f))
            {
                AddWinProbty();
            }
            else
            {
                SubWinProbty();
            }
        }
    }

    private static void GetRateInfo()
    {
        // This fixed 0.9 is only exposed through CurTargetRollor; ProbtyCTL compares against
        // targetRate instead.
        Instance.curTargetRollor = 0.9f;
        Instance.curTrueRollor =GameData.Instance.totalWinCoins.data/GameData.Instance.totalCostCoins.data;
        // Once winnings pass 5e11, both totals are halved together, which keeps their ratio
        // roughly the same while bounding their size.
        if (GameData.Instance.totalWinCoins.data>500000000000)
        {
            GameData.Instance.totalWinCoins.data = GameData.Instance.totalWinCoins.data / 2;
            GameData.Instance.totalCostCoins.data = GameData.Instance.totalCostCoins.data / 2;
        }
        Debug.Log("cost__" + GameData.Instance.totalWinCoins.data + "    total__" + GameData.Instance.totalCostCoins.data + "  rate__" + Instance.curTrueRollor);
    }


    public static void SetProbty()
    {
    }

    //缅鹅
    static void AddWinProbty()
    {
        BaseLevel.instance.AddWinProbty();
    }

    //么鹅
    static void SubWinProbty()
    {
        BaseLevel.instance.SubWinProbty();
    }

    #region 通用
    //统唱炉澜住卢奥乒

    //缅鹅
    public static void UniAddWinProbty()
    {
        // Each item compounds the multiplier by 0.95, with a floor of 0.6, so later entries get
        // smaller values. Starting from 1, the first three get 0.95, 0.9025 and about 0.857. The
        // setter saves each step to PlayerPrefs.
        foreach (var item in CardData.instance.normalProbList)
        {
            Instance.CurWinRateBet *= 0.95f;
            Instance.CurWinRateBet = Mathf.Max(Instance.CurWinRateBet, 0.6f);
            item.curSpinProbty = Instance.CurWinRateBet;
        }
        // The first entry is then forced back to 1.
        CardData.instance.normalProbList[0].curSpinProbty = 1;
        if (CardData.instance.cardProbs.ContainsKey(CardType.FreeSpin))
        {
            CardData.instance.cardProbs[CardType.FreeSpin].cardNumInPool += 1;
            // Adds one FreeSpin to the pool, capped at maxNumInPool.
            CardData.instance.cardProbs[CardType.FreeSpin].cardNumInPool = Mathf.Min(CardData.instance.cardProbs[CardType.FreeSpin].maxNumInPool, CardData.instance.cardProbs[CardType.FreeSpin].cardNumInPool);
        }

        if (CardData.instance.cardProbs.ContainsKey(CardType.Wild))
        {
            CardData.instance.cardProbs[CardType.Wild].cardNumInPool += 1;
            CardData.instance.cardProbs[CardType.Wild].cardNumInPool = Mathf.Min(CardData.instance.cardProbs[CardType.Wild].maxNumInPool, CardData.instance.cardProbs[CardType.Wild].cardNumInPool);
        }

    }

    //么鹅
    public static void UniSubWInProbty()
    {

        // The reverse adjustment over cardProbList: the multiplier grows by 1.05 per entry, capped
        // at 1 when the player holds more than 50000 coins and at 0.9 otherwise.
        foreach (var item in CardData.instance.cardProbList)
        {

            Instance.CurWinRateBet *= 1.05f;
            if (GameData.Instance.totalCoins.data>50000)
            {
                Instance.CurWinRateBet = Mathf.Min(Instance.CurWinRateBet, 1f);
            }
            else
            {
                Instance.CurWinRateBet = Mathf.Min(Instance.CurWinRateBet, 0.9f);
            }
            item.curSpinProbty = Instance.CurWinRateBet;
        }
        CardData.instance.cardProbList[0].curSpinProbty = 1;

        if (CardData.instance.cardProbs.ContainsKey(CardType.FreeSpin))
        {
            CardData.instance.cardProbs[CardType.FreeSpin].cardNumInPool -= 1;
            // Removes one from the pool, with a floor of minNumInPool.
            CardData.instance.cardProbs[CardType.FreeSpin].cardNumInPool = Mathf.Max(CardData.instance.cardProbs[CardType.FreeSpin].minNumInPool, CardData.instance.cardProbs[CardType.FreeSpin].cardNumInPool);
        }

        if (CardData.instance.cardProbs.ContainsKey(CardType.Wild))
        {
            CardData.instance.cardProbs[CardType.Wild].cardNumInPool -= 1;
            CardData.instance.cardProbs[CardType.Wild].cardNumInPool = Mathf.Max(CardData.instance.cardProbs[CardType.Wild].minNumInPool, CardData.instance.cardProbs[CardType.Wild].cardNumInPool);
        }

    }
    #endregion
}
