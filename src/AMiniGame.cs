using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
///<summary>
///BonusGame icon
/// </summary>
public class AMiniGame : MonoBehaviour {
    #region 本局数据
    /// <summary>
    /// 开始押注
    /// </summary>
    public float startBet;
    /// <summary>
    /// bonus个数
    /// </summary>
    public int bonusCount;
    /// <summary>
    /// 总赢钱
    /// </summary>
    public float totalWinCoins = 0;
    #endregion
    /// <summary>
    /// 汇报结果
    /// </summary>
    [HideInInspector]
    public Action<float> endAction;



    public virtual void Init()
    {

    }

    /// <summary>
    /// endAction receives the round's winnings before the object is destroyed. Subclasses that
    /// credit coins must do so before calling this base method.
    /// </summary>
    public virtual void GameOver()
    {
        if (endAction != null)
        {
            endAction(totalWinCoins);
        }
        // Assumes MiniGameView.instance exists, as the game was opened through it.
        MiniGameView.instance.CloseMask();
        Destroy(this.gameObject);
    }

}
///<summary>
///BonusGame icon
/// </summary>
public class GoldBoxGameData : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}
}

///<summary>
///BonusGame icon
/// </summary>
public class GoldBoxGameView : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

///<summary>
///BonusGame icon
/// </summary>
public class GolgBoxGameButton : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
