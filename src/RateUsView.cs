/*
 * Runs the rate-us popup: a star form that pays a one-time coin reward and sends five-star raters
 * to the store page, plus a Google Play button with its own one-time reward. ShowView loads the
 * prefab through TopUI and opens the star form, and Start attaches the button listeners. Both
 * reward flags live in PlayerPrefs, so each reward is paid at most once while the flag is kept,
 * and the Google Play flag also makes RateUsButton skip this popup. The exit paths end in
 * CloseView, which destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RateUsView : MonoBehaviour
{
    public static RateUsView instance;

    public const string appUrl = "https://play.google.com/store/apps/details?id=com.example.app";

    /// <summary>
    /// The view path.
    /// </summary>
    public const string viewPath = "Modules/RateUs2/RateUsView2";

    /// <summary>
    /// The rate star number.
    /// </summary>
    private int rateStarNum = 0;

    /// <summary>
    /// The local rate form.
    /// </summary>
    public GameObject localRateForm;

    /// <summary>
    /// The submit button.
    /// </summary>
    public Button submitButton;
    /// <summary>
    /// The no thanks.
    /// </summary>
    public Button noThanks;

    public GameObject rateStars;
    public Text localRateRewardText;
    public float localReward = 10000;

    public GameObject subForm;
    public Text googlePlayRateRewardText;
    public float googlePlayReward = 20000;

    public Button declineButton;
    public Button rateInGooglePlayButton;

    int isLoacalReward = 0;

    public int IsLocalReward
    {
        get
        {
            // Read from PlayerPrefs on every access so it survives restarts; 0 means the local
            // reward is still unpaid.
            return PlayerPrefs.GetInt("RateApp_isLoacalReward", 0);
        }
        set
        {
            isLoacalReward = value;
            PlayerPrefs.SetInt("RateApp_isLoacalReward", isLoacalReward);
        }

    }

    int isGooglePlayReward = 0;

    public int IsGooglePlayReward
    {
        get
        {
            // 0 means the Google Play reward is still unpaid; RateUsButton reads the same key.
            return PlayerPrefs.GetInt("RateApp_isGooglePlayReward", 0);
        }
        set
        {
            isGooglePlayReward = value;
            PlayerPrefs.SetInt("RateApp_isGooglePlayReward", isGooglePlayReward);
        }
    }

    // Use this for initialization
    void Start()
    {
        ToStart();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// add listenrs
    /// </summary>
    void ToStart()
    {
        submitButton.onClick.AddListener(() =>
                                        {
            ConfirmLocalRate();
        }
                                        );

        noThanks.onClick.AddListener(() =>
                                    {
            CloseView();
        }
                                    );
        declineButton.onClick.AddListener(() =>
                                         {
            CloseView();
        }
                                         );
        rateInGooglePlayButton.onClick.AddListener(() =>
                                                  {
            RateAppInGooglePlay();
        }
                                                  );
    }

    /// <summary>
    /// Opens the form.
    /// </summary>
    public void OpenLocalRateForm()
    {
        Sound.instances.PlayEffect("button");
        gameObject.SetActive(true);
        localRateForm.SetActive(true);
        submitButton.GetComponent<Image>().color = Color.white;
        submitButton.enabled = false;
        localRateRewardText.text = localReward.ToString("n0") + " Coins";
        foreach (var image in rateStars.GetComponentsInChildren<Image>())
        {
            image.color = Color.grey;
        }
        for (int i = 0; i < rateStars.GetComponentsInChildren<Button>().Length; i++)
        {
            // Copies the loop index so each closure keeps its own value; the third star button
            // calls RateStarsNum(3).
            int j = i;
            // Clearing first stops listeners from piling up if the form is opened again.
            rateStars.GetComponentsInChildren<Button>()[i].onClick.RemoveAllListeners();
            rateStars.GetComponentsInChildren<Button>()[i].onClick.AddListener(() =>
                {
                RateStarsNum(j + 1);
            }
                                                                              );
        } 

        // Final state is grey and disabled until RateStarsNum runs, so a rating of 0 cannot be
        // submitted.
        submitButton.GetComponent<Image>().color = Color.gray;
        submitButton.enabled = false;
    }

    void RateStarsNum(int num)
    {
        rateStarNum = num;
        submitButton.GetComponent<Image>().color = Color.white;
        submitButton.enabled = true;
        // Lights the first num star images and greys the rest, e.g. num 3 makes images 0 to 2
        // white and 3 and 4 grey; it indexes five Images under rateStars.
        for (int i = 0; i < 5; i++)
        {
            if (i < num)
            {
                rateStars.GetComponentsInChildren<Image>()[i].color = Color.white;
            }
            else
            {
                rateStars.GetComponentsInChildren<Image>()[i].color = Color.grey;
            }
        }
    }

    /// <summary>
    /// Confirms the local rate.
    /// </summary>
    void ConfirmLocalRate()
    {
        CloseLocalRateForm();

        // Paid once: the flag is set to 1 right after, so later submissions skip this block.
        if (IsLocalReward == 0)
        {
            GameData.Instance.GetCoins(localReward);
            AnmCoin.ShowAnm(localReward, LobbyView.instance.rateUsButton, LobbyView.instance.totalCoinsTextTrans, false);
            IsLocalReward = 1;
            CloseView();
        }
        // Only a five-star rating opens the store page; lower ratings just close the popup.
        if (rateStarNum >= 5)
        {
            Application.OpenURL(appUrl);
            CloseView();
        }
        else
        {
            CloseView();
        }
    }

    /// <summary>
    /// Closes the form.
    /// </summary>
    void CloseLocalRateForm()
    {
        localRateForm.SetActive(false);
    }

    /// <summary>
    /// Opens the google play rate form.
    /// </summary>
    void OpenGooglePlayRateForm()
    {
        Sound.instances.PlayEffect("button");
        subForm.SetActive(true);

        // Shows the amount grouped with no decimals, e.g. 20000 as "20,000 Coins".
        googlePlayRateRewardText.text = googlePlayReward.ToString("n0") + " Coins";
    }

    /// <summary>
    /// Rates the app in google play.
    /// </summary>
    void RateAppInGooglePlay()
    {
        // Coins are paid only while the flag is 0, but the store page opens on every click.
        if (IsGooglePlayReward == 0)
        {
            GameData.Instance.GetCoins(googlePlayReward);
            AnmCoin.ShowAnm(googlePlayReward, LobbyView.instance.rateUsButton, LobbyView.instance.totalCoinsTextTrans, false);
            // From now on RateUsButton opens the store page directly instead of this popup.
            IsGooglePlayReward = 1;
        }
        Application.OpenURL(appUrl);
        CloseView();
    }

    /// <summary>
    /// Shows the view.
    /// </summary>
    public static void ShowView()
    {
        // The static instance is replaced with the newly loaded popup on each call.
        instance = TopUI.instance.LoadUI<RateUsView>(viewPath);
        instance.OpenLocalRateForm();
    }

    /// <summary>
    /// Closes the view.
    /// </summary>
    public void CloseView()
    {
        Sound.instances.PlayEffect("button");
        TopUI.instance.CloseMask();
        // Destroy takes effect at the end of the frame, so code after CloseView in the same call
        // still runs.
        GameObject.Destroy(this.gameObject);
    }
}
