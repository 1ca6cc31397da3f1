using UnityEngine;
using DG.Tweening;

/// <summary>
/// Coins flying from where they were won to a coins counter. Only the show: callers credit the
/// coins themselves.
/// </summary>
public class AnmCoin : MonoBehaviour
{
    public static AnmCoin instance;

    public float flySeconds = 1f;
    /// <summary>
    /// Time between two coins leaving.
    /// </summary>
    public float coinInterval = 0.05f;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A few coins fly from one place to another; moreCoins sends twice as many.
    /// </summary>
    public static void ShowAnm(float value, Transform from, Transform to, bool moreCoins = false)
    {
        if (from == null)
        {
            return;
        }
        ShowAnm(value, from.position, to, moreCoins);
    }

    public static void ShowAnm(float value, Vector3 from, Transform to, bool moreCoins = false)
    {
        if (instance == null)
        {
            return;
        }
        instance.Fly(from, to, moreCoins ? 10 : 5, instance.flySeconds);
    }

    public void ShowCoinAnm(Transform from, Transform to, int count, float seconds)
    {
        if (from == null)
        {
            return;
        }
        Fly(from.position, to, count, seconds);
    }

    /// <summary>
    /// Each coin is a placeholder object that moves to the target and is destroyed there.
    /// </summary>
    void Fly(Vector3 from, Transform to, int count, float seconds)
    {
        if (to == null)
        {
            return;
        }
        Vector3 end = to.position;
        for (int i = 0; i < count; i++)
        {
            GameObject coin = new GameObject("coin");
            coin.transform.SetParent(transform, false);
            coin.transform.position = from;
            coin.transform.DOMove(end, seconds).SetDelay(i * coinInterval).OnComplete(() =>
            {
                Destroy(coin);
            });
        }
    }
}
