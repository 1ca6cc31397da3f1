/*
 * A click first fetches network time behind a waiting view. On success it closes the mask and
 * waiting view and opens the daily bonus panel; on failure it shows the timeout form.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyBonusButton : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		GetComponent<Button>().onClick.AddListener(ClickDailyBonusButton);
	}

	void ClickDailyBonusButton()
	{
        NetTimeView.ShowView(AUILayer.defMaskAlpha);
        NTPTime.Instance.GetNetTime(
            delegate (DateTime time)
            {
				TopestUI.instance.CloseMask();
                NetTimeView.instance.CloseView();
				DailyBonusView.ShowView();
            },
            delegate ()
            {
                NetTimeView.instance.ShowTimeOutForm();
            });
    }

}
