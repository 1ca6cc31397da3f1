using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The piggy bank: every spin's bet (and some lobby rewards) is saved here up to a maximum that
/// grows with the player's level; PiggyBankView sells the saved coins.
/// </summary>
public class PiggyBankData
{
    public const string configKey = "PiggyBankDataConfig";
    /// <summary>
    /// Maximum = baseMaxSave + level × levelMaxSave, e.g. 220000 at level 1.
    /// </summary>
    public const string localConfig = "baseMaxSave=200000,levelMaxSave=20000";

    private static PiggyBankData _instance;

    private Dictionary<string, string> configDic = new Dictionary<string, string>();

    private float baseMaxSave = 200000;
    private float levelMaxSave = 20000;

    public SFloat savedCredits = new SFloat("PiggyBankData_SavedCredits", 0);

    public static PiggyBankData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PiggyBankData();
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
        baseMaxSave = configDic.GetFloat("baseMaxSave", 200000);
        levelMaxSave = configDic.GetFloat("levelMaxSave", 20000);
    }

    public float GetMaxSave()
    {
        return baseMaxSave + GameData.Instance.curLevel.data * levelMaxSave;
    }

    /// <summary>
    /// Saves the credits; the total stops exactly at GetMaxSave().
    /// </summary>
    public void AddCredits(float credits)
    {
        if (savedCredits.data >= GetMaxSave())
        {
            return;
        }
        savedCredits.data = Mathf.Min(savedCredits.data + credits, GetMaxSave());
    }
}
