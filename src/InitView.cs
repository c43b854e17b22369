/*
 * Adds the game, sound and SDK managers to this object and counts their start events. It raises
 * onInitEvent once all three have reported.
 */
using UnityEngine;

public class InitView : MonoBehaviour
{
    int m_initCount;
    GameManager gameManager;
    SoundManager soundManager;
    SDKManager sdkManager;
    void Start ()
    {
        gameManager = gameObject.AddComponent<GameManager>();
        soundManager = gameObject.AddComponent<SoundManager>();
        sdkManager = gameObject.AddComponent<SDKManager>();

        gameManager.onStartEvent += OnStartEvent;
        soundManager.onStartEvent += OnStartEvent;
        sdkManager.onStartEvent += OnStartEvent;


    }

    void OnStartEvent(BaseManager baseManager)
    {
        m_initCount++;
        // The equality test fires exactly on the third report; a fourth report would not fire it
        // again.
        if (m_initCount == 3)
        {
            onInitEvent();
        }
      
    }

    public delegate void OnInitDelegate();
    public event OnInitDelegate onInitEvent;
}
