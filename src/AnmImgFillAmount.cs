using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Moves the fill of the Image on the same object to a value.
/// </summary>
[RequireComponent(typeof(Image))]
public class AnmImgFillAmount : MonoBehaviour
{
    private Image image;
    private Tweener tweener;

    public void PlayAnm(float fill, float seconds, float delay)
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        if (image == null)
        {
            return;
        }
        if (tweener != null)
        {
            tweener.Kill();
        }
        tweener = image.DOFillAmount(fill, seconds).SetDelay(delay);
    }
}
