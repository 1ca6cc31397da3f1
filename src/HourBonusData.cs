/*
 * Lazily created singleton for the hourly bonus. It reads base credits, a per-level increment and
 * the wait between collections from remote config. It holds the last collection time, as a UTC
 * file time, and a count of regular collections in keyed SLong and SInt values. IsCanCollectBonus
 * checks the wait against the last fetched network time, and the two value methods give the reward
 * with and without the VIP multiplier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HourBonusData
{

    public const string configKey = "HourBonusDataConfig";
    public const string defConfigs = "baseBonus=1000,levelBet=100,bonusTimeDistance=3600,bigBonusTimeDistance=7200";

    private static HourBonusData _instance;

    #region Sessstion
    private Dictionary<string, string> configDic = new Dictionary<string, string>();
    #endregion

    private float tempTime;
    private float connectTime;

    private int netTimeWithSystemTime;

    private bool isGetNetTime = false;

    public SLong lastCollectTime = new SLong("HourBonusData_LastCollectTime", 0);
    public SLong lastCollectIndex = new SLong("HourBonusData_LastCollectIndex", 0);
    public SInt collectTimes = new SInt("HourBonusData_CollectTimes", 0, false);
    public string bigBonusKey = "HourBonusBigBonus";
    public string bigBonusValue = "tableValue=7777|20000|1800|1300|1100|3000|1500|4000|7777|1300|3100|1500,bet=1";
    private float baseBonusCredits = 100;
    private float levelBet = 1;
    public int bonusTimeDistance = 3600;
    private float bigBonusTimeDistance = 7200;

    public static HourBonusData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HourBonusData();
                _instance.Init();
            }
            return _instance;
        }
    }

    void Init()
    {
        GetConfigs();
    }

    private void GetConfigs()
    {
        configDic.Clear();
        configDic = UnityRemoteConfig.Instance.GetConfigDic(configKey, defConfigs);
        baseBonusCredits = Extends.GetFloat(configDic, "baseBonus", 100);
        levelBet = Extends.GetFloat(configDic, "levelBet", 1);
        // The fallback numbers are used only when a key is missing from the config dictionary; the
        // defConfigs string supplies 3600 and 7200 otherwise.
        bonusTimeDistance =  Extends.GetInt(configDic, "bonusTimeDistance", 3);
        bigBonusTimeDistance = Extends.GetFloat(configDic, "bigBonusTimeDistance", 3);       
    }

    public bool IsCanCollectBonus()
    {
        // A lastCollectTime of 0 decodes to the file-time epoch, so a first collection is always
        // allowed.
        return (NTPTime.Instance.lastGetTime - DateTime.FromFileTimeUtc(lastCollectTime.data)).TotalSeconds > bonusTimeDistance;
    }

    public float GetCurBonusCreditsValue()
    {
        // Example: base 1000, level 5 and levelBet 100 give 1500; a VIP hourBonusBet of 2 makes it
        // 3000.
        float v = baseBonusCredits + GameData.Instance.curLevel.data * levelBet;
        v *= VipData.Instance.GetCurVipInfo().hourBonusBet;
        return v;
    }

    public float GetCurNotVipCreditsValue()
    {
        return baseBonusCredits + GameData.Instance.curLevel.data * levelBet;
    }
}
