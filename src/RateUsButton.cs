/*
 * Opens the store page directly once RateUsView has stored its Google Play reward flag as 1; until
 * then it shows the rating popup instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(ClickButton);
    }

    void ClickButton()
    {
        if (PlayerPrefs.GetInt("RateApp_isGooglePlayReward", 0) == 1)
        {
            Application.OpenURL(@"https://play.google.com/store/apps/details?id=com.example.app");
        }
        else
        {
            RateUsView.ShowView();
        }
    }
}
