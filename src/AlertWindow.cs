/*
 * Shows a one-button message window. The static Open loads the prefab and stores the text and
 * callback before Unity runs Start, and Start then wires the button and copies the stored text
 * into the label. When a callback is given, it gets the action type and the window, and it decides
 * whether to close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示界面
/// </summary>
public class AlertWindow : NormalWindow
{
    public Button SureBtn;
    public Text ContentLb;

    //文本
    private string content;

    public enum Type
    {
        close = 0,
        sure,
        cancel,
    }

    public delegate void OnBtnClick(Type type, AlertWindow alertWindow);

    public OnBtnClick callBack;

    public AlertWindow() : base()
    {
    }

    void Start()
    {
        base.Init();

        SureBtn.onClick.AddListener(() =>
        {
            // With a callback set, the sure button never closes the window itself, so the callback
            // must call close or Dispose if it wants that.
            if (callBack != null) callBack(Type.sure, this);
            else base.OnClose();
        });

        ContentLb.text = content;
    }

    public override void OnClose()
    {
        // The callback is told about the close before the base close runs, so it still sees the
        // window in its open state.
        if (callBack != null) callBack(Type.close, this);
        base.OnClose();
    }

    public static AlertWindow Open(string content, OnBtnClick onBtnClick = null, Sprite btnSprite=null)
    {
        AlertWindow window=BaseWindow.Open<AlertWindow>("UI/WIndow/Alert/AlertWindow");
        window.content = content;
        window.callBack = onBtnClick;
        if (btnSprite != null)
        {
            window.SureBtn.transform.FindChild("Image").GetComponent<Image>().sprite = btnSprite;
            window.SureBtn.transform.FindChild("Image").GetComponent<Image>().SetNativeSize();
        }
        return window;
    }
}
