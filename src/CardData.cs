/*
 * Builds a singleton catalogue of card types from the ACardProb components under this object and
 * serves static lookups from it. Awake sets the instance and fills a dictionary keyed by card
 * type, plus index-aligned lists, and puts cards whose isSpecail flag is false into the normal
 * lists as well. The static helpers read these lists, so they only work once Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardData : MonoBehaviour
{
    public static CardData instance;
    public ACardAnm cardWinAnm;//卡牌中奖动画
    public float cardDefMoveSpeed;//移动速度
    //牌库
    public Dictionary<CardType, ACardProb> cardProbs = new Dictionary<CardType, ACardProb>();//卡牌概率数据
    public List<CardType> cardTypeList = new List<CardType>();
    public List<ACardProb> cardProbList = new List<ACardProb>();
    public List<CardType> normalTypeList = new List<CardType>();
    public List<ACardProb> normalProbList = new List<ACardProb>();
    [HideInInspector]
    public List<Sprite> allCardSpriteList = new List<Sprite>();//所有的卡牌精灵

    public int freeSpinCombNum = 2;//卡牌免费转盘的转盘组合（多少列有这个信物）
    public int freeSpinCombTimes = 3;//免费转盘中奖组合的中奖次数

    public List<OneLine> winningLines = new List<OneLine>();//中奖路线组合
    public List<ATag> tags = new List<ATag>();//信物列表
    #region 初始化()

    void Awake()
    {
        instance = this;
        Init();
    }

    void Init()
    {
        //初始化牌库
        cardProbs.Clear();
        cardProbList.Clear();
        cardTypeList.Clear();
        allCardSpriteList.Clear();
        normalProbList.Clear();
        normalTypeList.Clear();
        // Child order sets list order, so cardTypeList, cardProbList and allCardSpriteList share
        // indexes.
        foreach (var item in GetComponentsInChildren<ACardProb>())
        {
            cardProbList.Add(item);
            // Dictionary.Add throws on a repeated key, so two children with the same cardType stop
            // initialisation.
            cardProbs.Add(item.cardType, item);
            cardTypeList.Add(item.cardType);
            allCardSpriteList.Add(item.cardSprite);
            if (!item.isSpecail)
            {
                normalTypeList.Add(item.cardType);
                normalProbList.Add(item);
            }
        }
        Debug.Log(cardProbs.Count);
    }

    #endregion

    #region 方法()

    /// <summary>
    /// 获取随机图
    /// </summary>
    public static Sprite GetRandomSprite()
    {
        return instance.allCardSpriteList.GetRandom();
    }

    /// <summary>
    /// 獲取普通類型隨機
    /// </summary>
    public static CardType GetNormalTypeRandom()
    {
        return instance.normalTypeList.GetRandom();
    }
    /// <summary>
    /// 根據類型 和 數量 獲取其價值
    /// </summary>
    public static float GetCardValue(CardType type,int num)
    {
        if (instance.cardProbs.ContainsKey(type))
        {
            // Counts past the table are clamped to the last entry: with four values, a count of 6
            // reads index 3. Negative counts are not clamped.
            num = Mathf.Min(num, instance.cardProbs[type].cardValues.Length-1);
            return instance.cardProbs[type].cardValues[num];
        }
        // Types with no ACardProb child are worth 0.
        return 0;
    }
    #endregion
}
