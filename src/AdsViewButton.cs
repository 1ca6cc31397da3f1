/*
 * Lobby button that starts a rewarded ad and toggles an availability badge; the badge is rechecked
 * every second and again after a successful watch.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsViewButton : MonoBehaviour {

    public GameObject hasAdsLogo;

    // Use this for initialization
    void Start () {
        GetComponent<Button>().onClick.AddListener(PlayAds);

        // The first check runs at once, then repeats every second.
        InvokeRepeating("CheckAds",0,1);
    }

    public void CheckAds()
    {
        if (AdsData.Instance.CanWatchVedio())
            hasAdsLogo.gameObject.SetActive(true);
        else
            hasAdsLogo.gameObject.SetActive(false);
    }

    public void PlayAds()
    {
        if (AdsData.Instance.CanWatchVedio())
        {
            AdsData.Instance.WatchAVideo(() =>
            {
                AnmCoin.ShowAnm(0, LobbyView.instance.adsButton, LobbyView.instance.totalCoinsTextTrans);
                CheckAds();
            });

        }
    }
}
