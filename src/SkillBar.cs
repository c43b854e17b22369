/*
 * Makes a panel of buttons that scales itself uniformly on Start and reports every child button
 * click through onClickHandler, passing the button's GameObject. sizeWidth and sizeHeight give the
 * panel's scaled size.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillBar : MonoBehaviour
{
    public float scale = 1;

    public Button[] buttons;


    void Start()
    {
        this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
        // The true argument also collects buttons under inactive children, so buttons enabled
        // later are wired too.
        buttons = this.GetComponentsInChildren<Button>(true);
        foreach (var item in buttons)
        {
            item.onClick.AddListener(() =>
            {
                onClickHandler(item.gameObject);
            });
        }
    }
    public float sizeWidth
    {
        get
        {
            // sizeDelta times scale, e.g. a width of 200 at scale 0.5 gives 100.
            return ((this.gameObject.transform as RectTransform)).sizeDelta.x * scale;
        }
    }
    public float sizeHeight
    {
        get
        {
            return ((this.gameObject.transform as RectTransform)).sizeDelta.y * scale;
        }
    }

    public delegate void OnClickBtn(GameObject go);
    public OnClickBtn onClickHandler;

    void Update()
    {

    }
}
