// Stand-in for UnityEngine.EventSystems.UIBehaviour: the base of the UI components; added to an object
// made with `new GameObject`, it gives that object a RectTransform (see GameObject.AddComponent).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
