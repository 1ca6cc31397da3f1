using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store and social views' templates: what their code finds by name or in lists.
/// </summary>
public static class StoreViews
{
    /// <summary>The shop's coin packs, ShopData's products without a new config.</summary>
    public static readonly string[] ShopKeys = { "dollor1p99", "dollor4p99", "dollor9p99", "dollor19p99", "dollor49p99", "dollor99p99" };

    public static void Register()
    {
        var shop = Resources.Load<ShopView>(ShopView.viewPath);
        foreach (var key in ShopKeys)
        {
            var item = Templates.Child<AShopItemView>(shop, key);
            item.productKey = key;
            Templates.Child<Button>(item, "button");
            foreach (var text in new[] { "priceText", "creditsText", "diamondText", "vipPointsText" })
            {
                Templates.Child<Text>(item, text);
            }
        }
        Resources.Load<OnSaleView>(OnSaleView.viewPath).fristGo.SetActive(false);
        var rate = Resources.Load<RateUsView>(RateUsView.viewPath);
        Templates.Add<Image>(rate.submitButton.gameObject);
        for (int i = 1; i <= 5; i++)
        {
            Templates.Add<Image>(Templates.Child<Button>(rate.rateStars.transform, "star" + i).gameObject);
        }
    }
}
