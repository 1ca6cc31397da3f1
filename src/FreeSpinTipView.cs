/*
 * Free-spin tip shown during a level. It displays remaining and total free spins with a progress
 * bar, refreshes at each spin start and free-spin start through BaseLevel step listeners, and
 * closes itself when free spins end.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FreeSpinTipView : MonoBehaviour
{
    public static FreeSpinTipView instance;
    public const string viewPath = "Modules/FreeSpinAnm/FreeSpinTipView";

    public Text remainTimesText;
    public Text totalTimesText;
    public AnmImgFillAmount progressBarAnm;

    // Use this for initialization
    void Start()
    {
        RefreshTimes();

        BaseLevel.instance.AddStepListen(LevelSteps.ASpinStart, RefreshTimes);
        BaseLevel.instance.AddStepListen(LevelSteps.AFreeSpinStart, RefreshTimes);

        BaseLevel.instance.AddStepListen(LevelSteps.FreeSpinEnd, CloseView);

        // Reparented under the level UI with worldPositionStays false, so it keeps its local
        // layout there.
        transform.SetParent(LevelUIView.instance.transform,false);
    }


    static public void ShowView()
    {
        instance = TopUI.instance.LoadUIWithOutMask<FreeSpinTipView>(viewPath);
    }

    public void PlayShowAnm()
    {
        // Turning the object off and on re-runs its components' OnEnable, which restarts animation
        // driven by enabling.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void RefreshTimes()
    {
        remainTimesText.text = BaseLevel.instance.aRoundReuslt.nextFreeSpinTimes.ToString();
        totalTimesText.text = BaseLevel.instance.aRoundReuslt.totalFreeSpins.ToString();
        // Multiplying by 1.0f makes the division floating-point; 3 left of 10 gives 0.3 rather
        // than integer 0.
        progressBarAnm.PlayAnm(BaseLevel.instance.aRoundReuslt.nextFreeSpinTimes * 1.0f / BaseLevel.instance.aRoundReuslt.totalFreeSpins,1,0);
    }

    /// <summary>
    /// Removes the same three listeners added in Start before destroying, so BaseLevel does not
    /// call into a destroyed view.
    /// </summary>
    public void CloseView()
    {
        BaseLevel.instance.RemoveStepListen(LevelSteps.ASpinStart, RefreshTimes);
        BaseLevel.instance.RemoveStepListen(LevelSteps.AFreeSpinStart, RefreshTimes);

        BaseLevel.instance.RemoveStepListen(LevelSteps.FreeSpinEnd, CloseView);

        Destroy(gameObject);
    }
}
