/*
 * Hosts a level scene: it plays the level's music and attaches the logic component whose type name
 * equals the level id. It relays logic callbacks to its subscribers as events. It opens at most
 * one result window and relays that window's button clicks outward.
 */
using UnityEngine;
using DG.Tweening;
using PureMVC.Patterns;

public class LevelView : MonoBehaviour
{

    public LevelData levelData;
    public BaseLogic baseLogic;


    public delegate void OnStartDelegate();
    public event OnStartDelegate onStartEvent;

    public delegate void OnResultWindowHandler(string state);
    public event OnResultWindowHandler onResultWindowEvent;
    

    public delegate void OnItemHandler(ItemVO itemVO, string type, int num =1);
    public event OnItemHandler onItemHandler;

    public delegate void OnLevelStateChangeDelegate(BaseLogic.LevelState levelState);
    public event OnLevelStateChangeDelegate onLevelStateChangeEvent;

    public delegate void OnLevelResultDelegate(bool value);
    public event OnLevelResultDelegate onLevelResultEvent;

    public LevelResultWindow levelResultWindow;


    void Awake()
    {
    }

    void Start()
    {
        SoundManager.instance.PlayBGM(levelData.music, true);
        // The level id is resolved as a class name, so each id such as L000010 must match a
        // BaseLogic subclass.
        baseLogic = gameObject.AddComponent(System.Type.GetType(levelData.id)) as BaseLogic;
        baseLogic.levelData = levelData;
        
    }

    public void onStart()
    {
        onStartEvent();
    }
    public void ItemHandle(ItemVO itemVO,string type,int num = 1)
    {
        onItemHandler(itemVO, type, num);
    }
    public void LevelStateChange(BaseLogic.LevelState levelState)
    {
        onLevelStateChangeEvent(levelState);
    }

    public void ShowResultWindow(bool value, string content="")
    {
        // A second result call is ignored while a result window exists, so the win or lose music
        // and onLevelResultEvent fire only once.
        if (levelResultWindow == null)
        {
            if (value)
            {
                SoundManager.instance.PlayBGM("sfx/Music/win",false);
            }
            else
            {
                SoundManager.instance.PlayBGM("sfx/Music/lose", false);
            }
            levelResultWindow = BaseWindow.Open<LevelResultWindow>(LevelResultWindow.PB_PATH);
            levelResultWindow.result = value;
            levelResultWindow.content = content;
            levelResultWindow.levelData = levelData;
            levelResultWindow.OnBtnClickEvent += OnBtnClickEvent;
            // Listeners hear the result only after the window is open and filled in.
            onLevelResultEvent(value);
        }
    }

    void OnBtnClickEvent(string state)
    {
        onResultWindowEvent(state);
    }
    /// <summary>
    /// The logic is disposed first, then any result window, and finally this object is destroyed.
    /// </summary>
    public void Dispose()
    {

        gameObject.GetComponent<BaseLogic>().Dispose();

        if (levelResultWindow != null)
        {
            levelResultWindow.Dispose();
        }
        GameObject.Destroy(gameObject);

    }
}
