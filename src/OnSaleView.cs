/*
 * Shows a sale offer. Show picks a product key, loads the view, stores the key and fills the texts
 * from ShopData's product table. Buying goes through UnityIAPManager. On success the purchase is
 * credited, the first-purchase flag is set for that offer, and the view closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnSaleView : MonoBehaviour
{
    public const string viewPath = "Modules/OnSaleView/OnSaleView";
    public Button closeButton;
    public Button buyButton;

    public Text coinsText;
    public Text priceText;
    public Text extraText;
    public Text vipPoints;

    string productKey;

    public GameObject fristGo;
    private void Start()
    {
        closeButton.onClick.AddListener(CloseView);
        buyButton.onClick.AddListener(BuyProduct);
    }


    private void Update()
    {

    }

    public static OnSaleView Show()
    {
        var key = string.Empty;
        // When there are no sale keys, no view opens and null is returned. Otherwise the "frist"
        // offer is used until it has been bought, and after that a random sale key is used.
        if (ShopData.Instance.saleKeysList.Count > 0)
        {
            if (!ShopData.Instance.hasGetFrist.data)
            {
                key = "frist";
            }
            else
            {
                key = ShopData.Instance.saleKeysList.GetRandom();
            }
        }
        else
        {
            return null;
        }
        var oSale = TopUI.instance.LoadUI<OnSaleView>(viewPath, AUILayer.defMaskAlpha);
        oSale.productKey = key;
        oSale.Init();
        return oSale;
    }

    void Init()
    {
        AProduct aProduct = null;
        // If the key is missing from the table, every text keeps its prefab value.
        if (ShopData.Instance.allProductDic.ContainsKey(productKey))
        {
            aProduct = ShopData.Instance.allProductDic[productKey];
            priceText.text = "$" + aProduct.price.ToString("n2");
            coinsText.text = aProduct.credits.ToString("n0");
            if (aProduct.vipPoints > 0)
            {
                vipPoints.gameObject.SetActive(true);
                vipPoints.text = "+" + aProduct.vipPoints.ToString("n0") + " VIP POINTS";
            }
            else
            {
                vipPoints.gameObject.SetActive(false);
            }
            // For example, 500,000 credits at 4.99 gives (10 - 4.99 - 0.01) * 100 = 500, shown as
            // "500% EXTRA".
            extraText.text = (((aProduct.credits / 50000f) - aProduct.price - 0.01) * 100).ToString("n0") + "% EXTRA";
            if (aProduct.ProducrID == "frist")
            {
                // fristGo is only ever turned on here, so in every other case its state comes from
                // the prefab.
                fristGo.gameObject.SetActive(true);
            }
        }
    }

    public void BuyProduct()
    {

        var productId = productKey;

        AProduct product = null;
        if (ShopData.Instance.allProductDic.ContainsKey(productId))
        {
            product = ShopData.Instance.allProductDic[productId];
            // The failure callback does nothing, so the view stays open for another try.
            UnityIAPManager.BuyProducts(productId, (ca) =>
            {
                ShopData.Instance.OnSaleSuccess(product);
                if (productId == "frist")
                {
                    ShopData.Instance.hasGetFrist.data=true;
                }

                CloseView();
            }, () =>
            {

            });
        }
    }



    public void CloseView()
    {
        if (gameObject != null)
        {
            TopUI.instance.CloseMask();
            Sound.instances.PlayEffect("button");
            Destroy(gameObject);
        }

    }
}
