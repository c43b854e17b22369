/*
 * Drives an ad button's look from a countdown. Awake caches the Image and the CountdownLb child
 * Text and starts in no_fill. Start and later UpdateView calls show the remaining seconds and dim
 * the image while waiting. At zero the button becomes normal or no_fill, depending on whether
 * SDKManager has a rewarded video ready. Other code reads the public state to decide what a click
 * does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShenMiButton : MonoBehaviour {
    public string state;
    private Image image;
    private Button button;
    private Text countdownLb;

    void Awake() {
        button = gameObject.GetComponent<Button>();
        image = gameObject.GetComponent<Image>();
        countdownLb = transform.Find("CountdownLb").GetComponent<Text>();
        SetState("no_fill");
    }

    // Use this for initialization
    void Start() {
        UpdateView(SDKManager.instance.countdown);
    }

    public void SetState(string state) {
        this.state = state;
        // When the object has no Image, the state string is still stored but no tint is applied.
        if (image != null) {
            if (state == "normal") {
                image.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            } else {
                image.color = new Color(0.78f, 0.78f, 0.78f, 0.6f);
            }
        }
    }

    public void SetText(string text) {
        if (countdownLb != null) {
            countdownLb.text = text;
        }
    }

    public void UpdateView(float seconds) {
        this.SetText(seconds + "s");
        // Only exactly 0 counts as finished. For example, 0.5 stays in wait and shows "0.5s".
        if (seconds == 0) {
            SetText(string.Empty);
            if (SDKManager.instance.IsRewardVideoReady())
            {
                SetState("normal");
            }
            else
            {
                SetState("no_fill");
            }
            return;
        } else {
           SetState("wait");
        }

    }

    

}
