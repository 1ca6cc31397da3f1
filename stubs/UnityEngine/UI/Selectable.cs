// Stand-in for UnityEngine.UI's Selectable, Button and Toggle (Unity engine): the host presses
// them with Press; onValueChanged fires when isOn changes.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Image image;

        public bool IsInteractable()
        {
            return interactable && isActiveAndEnabled;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The host's click: an active, interactable button runs its listeners.</summary>
        public void Press()
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn = true;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>The host's click: an active, interactable toggle flips.</summary>
        public void Press()
        {
            if (IsInteractable()) isOn = !isOn;
        }
    }
}
