using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spin button and the auto spin switch of a level.
/// </summary>
public class UISpin : MonoBehaviour
{
    public static UISpin instance;

    public Button spinButton;
    public Toggle autoSpinToggle;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // A level starts without auto spin.
        autoSpinToggle.isOn = false;
        spinButton.onClick.AddListener(ClickSpin);
        autoSpinToggle.onValueChanged.AddListener(AutoSpinChanged);
    }

    void ClickSpin()
    {
        BaseLevel.instance.ClickSpin();
    }

    /// <summary>
    /// Switched on while the level is idle, auto spin starts a spin; the level starts the next
    /// ones at each round end.
    /// </summary>
    void AutoSpinChanged(bool isOn)
    {
        BaseLevel.instance.isAutoSpining = isOn;
        if (isOn && !BaseLevel.instance.isSpining)
        {
            BaseLevel.instance.ClickSpin();
        }
    }
}
