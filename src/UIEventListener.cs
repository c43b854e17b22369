/*
 * Exposes the EventSystem's pointer click, enter and exit on this object as C# events, each
 * passing the object's own GameObject. The event system calls these interface methods on the
 * object under the pointer, and an event with no subscribers is skipped.
 */
using UnityEngine;


using UnityEngine.EventSystems;

// 自定义UIEventListener

public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler

{

    public delegate void UIEventProxy(GameObject gb);

    public event UIEventProxy OnClick;

    public event UIEventProxy OnMouseEnter;

    public event UIEventProxy OnMouseExit;



    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)

    {

        if (OnClick != null)

        {

            this.OnClick(gameObject);

        }       

    }



    public void OnPointerEnter(PointerEventData eventData)

    {

        if (OnMouseEnter != null)

        {

            this.OnMouseEnter(gameObject);

        }        

    }



    public void OnPointerExit(PointerEventData eventData)

    {

        if (OnMouseExit != null)

        {

            this.OnMouseExit(gameObject);

        }        

    }

}
