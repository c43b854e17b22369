/*
 * Adds an optional close button and pop-in and pop-out scale tweens to BaseWindow. Init wires a
 * child named CloseBtn, if there is one, to OnClose. OnClose either shrinks the window to zero
 * scale and then calls DisposeWithEvent, or calls it at once. DisposeWithEvent raises
 * onCloseBtnClickEvent before Dispose, however the window was closed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NormalWindow : BaseWindow {
    private Button m_closeBtn;
    public delegate void OnCloseBtnClickDelegate();
    public event OnCloseBtnClickDelegate onCloseBtnClickEvent;
    /// <summary>
    /// OnOpen reads this inside base.Init, so the opening tween is decided by its value before
    /// Init.
    /// </summary>
    public bool useTween = true;
    public override void Init()
    {
        base.Init();
        if (gameObject.transform.FindChild("CloseBtn"))
        {
            m_closeBtn = gameObject.transform.FindChild("CloseBtn").GetComponent<Button>();
            m_closeBtn.onClick.AddListener(OnCloseBtnHandler);
        }

    }

    public override void OnOpen()
    {
        if (useTween)
        {
            // Starting at zero scale makes the OutBack tween grow the window from nothing.
            // SetUpdate(true) runs the tween on unscaled time, so it still plays while
            // Time.timeScale is 0.
            gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
            gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetUpdate(true).SetEase(Ease.OutBack);
        }

    }

    public override void OnClose()
    {
        if (useTween)
        {
            Tweener tweener = gameObject.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetUpdate(true).SetEase(Ease.InBack);
            // Disposal waits until the shrink finishes, so the window stays visible for the 0.3
            // seconds.
            tweener.OnComplete(() =>
            {
                DisposeWithEvent();
            });
        }
        else
        {
            DisposeWithEvent();
        }
    }

    public void DisposeWithEvent()
    {
        if (onCloseBtnClickEvent != null)
        {
            onCloseBtnClickEvent();
        }
        Dispose();
    }

    private void OnCloseBtnHandler()
    {
        OnClose();
    }
}
