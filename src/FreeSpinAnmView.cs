/*
 * Free-spin animation view loaded through AnmView. ShowView loads it from viewPath and sets both
 * the current and maximum spin counts to the given number; EndFreeSpin destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FreeSpinAnmView : MonoBehaviour {
    public static FreeSpinAnmView instance;
    public const string viewPath = "Modules/FreeSpinAnm/FreeSpinAnm";
    
    public int curFreeSpinTimes;
    public int maxFreeSpinTimes;

    public float freeSpinWinCredits = 0.0f;

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        UpdateFreeSpinTimes();
    }
    
    static public void ShowView(int freeSpinTimes)
    {
        // instance is replaced on every call; an earlier view is not destroyed here.
        instance = AnmView.instance.LoadAnm<FreeSpinAnmView>(viewPath);
        instance.curFreeSpinTimes = freeSpinTimes;
        instance.maxFreeSpinTimes = freeSpinTimes;
    }

    public void EndFreeSpin()
    {
        Destroy(gameObject);
    }

    public void StartFreeSpinComboAnm()
    {
    }

    void UpdateFreeSpinTimes()
    {

    }
}
