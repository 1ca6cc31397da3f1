using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Lazily created singleton catalogue of purchasable products, built once from remote config or the
/// hard-coded list.
/// </summary>
public class ShopData
{
    public const string shopDataConfigKey = "ShopDataConfig";
    /// <summary>
    /// Passed as the default to GetConfigDic for the shop key.
    /// </summary>
    public const string localShopDataConfig = "hasSpecailOffer=0,shopKeys=dollor1p99|dollor2p99|dollor4p99|dollor9p99|dollor19p99|dollor49p99";
    public string[] shopKeys;

    public const string specailOfferConfigKey = "specailOfferConfig2";
    public const string localSpecailOfferConfig = "hasSpecailOffer=1,saleKeys=sale1p99_500k|sale4p99_2m|sale9p99_5m|sale19p99_20m|";
    public bool hasSpecailOffer = false;

    #region ins

    private static ShopData _instance;

    #endregion

    /// <summary>
    /// curnt config dic
    /// </summary>
    Dictionary<string, string> configDic = new Dictionary<string, string>();

    /// <summary>
    /// all product.
    /// key=uid
    /// </summary>
    public Dictionary<string, AProduct> allProductDic = new Dictionary<string, AProduct>();
    public List<string> allProductKeysList = new List<string>();
    public List<AProduct> allProducList = new List<AProduct>();

    Dictionary<string, string> specailOfferConfigDic = new Dictionary<string, string>();
    public List<string> saleKeysList = new List<string>();

    #region data

    /// <summary>
    /// Gets the total cost dollors.
    /// </summary>
    /// <value>The total cost dollors.</value>
    public SFloat totalCostDollors = new SFloat("ShopData_TotalCostDollors");
    /// <summary>
    /// Gets the total buy credits.
    /// </summary>
    /// <value>The total buy credits.</value>
    public SFloat totalBuyCredits = new SFloat("ShopData_TotalBuyCredits");
    /// <summary>
    /// Gets the total buy diamonds.
    /// </summary>
    /// <value>The total buy diamonds.</value>
    public SInt totalBuyDiamonds = new SInt("ShopData_TotalBuyDiamonds");
    /// <summary>
    /// Gets the total buy times.
    /// </summary>
    /// <value>The total buy times.</value>
    public SInt totalBuyTimes = new SInt("ShopData_TotalBuyTimes");
    /// <summary>
    /// Gets a value indicating whether this Data has get first reward.
    /// </summary>
    /// <value><c>true</c> if this instance has get frist; otherwise, <c>false</c>.</value>
    public SBool hasGetFrist = new SBool("ShopData_HasGetFrist");

    #endregion

    #region Constructed

    /// <summary>
    /// Initializes a new instance of the <see cref="ShopData"/> class.
    /// </summary>
    public ShopData()
    {
    }
    #endregion

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static ShopData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShopData();
                _instance.Init();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    void Init()
    {
        GetConfig();
    }

    /// <summary>
    /// Gets the config.
    /// </summary>
    void GetConfig()
    {
        // Cleared first because Dictionary.Add throws on a duplicate key if the catalogue is
        // rebuilt.
        allProductDic.Clear();
        allProducList.Clear();
        configDic = UnityRemoteConfig.Instance.GetConfigDic(shopDataConfigKey, localShopDataConfig);
        specailOfferConfigDic = UnityRemoteConfig.Instance.GetConfigDic(specailOfferConfigKey, localSpecailOfferConfig);

        // Without new config the catalogue is hard-coded; every id must be unique, or Add throws
        // ArgumentException.
        if (!Main.instance.HasNewConfig)
        {
            allProductDic.Add("dollor1p99", new AProduct("dollor1p99", 1.99f, 100000, 0, 200));
            allProductDic.Add("dollor4p99", new AProduct("dollor4p99", 4.99f, 300000, 0, 500));
            allProductDic.Add("dollor9p99", new AProduct("dollor9p99", 9.99f, 800000, 0, 1000));
            allProductDic.Add("dollor19p99", new AProduct("dollor19p99", 19.99f, 2000000, 0, 2000));
            allProductDic.Add("dollor49p99", new AProduct("dollor49p99", 49.99f, 7000000, 0, 10000));
            allProductDic.Add("dollor99p99", new AProduct("dollor99p99", 99.99f, 20000000, 0, 20000));

            allProductDic.Add("dollor4p99_500k", new AProduct("dollor4p99_500k", 4.99f, 500000, 0, 500));
            allProductDic.Add("dollor9p99_1.5m", new AProduct("dollor9p99_1.5m", 9.99f, 1500000, 0, 1000));
            allProductDic.Add("dollor19p99_5m", new AProduct("dollor19p99_5m", 19.99f, 5000000, 0, 2000));
            allProductDic.Add("dollor49p99_20m", new AProduct("dollor49p99_20m", 49.99f, 20000000, 0, 10000));
            allProductDic.Add("dollor99p99_50m", new AProduct("dollor99p99_50m", 99.99f, 50000000, 0, 20000));

            allProductDic.Add("sale1p99", new AProduct("sale1p99", 1.99f, 1000000, 0, 0));
            allProductDic.Add("sale4p99", new AProduct("sale4p99", 4.99f, 3000000, 0, 0));
            allProductDic.Add("sale9p99", new AProduct("sale9p99", 9.99f, 8000000, 0, 0));

            allProductDic.Add("sale1p99_500k", new AProduct("sale1p99_500k", 1.99f, 500000, 0, 0));
            allProductDic.Add("sale4p99_2m", new AProduct("sale4p99_2m", 4.99f, 2000000, 0, 0));
            allProductDic.Add("sale9p99_5m", new AProduct("sale9p99_5m", 9.99f, 5000000, 0, 0));
            allProductDic.Add("sale19p99_20m", new AProduct("sale19p99_20m", 19.99f, 20000000, 0, 0));

            allProductDic.Add("frist", new AProduct("frist", 0.99f, 1000000, 0, 0));
        }
        else
        {
            // Each configured key loads its own remote entry for price, credits, diamonds and
            // vipPoints; a key repeated in shopKeys would throw on Add.
            string shopKeysStr = configDic.GetString("shopKeys", "dollor1p99|dollor99p99|dollor4p99|dollor9p99|dollor19p99|dollor49p99");
            shopKeys = shopKeysStr.Split('|');
            for (int i = 0; i < shopKeys.Length; i++)
            {
                allProductDic.Add(shopKeys[i], new AProduct(shopKeys[i], string.Empty));
            }
        }

        hasSpecailOffer = specailOfferConfigDic.GetInt("hasSpecailOffer", 0) == 1;
        saleKeysList = specailOfferConfigDic.GetStrings("saleKeys");

        foreach (var data in allProductDic)
        {
            allProducList.Add(data.Value);
            allProductKeysList.Add(data.Key);
            Debug.Log("添加商品" + "_" + data.Key);
        }
        // "piggybank1p99" is only a key here, not in allProductDic, so BuyProduct(string) ignores
        // it.
        allProductKeysList.Add("piggybank1p99");
    }

