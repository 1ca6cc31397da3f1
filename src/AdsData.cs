/*
 * Computes and pays the coin reward for watching a rewarded ad. The single instance is created on
 * first access and reads its base and per-level credit bonus from remote config once. WatchAVideo
 * stores the extra coins and the callback, then asks AdsManager to play the ad with WatchSuccess
 * as its completion. WatchSuccess adds up the level reward, the VIP extra and a random lucky
 * bonus, shows them in AdsRewardView, credits the coins and then runs the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AdsData
{
    private static AdsData _instance;

    private const string configKey = "AdsDataConfig";

    public SInt totalShowTime = new SInt("AdsData_TotalShowTimes", 0);
    public SFloat totalGetCoins = new SFloat("AdsData_TotalGetCoins", 0);

    /// <summary>
    /// {"默认奖励", "范围奖励（百分比）" }
    /// </summary>
    private const string defAdsDataConfig = "baseCreditsBonus=2000,levelCreditsBonus=0";
    private Dictionary<string, string> configDic = new Dictionary<string, string>();

    private float baseCreditsBonus = 0;
    private float levelCreditsBonus = 0;
    private float coinsReward;

    public static AdsData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdsData();
                _instance.Init();
            }

            return _instance;
        }
    }

    void Init()
    {
        GetConfigs();
    }

    void GetConfigs()
    {
        configDic = UnityRemoteConfig.Instance.GetConfigDic(configKey, defAdsDataConfig);
        baseCreditsBonus = configDic.GetFloat("baseCreditsBonus", 2000);
        levelCreditsBonus = configDic.GetFloat("levelCreditsBonus", 0);
    }

    //获取当前奖励
    public float GetCurCreditsReward()
    {
        // The reward grows linearly with level: with the defaults it is 2000 + level × 0, so 2000
        // at any level, while a levelCreditsBonus of 100 at level 5 would give 2500.
        return baseCreditsBonus + GameData.Instance.curLevel.data * levelCreditsBonus;
    }

    public float GetVipBonusReward()
    {
        // watchAdBonus works as a multiplier where 1 means no extra: at 1.5 with a 2000 base the
        // VIP extra is 1000, and a value below 1 is clamped to 0 on the next line.
        float total = GetCurCreditsReward() * (VipData.Instance.GetCurVipInfo().watchAdBonus-1);

        total = Mathf.Max(total, 0);

        return total;
    }

    public float GetLuckyBonusReward()
    {
        // If the first check fails the result is 200; each check that passes raises the amount
        // tenfold, from 3000 after one up to 3000000 after four.
        float total = 0;

        if (Extends.ToProbty(0.1f))
        {
            total = 3000;

            if (Extends.ToProbty(0.1f))
            {
                total = 30000;

                if (Extends.ToProbty(0.1f))
                {
                    total = 300000;

                    if (Extends.ToProbty(0.1f))
                    {
                        total = 3000000;
                    }
                }
            }
        }
        else
        {
            total = 200;
        }

        return total;
    }

    public bool CanWatchVedio()
    {
        return true;
    }

    



    public void WatchAVideo( UnityAction watchSuccess = null ,float addCoins = 0)
    {
        // Kept in fields because the completion passed to PlayRewardAds takes no arguments; a
        // second call before the first ad completes overwrites both values.
        this.addCoins = addCoins;
        onWatchSuccess = watchSuccess;

        if (CanWatchVedio())
        {
			if (Main.instance.isTestMode) {
				AdsManager.PlayRewardAds(WatchSuccess);
			}
			else {
				AdsManager.PlayRewardAds(WatchSuccess);
			}
        }
    }

    private UnityAction onWatchSuccess;

    private float addCoins;

    public void WatchSuccess()
    {
        // addCoins is added after the VIP extra is derived from the base reward, so the VIP extra
        // does not scale with it.
        var total = GetCurCreditsReward() + addCoins;
        var vipBonus = GetVipBonusReward();
        var luckyBonus = GetLuckyBonusReward();
        coinsReward = total+vipBonus+luckyBonus;

        AdsRewardView.ShowView(total,vipBonus,luckyBonus);

        GameData.Instance.GetCoins(coinsReward);

        if (onWatchSuccess != null)
            onWatchSuccess();
    }

    public void WatchFailed()
    {
    }
}
