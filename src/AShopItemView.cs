/*
 * Shows one shop product, picked by the productKey set on the component, and starts its purchase
 * when clicked. On Start it looks the product up in ShopData, fills the price, credits, diamond
 * and VIP point labels, and sends the product's ID to ShopData.BuyProduct on each click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AShopItemView : MonoBehaviour
{
    private AProduct product;

    public string productKey = string.Empty;

    /// <summary>
    /// The uid.
    /// </summary>
    private string uid = string.Empty;

    public UnityAction buySuccessSpecailAction;
    public UnityAction buyFailSpecialAction;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    Button button;
    Text priceText;
    Text creditsText;
    Text diamondText;
    Text vipPointsText;

    void Init()
    {
        // A productKey that allProductDic lacks makes this lookup throw, so the key must match one
        // ShopData loaded.
        product = ShopData.Instance.allProductDic[productKey];

        uid = product.ProducrID;

        button = transform.FindChild<Button>("button");
        priceText = transform.FindChild<Text>("priceText");
        creditsText = transform.FindChild<Text>("creditsText");
        diamondText = transform.FindChild<Text>("diamondText");
        vipPointsText = transform.FindChild<Text>("vipPointsText");

        button.onClick.AddListener(BuyCredits);

        // "n2" keeps two decimals, so 4.99 shows as "$4.99"; "n0" below groups digits with no
        // decimals.
        priceText.text = "$" + product.price.ToString("n2");
        creditsText.text = product.credits.ToString("n0");
        diamondText.text = product.diamonds.ToString("n0");
        vipPointsText.text = "+" + product.vipPoints.ToString("n0") + " VIP POINTS";
    }

    void BuyCredits()
    {
        ShopData.Instance.BuyProduct(uid);
    }
}
