using System.Collections.Generic;

/// <summary>
/// Saved VIP points (from shop purchases) and the VIP level table. The table comes from the
/// remote config: each key lists one value per VIP level, level 0 first, split on '|'.
/// </summary>
public class VipData
{
    public const string configKey = "VipDataConfig";
    /// <summary>
    /// Level 0 (no points) has no bonus; levels 1..5 need 200, 1000, 5000, 20000 and 50000 points.
    /// </summary>
    public const string localConfig = "needPoints=0|200|1000|5000|20000|50000,"
        + "expBet=1|1.1|1.2|1.5|1.8|2,"
        + "maxBetIdAdd=0|1|2|3|4|5,"
        + "coinsPurchaseBet=1|1.1|1.2|1.3|1.5|2,"
        + "watchAdBonus=1|1.2|1.5|2|2.5|3,"
        + "dailyBonusBet=1|1.2|1.5|2|2.5|3,"
        + "hourBonusBet=1|1.2|1.5|2|2.5|3";

    private static VipData _instance;

    private Dictionary<string, string> configDic = new Dictionary<string, string>();

    /// <summary>
    /// Levels by rising needPoints; level 0 needs none.
    /// </summary>
    private List<AVipInfo> vipInfos = new List<AVipInfo>();

    public SInt vipPoints = new SInt("VipData_VipPoints", 0);

    public static VipData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VipData();
                _instance.Init();
            }
            return _instance;
        }
    }

    void Init()
    {
        GetConfig();
    }

    private void GetConfig()
    {
        configDic = UnityRemoteConfig.Instance.GetConfigDic(configKey, localConfig);
        List<float> needPoints = configDic.GetFloats("needPoints", "0");
        List<float> expBets = configDic.GetFloats("expBet", "1");
        List<float> maxBetIdAdds = configDic.GetFloats("maxBetIdAdd", "0");
        List<float> coinsPurchaseBets = configDic.GetFloats("coinsPurchaseBet", "1");
        List<float> watchAdBonuses = configDic.GetFloats("watchAdBonus", "1");
        List<float> dailyBonusBets = configDic.GetFloats("dailyBonusBet", "1");
        List<float> hourBonusBets = configDic.GetFloats("hourBonusBet", "1");

        vipInfos.Clear();
        // Level 0 is always there, so a player without points gets no bonus.
        vipInfos.Add(new AVipInfo());
        for (int i = 1; i < needPoints.Count; i++)
        {
            AVipInfo info = new AVipInfo();
            info.level = i;
            info.needPoints = (int)needPoints[i];
            info.expBet = ValueAt(expBets, i, 1);
            info.maxBetIdAdd = (int)ValueAt(maxBetIdAdds, i, 0);
            info.coinsPurchaseBet = ValueAt(coinsPurchaseBets, i, 1);
            info.watchAdBonus = ValueAt(watchAdBonuses, i, 1);
            info.dailyBonusBet = ValueAt(dailyBonusBets, i, 1);
            info.hourBonusBet = ValueAt(hourBonusBets, i, 1);
            vipInfos.Add(info);
        }
    }

    /// <summary>
    /// A level missing from a list gets the no-bonus value.
    /// </summary>
    private static float ValueAt(List<float> values, int index, float defValue)
    {
        return index < values.Count ? values[index] : defValue;
    }

    public void AddVipExp(int points)
    {
        vipPoints.data += points;
    }

    /// <summary>
    /// The highest level whose needPoints the saved points reach.
    /// </summary>
    public AVipInfo GetCurVipInfo()
    {
        AVipInfo cur = vipInfos[0];
        foreach (AVipInfo info in vipInfos)
        {
            if (vipPoints.data >= info.needPoints)
            {
                cur = info;
            }
        }
        return cur;
    }
}
