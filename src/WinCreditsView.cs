using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the round's win on the PlaySpinWinAnm step, then lets the level go on with
/// SpinWinAnmPlayEnd.
/// </summary>
public class WinCreditsView : MonoBehaviour
{
    public static WinCreditsView instance;

    public Text totalWinCreditsText;

    /// <summary>
    /// How long a win stays before the level goes on; a spin without win goes on sooner.
    /// </summary>
    public float winShowSeconds = 1f;
    public float noWinShowSeconds = 0.2f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        totalWinCreditsText.text = "0";
        // Removed in OnDestroy.
        BaseLevel.instance.AddStepListen(LevelSteps.PlaySpinWinAnm, ShowSpinWin);
    }

    void OnDestroy()
    {
        // The level may be destroyed first; removing the listener needs no level state.
        if (!ReferenceEquals(BaseLevel.instance, null))
        {
            BaseLevel.instance.RemoveStepListen(LevelSteps.PlaySpinWinAnm, ShowSpinWin);
        }
    }

    void ShowSpinWin()
    {
        totalWinCreditsText.text = BaseLevel.instance.aRoundWinCredits.ToString("n0");
        Invoke("SpinWinShown", BaseLevel.instance.aSpinWinCredits > 0 ? winShowSeconds : noWinShowSeconds);
    }

    void SpinWinShown()
    {
        BaseLevel.instance.SpinWinAnmPlayEnd();
    }
}
