/*
 * Popup announcing won free spins. In test mode it is skipped and the level is told at once that
 * the combo animation ended. Otherwise a mask is shown and the popup loaded, and its OK button
 * closes the mask, destroys the popup and signals the level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CYBEREL.Game;

public class FreeSpinComboAnmView : MonoBehaviour
{
    public static FreeSpinComboAnmView instance;
    public const string viewPath = "Modules/FreeSpinAnm/FreeSpinComboAnmView";
    
    public Text getFreeSpinTimesText;
    public Button okButton;

    // Use this for initialization
    void Start()
    {
       okButton.onClick.AddListener(StartFreeSpin);
       getFreeSpinTimesText.text = CardData.instance.freeSpinCombTimes.ToString();
    }
    
    static public void ShowView()
    {
        if (Main.instance.isTestMode)
        {
            BaseLevel.instance.FreeSpinComboAnmEnd();
        }
        else
        {
            AnmView.instance.ShowMask(AUILayer.defMaskAlpha);
            AnmView.instance.LoadAnm<FreeSpinComboAnmView>(viewPath, instance);
        }
    }

    void StartFreeSpin()
    {
        Sound.instances.PlayEffect("button");
        AnmView.instance.CloseMask();
        Destroy(gameObject);
        BaseLevel.instance.FreeSpinComboAnmEnd();
    }
}
