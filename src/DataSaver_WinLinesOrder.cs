/*
 * Turns line definitions edited in the inspector into OneLine objects used for paying-line checks.
 * Awake publishes the component as the static instance. Start copies the first eight ints of each
 * lineOrders entry into a new OneLine in winLines. OneLine then carries the win results for one
 * line and can test whether a card type appears within its winning run.
 */
using System.Collections.Generic;
using UnityEngine;


public class DataSaver_WinLinesOrder : MonoBehaviour
{

    

    public static DataSaver_WinLinesOrder instance;

    public int maxRow = 3;
    public int maxLine = 30;


    //怠馈盲路刘
    public List<OneLineList> lineOrders = new List<OneLineList>();
    public List<OneLine> winLines = new List<OneLine>();
    private void Awake()
    {
        instance = this;

    }

    void Start()
    {
        SetLines();
    }

    private void SetLines()
    {
        winLines.Clear();
        foreach (OneLineList item in lineOrders)
        {
            OneLine newLine = new OneLine();

            // Each alineList needs at least eight entries or the indexer throws; entries beyond
            // the eighth are dropped.
            for (int i = 0; i < 8; i++)
            {
                newLine.lineOrder[i] = item.alineList[i];
            }
            winLines.Add(newLine);
        }
        Debug.Log("中奖线数量" + winLines.Count);

    }

}

[System.Serializable]
public class OneLineList
{
    public List<int> alineList = new List<int>();
}

public class OneLine
{
    public CardType lineType;
    public int lineWinNum;
    public float lineBaseValue;
    public float lineTotalValue;

    public bool isWinLine;

    public int[] lineOrder = new int[8];

    public OneLine()
    {

    }

    public OneLine(int[] orders)
    {
        // An orders array longer than eight throws, because lineOrder is fixed at eight slots.
        for (int i = 0; i < orders.Length; i++)
        {
            lineOrder[i] = orders[i];
        }
    }
    public float lineValueBet = 1;//陇枚卤毕

    public float GetLineTotalValue()
    {
        // The total is the base value times lineValueBet; base 5 with the default bet of 1 gives
        // 5.
        lineTotalValue = lineBaseValue * lineValueBet;
        return lineTotalValue;
    }





    public bool IsContainType(CardType type)
    {
        return false;
    }

    public bool IsContainTypeInWinLine(CardType type)
    {
        // Checks positions 1 through lineWinNum, the range that CopyAline marks as winning;
        // position 0 is not examined.
        for (int i = 1; i <= lineWinNum; i++)
        {
            if (Cards.GetCardType(i, lineOrder[i]) == type)
            {
                return true;
            }
        }
        return false;
    }
}
