using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Big win popup: shows the coins won and, when closed by its button or after a few seconds,
/// calls the end action.
/// </summary>
public class BigWinAnm : MonoBehaviour
{
    public static BigWinAnm instance;
    public const string viewPath = "Modules/BigWinAnm/BigWinAnm";

    public Button okButton;
    public Text winCreditsText;
    public float showSeconds = 4f;

    private Action endAction;
    private bool isClosed;

    void Start()
    {
        okButton.onClick.AddListener(CloseView);
        Invoke("CloseView", showSeconds);
    }

    /// <summary>
    /// The credits are only shown: callers pay them. Test mode shows nothing and ends at once.
    /// </summary>
    public static void ShowView(float credits, Action end)
    {
        if (Main.instance.isTestMode)
        {
            if (end != null)
            {
                end();
            }
            return;
        }

        AnmView.instance.ShowMask(AUILayer.defMaskAlpha);
        instance = AnmView.instance.LoadAnm<BigWinAnm>(viewPath);
        instance.endAction = end;
        instance.winCreditsText.text = credits.ToString("n0");
    }

    public void CloseView()
    {
        if (isClosed)
        {
            return;
        }
        isClosed = true;
        CancelInvoke("CloseView");
        Sound.instances.PlayEffect("button");
        AnmView.instance.CloseMask();
        Destroy(gameObject);
        if (endAction != null)
        {
            endAction();
        }
    }
}
