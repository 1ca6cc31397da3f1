using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved counts of legend boxes by type (0 common, 1 rare, 2 from shop purchases). A round may
/// drop a box now and then.
/// </summary>
public class LegendsData
{
    public const string configKey = "LegendsDataConfig";
    /// <summary>
    /// Chance per round end of a box of type 0, 1, ... (the rarer type is tried first).
    /// </summary>
    public const string localConfig = "randomBoxProbty=0.03|0.005";
    public const int boxTypeCount = 3;

    private static LegendsData _instance;

    private Dictionary<string, string> configDic = new Dictionary<string, string>();
    private List<float> randomBoxProbtys = new List<float>();

    public SInt[] legendBoxes = new SInt[boxTypeCount];

    public static LegendsData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LegendsData();
                _instance.Init();
            }
            return _instance;
        }
    }

    void Init()
    {
        for (int i = 0; i < boxTypeCount; i++)
        {
            legendBoxes[i] = new SInt("LegendsData_LegendBox" + i, 0);
        }
        configDic = UnityRemoteConfig.Instance.GetConfigDic(configKey, localConfig);
        randomBoxProbtys = configDic.GetFloats("randomBoxProbty", string.Empty);
    }

    public void AddLegendBox(int type, int count)
    {
        if (type < 0 || type >= boxTypeCount)
        {
            Debug.LogWarning("LegendsData: no box type " + type);
            return;
        }
        legendBoxes[type].data += count;
    }

    /// <summary>
    /// At most one box per call, each type with its own small chance.
    /// </summary>
    public void RandomAddLegendsBox()
    {
        for (int type = Mathf.Min(randomBoxProbtys.Count, boxTypeCount) - 1; type >= 0; type--)
        {
            if (randomBoxProbtys[type].ToProbty())
            {
                AddLegendBox(type, 1);
                return;
            }
        }
    }
}
