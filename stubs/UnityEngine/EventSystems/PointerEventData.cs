// Stand-in for UnityEngine.EventSystems.PointerEventData: the pointer state the player hands to the
// pointer and drag handlers of the object it clicks or drags.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        internal PointerEventData()
        {
        }

        // Screen pixels.
        public Vector2 position { get; internal set; }

        public GameObject pointerEnter { get; internal set; }

        public GameObject pointerDrag { get; internal set; }
    }
}
