/*
 * Runs the registered callbacks when a pointer presses on this object, unless canClick is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class ClickDownButton : MonoBehaviour, IPointerDownHandler
{
    private UnityAction onPointDown;
    public bool canClick = true;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointDown != null && canClick)
        {
            onPointDown();
        }
    }
    public void AddOnClickDownListener(UnityAction act)
    {
        // Listeners chain into one delegate, so adding the same action twice makes it run twice.
        if (onPointDown == null)
            onPointDown = act;
        else
            onPointDown = onPointDown + act;
    }
}
