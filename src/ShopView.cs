using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class ShopView : MonoBehaviour
{
    public static ShopView instance;

    /// <summary>
    /// The view path.
    /// </summary>
    public const string viewPath = "Modules/Shop/Shop";

    public Button closeButton;

	// Use this for initialization
	void Start ()
    {
        // Destroy is deferred to the end of the frame, so the sale offer is still shown after
        // CloseView in this same call.
        closeButton.onClick.AddListener(() => {
        
          CloseView();
            if (ShopData.Instance.hasSpecailOffer)
            {
                OnSaleView.Show();
            }
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the view.
    /// </summary>
    public static void ShowView()
    {
        Sound.instances.PlayEffect("shopOpen");
        // Replaced on every open; ShopData.BuySuccess closes the shop through this reference.
        instance = TopUI.instance.LoadUI<ShopView>(viewPath);
    }

    /// <summary>
    /// Closes the view.
    /// </summary>
    public void CloseView()
    {
        Sound.instances.PlayEffect("button");
        TopUI.instance.CloseMask();
        GameObject.Destroy(this.gameObject);
    }
}
