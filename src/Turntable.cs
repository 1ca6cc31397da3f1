using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Bonus wheel (daily bonus, sixth hourly bonus): its slots are the config's tableValue list; a
/// spin stops on a random slot and pays slot x bet x vipBet coins.
/// </summary>
public class Turntable : MonoBehaviour
{
    public static Turntable instance;
    public const string viewPath = "Modules/Turntable/Turntable";

    public Button spinButton;
    /// <summary>
    /// The turning part of the wheel.
    /// </summary>
    public Transform wheel;
    public float spinSeconds = 4f;

    private List<float> tableValues = new List<float>();
    private float bet;
    private float vipBet;
    private int resultIndex;

    void Start()
    {
        spinButton.onClick.AddListener(Spin);
    }

    public static void ShowView(string key, string def, float bet, float vipBet)
    {
        Sound.instances.PlayEffect("button");
        instance = TopUI.instance.LoadUI<Turntable>(viewPath, AUILayer.defMaskAlpha);
        instance.tableValues = UnityRemoteConfig.Instance.GetConfigDic(key, def).GetFloats("tableValue", string.Empty);
        instance.bet = bet;
        instance.vipBet = vipBet;
    }

    /// <summary>
    /// Turns five rounds and then on to the chosen slot.
    /// </summary>
    void Spin()
    {
        Sound.instances.PlayEffect("button");
        spinButton.interactable = false;

        resultIndex = Random.Range(0, tableValues.Count);
        float slotAngle = 360f / tableValues.Count;
        wheel.localEulerAngles = Vector3.zero;
        wheel.DOLocalRotate(new Vector3(0, 0, 360 * 5 + resultIndex * slotAngle), spinSeconds, RotateMode.LocalAxisAdd)
            .OnComplete(Collect);
    }

    /// <summary>
    /// Pays the slot, closes the wheel and shows the base and VIP parts of the win.
    /// </summary>
    void Collect()
    {
        float baseCredits = tableValues[resultIndex] * bet;
        float credits = baseCredits * vipBet;
        GameData.Instance.GetCoins(credits);

        CloseView();
        GetCreditsView.ShowGetCredits(baseCredits, credits - baseCredits);
    }

    public void CloseView()
    {
        TopUI.instance.CloseMask();
        Destroy(gameObject);
    }
}
