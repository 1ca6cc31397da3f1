using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A UI layer: loads view prefabs from Resources under its transform and shows a mask Image behind
/// views that ask for one. TopUI, TopestUI, AnmView and MiniGameView are its layers.
/// </summary>
public class AUILayer : MonoBehaviour
{
    public const float defMaskAlpha = 0.6f;

    /// <summary>
    /// Shown while a view with mask is up.
    /// </summary>
    public Image mask;

    private Tweener maskTweener;

    protected virtual void Awake()
    {
        CloseMask();
    }

    /// <summary>
    /// Loads a view and shows the mask.
    /// </summary>
    public T LoadUI<T>(string path, float maskAlpha = defMaskAlpha) where T : Component
    {
        ShowMask(maskAlpha);
        return Load<T>(path);
    }

    public T LoadUIWithOutMask<T>(string path) where T : Component
    {
        return Load<T>(path);
    }

    /// <summary>
    /// Loads an animation view without mask; a current one is replaced.
    /// </summary>
    public T LoadAnm<T>(string path, T current = null) where T : Component
    {
        if (current != null)
        {
            Destroy(current.gameObject);
        }
        return Load<T>(path);
    }

    public T LoadMiniGame<T>(string path, float maskAlpha) where T : Component
    {
        ShowMask(maskAlpha);
        return Load<T>(path);
    }

    /// <summary>
    /// Loads a mini game with mask, hands it the round data, then starts it.
    /// </summary>
    public T ShowAMiniGame<T>(string path, float startBet, int bonusCount, Action<float> end) where T : AMiniGame
    {
        T game = LoadMiniGame<T>(path, defMaskAlpha);
        if (game == null)
        {
            return null;
        }
        game.startBet = startBet;
        game.bonusCount = bonusCount;
        game.endAction = end;
        game.Init();
        return game;
    }

    public void ShowMask(float alpha)
    {
        if (mask == null)
        {
            return;
        }
        KillMaskTween();
        mask.gameObject.SetActive(true);
        SetMaskAlpha(alpha);
    }

    public void CloseMask()
    {
        if (mask == null)
        {
            return;
        }
        KillMaskTween();
        mask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the mask out over seconds, hides it, then calls then.
    /// </summary>
    public void CloseMask(float seconds, Action then)
    {
        if (mask == null || seconds <= 0)
        {
            CloseMask();
            if (then != null)
            {
                then();
            }
            return;
        }
        KillMaskTween();
        maskTweener = DOTween.To(() => mask.color.a, SetMaskAlpha, 0, seconds).OnComplete(() =>
        {
            maskTweener = null;
            CloseMask();
            if (then != null)
            {
                then();
            }
        });
    }

    private void SetMaskAlpha(float alpha)
    {
        Color color = mask.color;
        color.a = alpha;
        mask.color = color;
    }

    private void KillMaskTween()
    {
        if (maskTweener != null)
        {
            maskTweener.Kill();
            maskTweener = null;
        }
    }

    /// <summary>
    /// Instantiates the prefab at that Resources path under this layer and returns its T (null
    /// when it has none).
    /// </summary>
    private T Load<T>(string path) where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("No prefab at " + path);
            return null;
        }
        GameObject view = Instantiate(prefab, transform, false);
        return view.GetComponent<T>();
    }
}
