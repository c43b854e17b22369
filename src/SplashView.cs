/*
 * Splash screen behaviour. It starts a coroutine on Start, waits 1.5 seconds, then raises
 * showFinishEvent once. SplashViewMediator subscribes in OnRegister right after creating the view,
 * well before the delay ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 起始界面，负责显示一个过渡动画，然后进入登录。
/// </summary>
public class SplashView : MonoBehaviour
{
    public delegate void ShowFinishDelegate();

    public event ShowFinishDelegate showFinishEvent;

    public SplashView()
    {}

    void Start()
    {
        StartCoroutine(DoShow());
    }

    private IEnumerator DoShow()
    {
        yield return new WaitForSeconds(1.5f);
        showFinishEvent();
    }

    void Update()
    {
    }
}
