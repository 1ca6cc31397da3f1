/*
 * Lazily created singleton for the daily login bonus. It holds seven day multipliers, read from
 * remote config with a local default string, and the day-of-year and streak index of the last
 * collection, kept in keyed SInt values. GetBonusIndex compares today's network day-of-year with
 * the stored day to choose which day's reward is due. GetDayBet turns that index into its
 * multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyBonusData
{
    public const string configKey = "DailyBonusDateConfig";
    public const string localConfig = "dayBet1=1,dayBet2=2,dayBet3=3,dayBet4=4,dayBet5=5,dayBet6=6,dayBet7=7";


    private static DailyBonusData _instance;

    private Dictionary<string, string> configDic = new Dictionary<string, string>();

    public SInt lastCollectDay = new SInt("DailyBonusData_LastCollectDay", 0, false);
    public SInt lastCollectIndex= new SInt("DailyBonusData_LastCollectIndex", 0, false);
    
    /// <summary>
    /// Eight slots so indices 1 to 7 map straight to days; slot 0 stays 0 and stands for no bonus.
    /// </summary>
    private float[] dayBets = new float[8];
    public string bigBonusKey = "HourBonusBigBonus";
    public string bigBonusValue = "tableValue=6660|2000|1800|1300|1100|3000|15000|4000|7770|1300|3100|15000";
    private int curDay = 1;

    public static DailyBonusData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DailyBonusData();
                _instance.Init();
            }
            return _instance;
        }
    }

    private float VipBonusBet { get { return VipData.Instance.GetCurVipInfo().dailyBonusBet; } }

    void Init()
    {

        GetConfig();
    }
    private void GetConfig()
    {
        configDic.Clear();
        configDic = UnityRemoteConfig.Instance.GetConfigDic(configKey, localConfig);
        dayBets[0] = 0;
        dayBets[1] = Extends.GetFloat(configDic, "dayBet1", 1);
        dayBets[2] = Extends.GetFloat(configDic, "dayBet2", 2);
        dayBets[3] = Extends.GetFloat(configDic, "dayBet3", 3);
        dayBets[4] = Extends.GetFloat(configDic, "dayBet4", 4);
        dayBets[5] = Extends.GetFloat(configDic, "dayBet5", 5);
        dayBets[6] = Extends.GetFloat(configDic, "dayBet6", 6);
        dayBets[7] = Extends.GetFloat(configDic, "dayBet7", 7);
    }

    public float GetDayBet(int index)
    {
        // Out-of-range indices, including 0, give 0, which DailyBonusView treats as nothing to
        // collect.
        if (index > 7 || index < 1)
            return 0;
        return dayBets[index];
    }

    public int GetBonusIndex()
    {
        // Uses the time from the last NTP fetch, so a fetch should have succeeded first. Example
        // with last day 100 and index 3: today 101 gives 4 (capped at 7), today 100 gives 0, and
        // today 105 gives 1. Crossing into a new year (365 to 1) also gives 1 because today is
        // less than the stored day.
        int nowDayOfYear = NTPTime.Instance.lastGetTime.DayOfYear;
        int idxInter = nowDayOfYear - lastCollectDay.data;
        if (idxInter == 1)
            return Mathf.Min(7,lastCollectIndex.data + 1);
        else if (nowDayOfYear == lastCollectDay.data)
            return 0;
        else if (nowDayOfYear - lastCollectDay.data > 1 || nowDayOfYear < lastCollectDay.data)
            return 1;
        return 0;
    }
}
