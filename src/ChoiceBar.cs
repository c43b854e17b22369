/*
 * Turns every Button under this object into a source of three callbacks. Start applies the scale,
 * attaches a UIEventListener to each button, and forwards that button's click, enter and exit
 * events, with its GameObject, to the public handler fields. The size properties report the
 * RectTransform size multiplied by the same scale.
 */
using UnityEngine;

using UnityEngine.UI;



public class ChoiceBar : MonoBehaviour

{

    public Button[] buttons;

    public float scale = 1f;

    

    public delegate void OnEventHandler(GameObject go);

    public OnEventHandler onClickHandler;

    public OnEventHandler onEnterHandler;

    public OnEventHandler onExitHandler;



    // Use this for initialization

    void Start()

    {

        gameObject.transform.localScale = new Vector3(scale, scale, scale);

        // The true argument includes inactive buttons, so hidden choices get listeners too.
        buttons = gameObject.GetComponentsInChildren<Button>(true);

        foreach (Button item in buttons)

        {

            var listener = item.gameObject.AddComponent<UIEventListener>();

            // The handler field is read when the event fires rather than here, so handlers may be
            // assigned after Start.
            listener.OnClick += delegate (GameObject go){

                onClickHandler(go);

            };

            listener.OnMouseEnter += delegate (GameObject go)

            {

                onEnterHandler(go);

            };

            listener.OnMouseExit += delegate (GameObject go)

            {

                onExitHandler(go);

            };

        }        

    }



    public float sizeWidth

    {

        get

        {

            // For example, a sizeDelta.x of 200 with scale 0.5 gives 100.
            return (gameObject.transform as RectTransform).sizeDelta.x * scale;

        }

    }



    public float sizeHeight

    {

        get

        {

            return (gameObject.transform as RectTransform).sizeDelta.y * scale;

        }

    }



    // Update is called once per frame

    void Update()

    {

        

    }

}
