// Stand-in for UnityEngine.UI.Selectable and Button: a click runs onClick while the button is active,
// enabled and interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        bool m_interactable = true;

        public bool interactable
        {
            get { return m_interactable; }
            set { m_interactable = value; }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        ButtonClickedEvent m_onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_onClick; }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button counts here; Unity's Button reacts only to the left one.
            if (isActiveAndEnabled && interactable)
            {
                m_onClick.Invoke();
            }
        }
    }
}
