/*
 * Starts the game when its object wakes: keeps the root object alive across scene loads, sets up
 * DOTween and a 2000 by 1200 display config, then registers and sends the notification that runs
 * InitCommand.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public class Main : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("GameStart!");
        Screen.fullScreen = false;
        //根物体不自动销毁
        DontDestroyOnLoad(this.gameObject);
        //初始化dotween工具
        DG.Tweening.DOTween.Init();
        DisplayManager.CONFIG_SCREEN_WIDTH = 2000f;
        DisplayManager.CONFIG_SCREEN_HEIGHT = 1200f;
        DisplayManager displayManager = DisplayManager.GetInstance();
        displayManager.Init();
        // The command is registered before the send so that InitCommand is there to receive it.
        Facade.Instance.RegisterCommand("ENTER_INIT_VIEW_N", typeof(InitCommand));
        Facade.Instance.SendNotification("ENTER_INIT_VIEW_N");
    }
}