    /// <summary>
    /// Buies the product.
    /// •	Make product buy in from the store 
    /// •	Success into award.>>BuySuccess
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public void BuyProduct(string productId)
    {
        AProduct product = null;
        // Unknown ids are ignored silently, and the failure callback does nothing.
        if (allProductDic.ContainsKey(productId))
        { 
            product = allProductDic[productId];
            // The product is captured by the closure because the success callback can run after
            // this method returns.
            UnityIAPManager.BuyProducts(productId, (ca) => { BuySuccess(product); }, () => { });
        }
    }

    /// <summary>
    /// Buies the product.
    /// </summary>
    /// <param name="product">Product.</param>
    public void BuyProduct(AProduct product)
    {
        // AProduct does not override Equals, so only instances taken from this catalogue pass.
        if (allProducList.Contains(product))
        {
            BuyProduct(product.ProducrID);
        }
    }

    /// <summary>
    /// Buies the success.
    /// add :credits,exp,diamonds ,times
    /// </summary>
    /// <param name="product">Product.</param>
    void BuySuccess(AProduct product)
    {
        ShopView.instance.CloseView();

        //Add vip exp
        VipData.Instance.AddVipExp(product.vipPoints);
        //Add coins
        float coins = product.credits*VipData.Instance.GetCurVipInfo().coinsPurchaseBet;
        GameData.Instance.GetCoins(coins);
        //Add diamonds
        var diamonds = product.vipPoints;
        GameData.Instance.GetDiamonds(diamonds);
        //Display
        GetCreditsView.ShowGetCredits(product.credits , coins - product.credits, false) ;

        // The price is truncated, then raised by 1: 4.99 gives 5 and 0.99 gives 1.
        LegendsData.Instance.AddLegendBox(2,(int)product.price+1);

        #region data

        totalBuyTimes.data++;

        #endregion
    }


    /// <summary>
    /// Raises the sale success event.
    /// </summary>
    /// <param name="product">Product.</param>
    public void OnSaleSuccess(AProduct product)
    {
        //first buy
        if (product.ProducrID == "frist")
        {
            hasGetFrist.data = true;
        }
        #region data

        totalBuyTimes.data++;
        #endregion

        VipData.Instance.AddVipExp(product.vipPoints);
        float coins = product.credits;
        GameData.Instance.GetCoins(coins);
        var diamonds = product.vipPoints;
        GameData.Instance.GetDiamonds(diamonds);
        GetCreditsView.ShowGetCredits(product.credits , coins - product.credits, false) ;
    }

    void BuyFailed(AProduct product)
    { }
}

/// <summary>
/// a product.
/// </summary>
public class AProduct
{
    /// <summary>
    /// uid
    /// </summary>
    private string productID = string.Empty;
    public float price = 0;
    public float credits = 0;
    public float diamonds = 0;
    public int vipPoints;

    /// <summary>
    /// product Tages.
    /// sale and any Marketing
    /// </summary>
    public List<ATag> tags = new List<ATag>();

    /// <summary>
    /// use for config 
    /// </summary>
    Dictionary<string, string> configDic = new Dictionary<string, string>();

    /// <summary>
    /// Initializes a new instance of the <see cref="AProduct"/> class.
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public AProduct(string productId)
    {
        // Only the id is set; price, credits and other values stay 0.
        productID = productId;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AProduct"/> class.
    /// the product base data
    /// </summary>
    public AProduct(string id, float price, float credits, float diamonds, int vipPoints)
    {
        productID = id;
        this.price = price;
        this.credits = credits;
        this.diamonds = diamonds;
        this.vipPoints = vipPoints;
    }

    public AProduct(string productKey,string def)
    {
        productID=productKey;
        //load config from remote
        configDic =  UnityRemoteConfig.Instance.GetConfigDic(productKey,def);

        // Fields missing from the remote entry fall back to 0.
        price = configDic.GetFloat("price", 0);
        credits = configDic.GetFloat("credits", 0);
        diamonds = configDic.GetFloat("diamonds", 0);
        vipPoints = configDic.GetInt("vipPoints", 0);
    }

    /// <summary>
    /// Gets the producr I.
    /// </summary>
    /// <value>The producr I.</value>
    public string ProducrID { get { return productID; } }
}
