using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Counts the number shown by the Text on the same object from one value to another.
/// </summary>
[RequireComponent(typeof(Text))]
public class AnmTextUI : MonoBehaviour
{
    public string format = "n0";

    private Text text;
    private Tweener tweener;

    public void DoDeltaChange(float to, float from, float seconds)
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        if (tweener != null)
        {
            tweener.Kill();
        }
        float value = from;
        ShowValue(value);
        tweener = DOTween.To(() => value, x => { value = x; ShowValue(x); }, to, seconds).SetEase(Ease.Linear);
    }

    void ShowValue(float value)
    {
        if (text != null)
        {
            text.text = value.ToString(format);
        }
    }
}
