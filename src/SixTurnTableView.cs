/*
 * Shows a six-slot wheel that stops on a slot chosen by the caller. Show loads the prefab and
 * stores the result index and a callback. Pressing spin rotates the wheel, plays the win
 * animation, and two seconds later closes the view and runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SixTurnTableView : MonoBehaviour
{
    public const string viewPath = "Modules/SixTurnTableView/SixTurnTableView";

    /// <summary>
    /// spin button.
    /// </summary>
    public Button spinButton;
    /// <summary>
    /// The choose Index.
    /// </summary>
    public int chooseIndex;

    /// <summary>
    /// The turntableTrans.
    /// </summary>
    public Transform turntableTrans;

    public GameObject[] items;

    public GameObject winAnm;

    /// <summary>
    /// end action
    /// </summary>
    public System.Action endAction;

    // Use this for initialization
    void Start()
    {
        // These lookups replace any inspector references, so the children must be named
        // "turntable" and "spinButton".
        turntableTrans = transform.Find("turntable");
        spinButton = transform.Find("spinButton").GetComponent<Button>();

        //buttons
        spinButton.onClick.AddListener(Play);

        for (int c = 6, i = 0; i < c; i++)
        {
            items[i].gameObject.SetActive(true);
            // Integer math spaces the six items 60 degrees apart: 0, 60, ..., 300.
            items[i].transform.localEulerAngles = new Vector3(0, 0, i * 360 / c);
        }
    }

    public static SixTurnTableView Show(int result, System.Action endAction)
    {
        var turntableView = TopUI.instance.LoadUI<SixTurnTableView>(viewPath);
        turntableView.chooseIndex = result;
        turntableView.endAction = endAction;
        return turntableView;
    }

    /// <summary>
    /// Play this instance.
    /// </summary>
    public void Play()
    {
        //6*60
        float value = 3600 + chooseIndex * 60 - 30;

        // Disabled so a second press cannot start another spin.
        spinButton.enabled = false;

        ResourcesMansger.Instance.LoadEffect("Parts/StarTraiPart/StarTraiPart",transform,Vector3.zero);
        ResourcesMansger.Instance.LoadEffect("Parts/StarExplandPart/StarExplandPart", transform, Vector3.zero);
        

        // Adds ten full turns plus chooseIndex*60 - 30 degrees over 5.5 seconds; chooseIndex 2
        // gives 3690, ending 90 degrees past the start.
        turntableTrans.DOLocalRotate(new Vector3(0, 0, value), 5.5f, RotateMode.LocalAxisAdd).OnComplete(ShowResult);
    }

    /// <summary>
    /// Shows the result.
    /// </summary>
    void ShowResult()
    {
        winAnm.SetActive(false);
        // Turning it off first lets it be activated again from inactive, even if it was already
        // active.
        winAnm.SetActive(true);
        // Invoke finds the method by name, so this string must match CloseView exactly.
        Invoke("CloseView", 2f);
    }

    /// <summary>
    /// Raises the wheel finish event.
    /// </summary>
    void CloseView()
    {
        TopUI.instance.CloseMask();
        GameObject.Destroy(this.gameObject);

        if (endAction != null)
        {
            // Destroy completes at frame end, so the callback still runs here.
            endAction();
        }
    }
}
