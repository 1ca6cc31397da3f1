/*
 * Builds the paytable screen. Init clones the aItem template once per entry in
 * CardData.instance.cardProbList under itemsParent, then sizes that container to fit. Opening the
 * view destroys any earlier one before loading a new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PayTableView : MonoBehaviour
{
    public static PayTableView instance;


    public const string viewPath = "Modules/PayTableView/PayTableView";

    public Button closeButton;

    public Transform itemsParent;

    /// <summary>
    /// 代表出现一个不同的牌型
    /// </summary>
    public APayTableItem aItem;
    public List<APayTableItem> payTableItemList = new List<APayTableItem>();
    public Dictionary<CardType, APayTableItem> payTableItemDic = new Dictionary<CardType, APayTableItem>();

    void Start()
    {
        closeButton.onClick.AddListener(CloseView);
        Init();
    }


    void Update()
    {

    }

    void Init()
    {
        payTableItemList.Clear();
        payTableItemDic.Clear();
        foreach (var cardProb in CardData.instance.cardProbList)
        {
            CreatAItem(cardProb);
        }
        // Width grows by 250 per item plus 500, so 8 items give 2500 by 500. Items that hid
        // themselves in their own Init still count toward the width.
        itemsParent.GetComponent<RectTransform>().sizeDelta = new Vector2(payTableItemList.Count * 250 + 500, 500);
    }

    void CreatAItem(ACardProb cardProb)
    {
        var item = GameObject.Instantiate(aItem, itemsParent, false);
        // Each clone is activated before its Init runs, and that Init may deactivate it again for
        // an unlisted special type.
        item.gameObject.SetActive(true);
        item.cardProb = cardProb;
        item.Init();
        payTableItemList.Add(item);
    }

    public static void ShowView()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = TopUI.instance.LoadUI<PayTableView>(viewPath,AUILayer.defMaskAlpha);
        Sound.instances.PlayEffect("button");
    }

    public void CloseView()
    {
        TopUI.instance.CloseMask();

        Sound.instances.PlayEffect("button");
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
    }
}
