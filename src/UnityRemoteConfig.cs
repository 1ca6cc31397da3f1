/*
 * Resolves configuration values from Unity RemoteSettings, falling back to the value last cached
 * in PlayerPrefs under "RemoteSetting" plus the key, then to the caller's default. Each typed
 * getter writes the resolved value back to that cache, so a later start without remote data reuses
 * it. Init must be called separately to subscribe to RemoteSettings.Updated, after which each
 * update copies the version uid and code into Main.instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
public class UnityRemoteConfig {

    private static UnityRemoteConfig _instance;
    public static UnityRemoteConfig Instance {
        get {
            if (_instance == null) {
                _instance = new UnityRemoteConfig();
            }
            return _instance;
        }
    }

    public bool isOnline;
    public Dictionary<string, string> stringConfigs = new Dictionary<string, string>();
    public Dictionary<string, float> floatConfigs = new Dictionary<string, float>();
    public Dictionary<string, int> intConfigs = new Dictionary<string, int>();
    public Dictionary<string, bool> boolConfigs = new Dictionary<string, bool>();

    private bool isInit;
    /// <summary>
    /// Each call adds another handler, so calling it more than once runs HandleRemoteUpdate several
    /// times per update.
    /// </summary>
    public void Init() {


        RemoteSettings.Updated += () => {
            HandleRemoteUpdate();
        };
    }
    // 每次更新成功后会调用
    private void HandleRemoteUpdate() {
        Main.instance.remoteVersionUid = GetInt("RemoteVersionUid");
        Main.instance.remoteVersionCode = GetString("RemoteVersionCode");
    }

    public void UpdateConfig() {
    }
    // key=value,key=value,key=value
    public Dictionary<string, string> GetConfigDic(string key, string defConfig) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // Newlines are stripped only from the default; a remote value, when present, replaces it
        // as is.
        defConfig = RemoteSettings.GetString(key, defConfig.Replace("\n", string.Empty));
        string[] tmpKeyValues = defConfig.Split(',');
        for (int i = 0; i < tmpKeyValues.Length; i++) {
            // With "a=1=x,b=2,a=3", a maps to "1" (text after a second '=' is dropped) and b to
            // "2"; the later a is ignored because the first key wins.
            string[] config = tmpKeyValues[i].Split('=');
            // An entry without '=' (such as after a trailing comma) is skipped.
            if (config.Length > 1 && !dic.ContainsKey(config[0])) {
                dic.Add(config[0], config[1]);
            }
        }
        return dic;
    }

    public float GetFloat(string key, float defValue = 0) {
        // Precedence is remote value, then cached value, then defValue; with cache 2, no remote
        // value and default 5, the result is 2.
        defValue = PlayerPrefs.GetFloat("RemoteSetting" + key, defValue);
        defValue = RemoteSettings.GetFloat(key, defValue);
        PlayerPrefs.SetFloat("RemoteSetting" + key, defValue);
        return defValue;
    }

    public string GetString(string key, string defValue = "") {
        defValue = PlayerPrefs.GetString("RemoteSetting" + key, defValue);
        defValue = RemoteSettings.GetString(key, defValue);
        PlayerPrefs.SetString("RemoteSetting" + key, defValue);
        return defValue;
    }

    public List<float> GetFloatList(string key, string defValue) {
        List<float> values = new List<float>();
        defValue = PlayerPrefs.GetString("RemoteSetting" + key, defValue);
        defValue = RemoteSettings.GetString(key, defValue);
        PlayerPrefs.SetString("RemoteSetting" + key, defValue);
        // Empty entries are dropped, so "1,,2," gives [1, 2]; invariant culture parses "0.5" the
        // same in every locale, and a non-numeric entry makes float.Parse throw.
        string[] numbers = defValue.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < numbers.Length; i++) {
            values.Add(float.Parse(numbers[i], CultureInfo.InvariantCulture));
        }
        return values;
    }

    public bool GetBool(string key, bool defValue) {
        // Stored as 1 or 0 because PlayerPrefs has no bool type; any cached int other than 1 reads
        // as false.
        int boolInt = defValue ? 1 : 0;
        boolInt = PlayerPrefs.GetInt("RemoteSetting" + key, boolInt);
        defValue = boolInt == 1;
        defValue = RemoteSettings.GetBool(key, defValue);
        boolInt = defValue ? 1 : 0;
        PlayerPrefs.SetInt("RemoteSetting" + key, boolInt);
        return defValue;
    }

    public int GetInt(string key, int defValue = 0) {
        defValue = PlayerPrefs.GetInt("RemoteSetting" + key, defValue);
        defValue = RemoteSettings.GetInt(key, defValue);
        PlayerPrefs.SetInt("RemoteSetting" + key, defValue);
        return defValue;
    }
}
