/*
 * Shows a connecting view on the topmost UI layer. Six seconds after Start it swaps the connecting
 * animation for a timeout form, and closing releases the mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetTimeView : MonoBehaviour
{
    public static NetTimeView instance;

    public const string viewPath = "Modules/NetTimeView/NetTimeView";
    public Button closeButton;

    public GameObject connecttingAnm;
    public GameObject timeOutForm;

    // Use this for initialization
    void Start()
    {
        closeButton.onClick.AddListener(CloseView);
        // Invoke looks the method up by its name string, so renaming ShowTimeOutForm silently
        // stops the timeout form from appearing.
        Invoke("ShowTimeOutForm", 6f);
    }

    public static void ShowView(float alpha = AUILayer.defMaskAlpha)
    {

       

        instance = TopestUI.instance.LoadUI<NetTimeView>(viewPath,alpha);

    }

    public void ShowTimeOutForm()
    {
        if (gameObject != null)
        {
            timeOutForm.SetActive(true);
            connecttingAnm.gameObject.SetActive(false);
        }
    }

    public void CloseView()
    {
        TopestUI.instance.CloseMask();
        Destroy(gameObject);
    }
}
