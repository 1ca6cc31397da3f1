using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coming-soon pop-up kept as one static instance. ShowView loads it the first time and later
/// reactivates a hidden one along with the mask; CloseView destroys it.
/// </summary>
public class ComingSoonView : MonoBehaviour
{
    public static ComingSoonView instance;
    public const string viewPath = "Modules/ComingSoon/ComingSoon";

    public Button closeButton;

    // Use this for initialization
	void Start () {
		closeButton.onClick.AddListener(CloseView);
	}

    //显示界面
    public static void ShowView()
    {
        if (instance == null)
        {
            instance = TopUI.instance.LoadUI<ComingSoonView>(viewPath);
        }
        else
        {
            // A view that is already visible is left alone, so repeated clicks do not stack masks.
            if (!instance.gameObject.activeInHierarchy)
            {
                instance.gameObject.SetActive(true);
                TopUI.instance.ShowMask(AUILayer.defMaskAlpha);
            }
        }
    }

    //关闭界面
    public void CloseView()
    {
        TopUI.instance.CloseMask();
        Destroy(this.gameObject);
    }
}
