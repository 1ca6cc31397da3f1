/*
 * Opens a settings menu from any button that carries MainMenuButton. The menu binds the sound and
 * music toggles to the Sound flags, where on means not muted, and offers close and buy-credits
 * actions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuButton : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(MainMenuView.ShowView);
    }
}

public class MainMenuView : MonoBehaviour {
    public static MainMenuView instance;
    public const string viewPath = "Modules/MainMenuView/MainMenuView";
    public Button closeButton;
    public Button buyCredits;
    public Toggle soundToggle;
    public Toggle musicToggle;
    void Start()
    {
        closeButton.onClick.AddListener(CloseView);
        buyCredits.onClick.AddListener(BuyCredits);
        soundToggle.onValueChanged.AddListener(SoundChanged);
        musicToggle.onValueChanged.AddListener(MusicChanged);

        // Listeners are added first, so setting isOn here can fire SoundChanged or MusicChanged,
        // which only write the same flag back.
        soundToggle.isOn = !Sound.instances.IsSoundOff;
        musicToggle.isOn = !Sound.instances.IsMusicOff;
    }

    void Update()
    {

    }


    public static void ShowView()
    {
        // A non-null instance stops a second menu from loading.
        if (instance != null)
        {
            return;
        }
        instance = TopUI.instance.LoadUI<MainMenuView>(viewPath,AUILayer.defMaskAlpha);
        Sound.instances.PlayEffect("button");
    }

    void CloseView()
    {
        Sound.instances.PlayEffect("button");

        TopUI.instance.CloseMask();
        Destroy(gameObject);
    }

    void MusicChanged(bool isOn)
    {
        Sound.instances.IsMusicOff = !isOn;
    }

    void SoundChanged(bool isOn)
    {
        Sound.instances.IsSoundOff = !isOn;
    }

    void BuyCredits()
    {
        // The menu closes and releases its mask before the shop view opens.
        CloseView();
        ShopView.ShowView();
    }
}
