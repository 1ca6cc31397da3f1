using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// int型游戏数据
/// </summary>
public class SInt
{
    /// <summary>
    /// key
    /// </summary>
    private string key = string.Empty;
    /// <summary>
    /// 数据
    /// </summary>
    private int _data = 0;
    /// <summary>
    /// 前份数据
    /// </summary>
    private int oldData = 0;
    /// <summary>
    /// 是否发送消息 数据改变时
    /// </summary>
    private bool isSendMess = false;
    /// <summary>
    /// 初始值
    /// </summary>
    public int defData;
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defValue"></param>
    /// <param name="sendMess"></param>
    public SInt(string key, int defValue = 0, bool sendMess = false)
    {
        // The key must be unique per value, since it is both the PlayerPrefs key and the prefix of
        // the change message "<key>Changed".
        this.key = key;
        this.defData = defValue;
        this.isSendMess = sendMess;
        // Init runs last so the stored value can fall back to defData, which is set on the line
        // above.
        this.Init();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public int data
    {
        get
        {
            return _data;
        }
        set
        {
            // oldData is only the value before the most recent assignment, so two quick writes
            // lose the earlier one.
            oldData = _data;
            _data = value;
            //发送数据改变的消息
            if (isSendMess)
            {
                // The message is broadcast with no argument, while AddChangedEvent registers
                // Callback<int> handlers on the same name.
                Messenger.Broadcast(key + "Changed");
            }
            //存储数据
            PlayerPrefs.SetInt(key, _data);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        _data = PlayerPrefs.GetInt(key, defData);
        //默认添加
        if (isSendMess)
        {
            // An empty handler is registered so the message always has at least one listener when
            // it is broadcast.
            Messenger.AddListener(key + "Changed", () => { });
        }
    }
    /// <summary>
    /// 返回key
    /// </summary>
    /// <returns></returns>
    public string GetKey()
    {
        return key;
    }
    /// <summary>
    /// 返回之前数据
    /// </summary>
    /// <returns></returns>
    public int GetOldData()
    {
        return oldData;
    }
    /// <summary>
    /// 添加数据改变时的事件
    /// </summary>
    /// <param name="changedAction"></param>
    public void AddChangedEvent(Callback<int> changedAction)
    {
        // Registering a handler also turns on broadcasting for later writes.
        isSendMess = true;
        Messenger.AddListener<int>(key + "Changed", changedAction);
    }
}
/// <summary>
/// float型游戏数据
/// </summary>
public class SFloat
{
    /// <summary>
    /// key
    /// </summary>
    private string key = string.Empty;
    /// <summary>
    /// 数据
    /// </summary>
    private float _data = 0;
    /// <summary>
    /// 前份数据
    /// </summary>
    private float oldData = 0;
    /// <summary>
    /// 初始值
    /// </summary>
    public float defData;
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defValue"></param>
    public SFloat(string key, float defValue = 0)
    {
        this.key = key;
        this.defData = defValue;
        this.Init();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public float data
    {
        get
        {
            return _data;
        }
        set
        {
            oldData = _data;
            _data = value;

            //存储数据
            PlayerPrefs.SetFloat(key, _data);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Floats keep about seven significant digits, so large coin totals stored here lose their
        // low-order digits.
        _data = PlayerPrefs.GetFloat(key, defData);
    }
    /// <summary>
    /// 返回key
    /// </summary>
    /// <returns></returns>
    public string GetKey()
    {
        return key;
    }
    /// <summary>
    /// 返回之前数据
    /// </summary>
    /// <returns></returns>
    public float GetOldData()
    {
        return oldData;
    }
}
/// <summary>
/// string型游戏数据
/// </summary>
public class SString
{
    /// <summary>
    /// key
    /// </summary>
    private string key = string.Empty;
    /// <summary>
    /// 数据
    /// </summary>
    private string _data = string.Empty;
    /// <summary>
    /// 前份数据
    /// </summary>
    private string oldData = string.Empty;
    /// <summary>
    /// 初始值
    /// </summary>
    public string defData;
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defValue"></param>
    public SString(string key, string defValue = "")
    {
        this.key = key;
        this.defData = defValue;
        this.Init();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public string data
    {
        get
        {
            return _data;
        }
        set
        {
            oldData = _data;
            _data = value;

            //存储数据
            PlayerPrefs.SetString(key, _data);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // A key stored by a different PlayerPrefs setter is not read here, and the default is
        // returned instead.
        _data = PlayerPrefs.GetString(key, defData);
    }
    /// <summary>
    /// 返回key
    /// </summary>
    /// <returns></returns>
    public string GetKey()
    {
        return key;
    }
    /// <summary>
    /// 返回之前数据
    /// </summary>
    /// <returns></returns>
    public string GetOldData()
    {
        return oldData;
    }
}
/// <summary>
/// long型游戏数据
/// </summary>
public class SLong
{
    /// <summary>
    /// key
    /// </summary>
    private string key = string.Empty;
    /// <summary>
    /// 数据
    /// </summary>
    private long _data = 0;
    /// <summary>
    /// 前份数据
    /// </summary>
    private long oldData = 0;
    /// <summary>
    /// 初始值
    /// </summary>
    public long defData;
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defValue"></param>
    public SLong(string key, long defValue = 0)
    {
        this.key = key;
        this.defData = defValue;
        this.Init();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public long data
    {
        get
        {
            return _data;
        }
        set
        {
            oldData = _data;
            _data = value;

            //存储数据
            PlayerPrefs.SetString(key, _data.ToString());
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // long.Parse throws if the stored text is not a number, for example when the same key was
        // written by another wrapper type.
        _data = long.Parse(PlayerPrefs.GetString(key, defData.ToString()));
    }
    /// <summary>
    /// 返回key
    /// </summary>
    /// <returns></returns>
    public string GetKey()
    {
        return key;
    }
    /// <summary>
    /// 返回之前数据
    /// </summary>
    /// <returns></returns>
    public long GetOldData()
    {
        return oldData;
    }
}
/// <summary>
/// bool型游戏数据
/// </summary>
public class SBool
{
    /// <summary>
    /// key
    /// </summary>
    private string key = string.Empty;
    /// <summary>
    /// 数据
    /// </summary>
    private int _data = 0;
    /// <summary>
    /// 初始值
    /// </summary>
    public bool defData;
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="key"></param>
    public SBool(string key, bool defValue = false)
    {
        this.key = key;
        this.defData = defValue;
        this.Init();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public bool data
    {
        get
        {
            // Only a stored 1 reads as true; any other stored int reads as false.
            return _data == 1;
        }
        set
        {
            _data = value ? 1 : 0;

            //存储数据
            PlayerPrefs.SetInt(key, _data);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // A stored bool is not cleared if the default changes; the default applies only while the
        // key is absent.
        _data = PlayerPrefs.GetInt(key, defData == true ? 1 : 0);
    }
    /// <summary>
    /// 返回key
    /// </summary>
    /// <returns></returns>
    public string GetKey()
    {
        return key;
    }
}
/// <summary>
/// 押注信息
/// </summary>
public class BetInfo
{
    public int betID;
    /// <summary>
    /// The bet step is the betID, and betValue is the coin amount used for the bet and for scaling
    /// experience.
    /// </summary>
    public float betValue;//押注价格
}
/// <summary>
/// 游戏数据 用于存储游戏玩家各数据
/// 等级/财富
/// 单例类
/// </summary>
public class GameData
{
    private static GameData _instance;
    /// <summary>
    /// 当前等级 进度条
    /// </summary>
    public SInt curLevel = new SInt("GameData_CurLevel", 1);
    /// <summary>
    /// 总金币
    /// </summary>
    public SFloat totalCoins = new SFloat("GameData_TotalCoins", 20000);
    /// <summary>
    /// 总赢得金币
    /// </summary>
    public SFloat totalWinCoins = new SFloat("GameData_TotalWinCoins", 10);
    /// <summary>
    /// 总消费金币
    /// </summary>
    public SFloat totalCostCoins = new SFloat("GameData_TotalCostCoins", 10);
    /// <summary>
    /// 总获得金币
    /// </summary>
    public SFloat totalGetCoins = new SFloat("GameData_TotalGetCoins", 0);

    /// <summary>
    /// 总砖石
    /// </summary>
    public SInt totalDiamonds = new SInt("GameData_TotalDiamonds", 500);
    /// <summary>
    /// 总赢得砖石
    /// </summary>
    public SInt totalWinDiamondss = new SInt("GameData_TotalWinDiamonds", 10);
    /// <summary>
    /// 总消费砖石
    /// </summary>
    public SInt totalCostDiamonds = new SInt("GameData_TotalCostDiamonds", 10);
    /// <summary>
    /// 总获得砖石
    /// </summary>
    public SInt totalGetDiamonds = new SInt("GameData_TotalGetDiamonds", 0);



    /// <summary>
    /// Only the methods below set curBetId, and each broadcasts the change once itself.
    /// </summary>
    public SInt curBetId = new SInt("GameData_CurBetId", 1);

    /// <summary>
    /// 当前等级经验
    /// </summary>
    public SFloat curExp = new SFloat("GameData_CurExp", 0);

    #region 配置

    //等级阈值
    private Dictionary<int, GradeInfo> gradeInfos = new Dictionary<int, GradeInfo>();
    //消费阈值
    private Dictionary<int, BetInfo> betInfos = new Dictionary<int, BetInfo>();

    /// <summary>
    /// These are Resources paths, so the JSON assets must sit under a Resources folder with no file
    /// extension in the path.
    /// </summary>
    private const string gradeInfoPath = "Configs/GradeInfo";
    private const string betInfoPath = "Configs/BetInfo";
    #endregion

    #region 配置属性
    /// <summary>
    /// 目前最高等级
    /// </summary>
    public const int MaxLevel = 199;
    #endregion

    #region 消息KEY
    /// <summary>
    /// 升级的消息
    /// </summary>
    public const string levelUpMessage = "GameData_LevelUp_Message";
    /// <summary>
    /// 总金币改变的消息
    /// </summary>
    public const string totalCoinsChangedMessage = "GameData_TotalCoinsChanged_Message";
    /// <summary>
    /// 总砖石改变的消息
    /// </summary>
    public const string totalDiamondsChangedMessage = "GameData_TotalDiamondsChanged_Message";
    /// <summary>
    /// 当前经验改变的消息
    /// </summary>
    public const string curExpChangedMessage = "GameData_CurExpChanged_Message";
    #endregion

    /// <summary>
    /// 单例
    /// </summary>
    public static GameData Instance
    {
        // Creation is lazy and has no locking, so it is meant to be used from Unity's main thread.
        get
        {
            if (_instance == null)
            {
                _instance = new GameData();
                // Init loads the config tables, so the first access to Instance also reads both
                // JSON assets.
                _instance.Init();
            }
            return _instance;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        //读取远程配置
        GetRemoteConfigs();
        //读取本地配置
        LoadLocalConfigs();

        //初始化折个人数据
        curLevel.Init();
        // The SInt and SFloat fields already loaded their values when they were constructed; these
        // calls read PlayerPrefs again.
        totalCoins.Init();
        totalDiamonds.Init();
    }

    private void GetRemoteConfigs()
    {

    }

    /// <summary>
    /// 读取本地配置
    /// </summary>
    private void LoadLocalConfigs()
    {
        //等级
        string levelJson = Resources.Load(gradeInfoPath).ToString();
        // The asset must be a JSON array whose element i has level == i, so gradeInfos can be
        // indexed by curLevel.
        JsonData jdLevel = JsonMapper.ToObject(levelJson);
        for (int i = 0; i < jdLevel.Count; i++)
        {
            GradeInfo gd = new GradeInfo();
            gd.level = int.Parse(jdLevel[i]["level"].ToString());
            // A mismatch is only logged, and the row is still added under its own level.
            if (gd.level != i)
            {
                Debug.LogError("grade info index error " + gd.level);
            }
            gd.minBetID = int.Parse(jdLevel[i]["minBetID"].ToString());
            gd.maxBetID = int.Parse(jdLevel[i]["maxBetID"].ToString());
            gd.levelUpNeedExp = float.Parse(jdLevel[i]["levelUpNeedExp"].ToString());
            // When a level is duplicated, the first row wins and later rows are ignored.
            if (gradeInfos.ContainsKey(gd.level))
            {
                Debug.LogError("grade info error " + gd.level);
            }
            else
            {
                gradeInfos.Add(gd.level, gd);
            }
        }
        //押注
        string betJson = Resources.Load(betInfoPath).ToString();
        JsonData jdbet = JsonMapper.ToObject(betJson);
        for (int i = 0; i < jdbet.Count; i++)
        {
            BetInfo bi = new BetInfo();
            bi.betID = int.Parse(jdbet[i]["betID"].ToString());
            bi.betValue = float.Parse(jdbet[i]["betValue"].ToString());
            // Bet rows follow the same rule: the element at index i must have betID i.
            if (bi.betID != i)
            {
                Debug.LogError("bet info index error " + bi.betID);
            }
            if (betInfos.ContainsKey(bi.betID))
            {
                Debug.LogError("bet info error " + bi.betID);
            }
            else
            {
                betInfos.Add(bi.betID, bi);
            }
        }

    }

    #region 等级&&经验
    /// <summary>
    /// 升级
    /// </summary>
    public void LevelUp()
    {
        // curLevel stays at or below MaxLevel, and the grade table needs an entry for every level
        // up to that.
        if (curLevel.data >= MaxLevel)
        {
            return;
        }
        curLevel.data++;
        //广播
        Messenger.Broadcast(GameData.levelUpMessage);
    }
    #endregion

    #region 金币操作
    /// <summary>
    /// 赢金币
    /// </summary>
    public void WinCoins(float coins)
    {
        // These go through the singleton rather than this, which is the same object once Instance
        // has been created.
        GameData.Instance.totalCoins.data += coins;
        GameData.Instance.totalWinCoins.data += coins;
        TotalCoinsChanged();
    }

    /// <summary>
    /// 获得金币
    /// </summary>
    /// <param name="coins"></param>
    public void GetCoins(float coins)
    {
        GameData.Instance.totalCoins.data += coins;
        GameData.Instance.totalGetCoins.data += coins;
        TotalCoinsChanged();
    }
    /// <summary>
    /// 花费金币
    /// </summary>
    public bool CostCoins(float coins)
    {
        // A cost equal to the whole balance is allowed and leaves zero; a larger cost changes
        // nothing and returns false.
        if (coins <= GameData.Instance.totalCoins.data)
        {
            GameData.Instance.totalCostCoins.data += coins;
            GameData.Instance.totalCoins.data -= coins;
            TotalCoinsChanged();
            return true;
        }
        return false;
    }

    private void TotalCoinsChanged()
    {
        Messenger.Broadcast(totalCoinsChangedMessage);
    }


    #endregion

    #region 砖石操作
    /// <summary>
    /// 赢砖石
    /// </summary>
    /// <param name="diamonds"></param>
    public void WinDiamonds(int diamonds)
    {
        GameData.Instance.totalDiamonds.data += diamonds;
        GameData.Instance.totalWinDiamondss.data += diamonds;
        TotalDiamondsChanged();
    }
    /// <summary>
    /// 获得砖石
    /// </summary>
    /// <param name="diamonds"></param>
    public void GetDiamonds(int diamonds)
    {
        GameData.Instance.totalDiamonds.data += diamonds;
        GameData.Instance.totalGetDiamonds.data += diamonds;
        TotalDiamondsChanged();
    }
    /// <summary>
    /// 花费砖石
    /// </summary>
    /// <returns></returns>
    public bool CostDiamonds(int cost)
    {
        // Negative values would pass this check and add to the balance, because the parameter is
        // not range-checked.
        if (cost <= GameData.Instance.totalDiamonds.data)
        {
            GameData.Instance.totalDiamonds.data -= cost;
            GameData.Instance.totalCostDiamonds.data += cost;
            TotalDiamondsChanged();
            return true;
        }
        return false;
    }

    public void TotalDiamondsChanged()
    {
        Messenger.Broadcast(totalDiamondsChangedMessage);
    }





    #endregion
    /// <summary>
    /// 赢取经验
    /// </summary>
    public float GetWinExpBet()
    {
        // Requires a current VIP entry; this method is not called in the code here.
        return VipData.Instance.GetCurVipInfo().expBet;
    }

    /// <summary>
    /// 赢取经验
    /// </summary>
    public void WinExp(float exp = 1)
    {
        if (curLevel.data >= MaxLevel)
        {
            return;
        }
        // Experience is scaled by the current bet value. For example, exp 1 at a bet of 500 adds
        // 500.
        curExp.data += exp * GetCurBet();
        // At most one level is gained per call; any surplus beyond the next level's requirement
        // stays in curExp.
        if (curExp.data >= GetCurLevelUpNeedExp())
        {
            curExp.data -= GetCurLevelUpNeedExp();
            LevelUp();
        }
        //广播
        Messenger.Broadcast(curExpChangedMessage);
    }



    /// <summary>
    /// 获取当前等级升级所需经验
    /// </summary>
    /// <returns></returns>
    public float GetCurLevelUpNeedExp()
    {
        // Throws KeyNotFoundException if the level has no row in the grade table.
        return gradeInfos[curLevel.data].levelUpNeedExp;
    }

    #region 押注
    /// <summary>
    /// 当前最高
    /// </summary>
    public int GetCurMaxBetId()
    {
        // The cap is the level's maxBetID plus the VIP bonus. For example, 5 + 2 allows bet ids up
        // to 7, and each needs a row in the bet table.
        return gradeInfos[curLevel.data].maxBetID + VipData.Instance.GetCurVipInfo().maxBetIdAdd;
    }
    /// <summary>
    /// 设置当前最高
    /// </summary>
    public void SetMaxBet()
    {
        // This lowers the bet too if the current id is above the cap.
        curBetId.data = GetCurMaxBetId();
        Messenger.Broadcast(curBetId.GetKey() + "Changed");
    }

    /// <summary>
    /// 当前可押注最高
    /// </summary>
    public float GetCurMaxBet()
    {
        return betInfos[GetCurMaxBetId()].betValue;
    }

    /// <summary>
    /// 当前押注
    /// </summary>
    public float GetCurBet()
    {
        return betInfos[curBetId.data].betValue;
    }

    /// <summary>
    /// 增加押注id
    /// </summary>
    public void AddBetId()
    {
        // The increment stops at the cap. An id already above the cap, for example after a level
        // or VIP change, is not reduced here.
        if (curBetId.data >= GetCurMaxBetId())
        {
            return;
        }
        curBetId.data++;
        Messenger.Broadcast(curBetId.GetKey() + "Changed");
    }
    /// <summary>
    /// 减少押注id
    /// </summary>
    public void SubBetId()
    {
        // The floor is 1 rather than the level's minBetID, so bet id 0 is never reached through
        // this method.
        if (curBetId.data <= 1)
        {
            return;
        }
        curBetId.data--;
        Messenger.Broadcast(curBetId.GetKey() + "Changed");
    }
    #endregion

    #region 奖励
    /// <summary>
    /// 赢奖励
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void WinReward(int type, float value)
    {
        // 0 is coins, 1 is diamonds (fractional values are truncated) and 2 is experience
        // multiplied by the current bet. Other types do nothing.
        if (type == 0)
        {
            WinCoins(value);
        }
        if (type == 1)
        {
            WinDiamonds((int)value);
        }
        if (type == 2)
        {
            WinExp(value);
        }

    }


    /// <summary>
    /// 获得奖励
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void GetReward(int type, float value)
    {
        if (type == 0)
        {
            GetCoins(value);
        }
        if (type == 1)
        {
            GetDiamonds((int)value);
        }
        if (type == 2)
        {
            // Experience is treated the same as in WinReward; there is no separate total for
            // acquired experience.
            WinExp(value);
        }

    }
    #endregion

}
public class GameDataString
{
    private static GameDataString _instance;

    public Dictionary<string, object> gameDatas = new Dictionary<string, object>();


    /// <summary>
    /// 单例
    /// </summary>
    public static GameDataString Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameDataString();
                _instance.Init();
            }
            return _instance;
        }
    }
    private void Init()
    {
        gameDatas.Clear();
    }


}
public class AGameDataStr
{
    public string key;
    public float value;
    public AGameDataStr()
    {
    }
}




#region 配置类

/// <summary>
/// 等级的配置信息
/// </summary>
public class GradeInfo
{
    public int level;
    public int minBetID;//当前等级最小押注
    public int maxBetID;//当前等级最大押注
    public float levelUpNeedExp;//当前等级升级需要经验

    public GradeInfo()
    {
    }
}

#endregion
