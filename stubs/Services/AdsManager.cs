// Stand-in for the rewarded-ad service: no ad network here, so the ad counts as watched and the
// reward is reported on the next frame.
using System;
using System.Collections;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static void PlayRewardAds(Action rewarded)
    {
        var host = new GameObject("AdsManager").AddComponent<AdsManager>();
        DontDestroyOnLoad(host.gameObject);
        host.StartCoroutine(host.Report(rewarded));
    }

    private IEnumerator Report(Action rewarded)
    {
        yield return null;
        Destroy(gameObject);
        rewarded();
    }
}
