using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 关卡逻辑基类。LevelView adds the subclass named by the level id to the level object; the subclass
/// calls Init first in its own Start, then builds its scene objects with CreateTriggerObject.
/// </summary>
public abstract class BaseLogic : MonoBehaviour
{
    /// <summary>
    /// normal is the playing state and the initial one; progress means a scene plays and input waits.
    /// The other names the levels read for the playing state are the same value.
    /// </summary>
    public enum LevelState
    {
        normal,
        progress,
        win,
        lose,
        Gaming = normal,
        start = normal,
        levelPlaying = normal,
        PLAY = normal,
        Playing = normal,
        READY = normal,
        START = normal,
    }

    public LevelData levelData;

    /// <summary>
    /// 关卡资源目录，如 "Level/L000001/"
    /// </summary>
    public string resPath;

    public LevelView levelView;

    /// <summary>
    /// Handed in by LevelViewMediator while Init runs; mainUI is the same object.
    /// </summary>
    public MainUI m_mainUI;

    protected MainUI mainUI
    {
        get { return m_mainUI; }
    }

    private LevelState m_levelState = LevelState.normal;

    /// <summary>
    /// Every change is told to LevelView, which the backpack follows.
    /// </summary>
    public LevelState levelState
    {
        get { return m_levelState; }
        set
        {
            m_levelState = value;
            levelView.LevelStateChange(value);
        }
    }

    // 带道具的场景物体，点击即拾取
    private Dictionary<GameObject, ItemVO> m_itemDic = new Dictionary<GameObject, ItemVO>();

    /// <summary>
    /// Synchronous: when it returns, mainUI is set, the first items are granted and the backpack is open.
    /// </summary>
    protected void Init()
    {
        resPath = "Level/" + levelData.id + "/";
        levelView = GetComponent<LevelView>();
        levelView.onStart();
    }

    /// <summary>
    /// Finds the child at the path under the level object; isTrigger makes it clickable, and an
    /// itemVO is picked up into the backpack when it is clicked.
    /// </summary>
    public GameObject CreateTriggerObject(string name, bool isTrigger = true, ItemVO itemVO = null)
    {
        return CreateTriggerObject(transform.FindChild(name).gameObject, isTrigger, itemVO);
    }

    public GameObject CreateTriggerObject(GameObject go, bool isTrigger = true, ItemVO itemVO = null)
    {
        if (isTrigger)
        {
            go.AddComponent<EventTriggerListener>().onTrigger = OnTrigger;
        }
        if (itemVO != null)
        {
            m_itemDic[go] = itemVO;
        }
        return go;
    }

    public void RemoveTrigger(GameObject go)
    {
        Destroy(go.GetComponent<EventTriggerListener>());
        m_itemDic.Remove(go);
    }

    /// <summary>
    /// The object hit is passed on, not the one holding the listener.
    /// </summary>
    protected void OnTrigger(EventTriggerListener.OnTriggerType triggerType, PointerEventData eventData)
    {
        if (triggerType == EventTriggerListener.OnTriggerType.OnPointerClick)
        {
            OnPointerClick(eventData.pointerEnter);
        }
    }

    protected virtual void OnPointerClick(GameObject target)
    {
        if (m_itemDic.ContainsKey(target))
        {
            OnItemClickCallback(m_itemDic[target], target);
        }
    }

    /// <summary>
    /// Puts the item into the backpack; the target, when given, is taken out of the scene.
    /// </summary>
    public void OnItemClickCallback(ItemVO itemVO, GameObject target = null)
    {
        levelView.ItemHandle(itemVO, "AddItem");
        if (target != null)
        {
            m_itemDic.Remove(target);
            Destroy(target);
        }
    }

    /// <summary>
    /// Called after a picked-up item has landed in its backpack slot.
    /// </summary>
    public virtual void OnItemReward(ItemVO itemVO)
    {
    }

    /// <summary>
    /// true when the level used the dragged item.
    /// </summary>
    public virtual bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        return false;
    }

    /// <summary>
    /// Sets win or lose; the subclass opens the result window itself after its own delay.
    /// </summary>
    public virtual void LevelFinish(bool value, string content = "", float delay = 1.5f)
    {
        levelState = value ? LevelState.win : LevelState.lose;
    }

    protected void ShowResultWindow(bool value, string content)
    {
        levelView.ShowResultWindow(value, content);
    }

    /// <summary>
    /// 背景图切片按顺序拼接，整体居中于parent；vertical时从上到下排列。
    /// </summary>
    public void DrawTiledTexture(Sprite[] sprites, Transform parent, bool vertical = false)
    {
        float total = 0;
        foreach (Sprite sprite in sprites)
        {
            total += vertical ? sprite.bounds.size.y : sprite.bounds.size.x;
        }
        float offset = -total / 2;
        foreach (Sprite sprite in sprites)
        {
            float size = vertical ? sprite.bounds.size.y : sprite.bounds.size.x;
            GameObject tile = new GameObject(sprite.name);
            tile.AddComponent<SpriteRenderer>().sprite = sprite;
            tile.transform.SetParent(parent, false);
            tile.transform.localPosition = vertical ? new Vector3(0, -(offset + size / 2), 0) : new Vector3(offset + size / 2, 0, 0);
            offset += size;
        }
    }

    /// <summary>
    /// 转场：the callback switches the stage a moment later, while the level state stays as it is.
    /// </summary>
    public void ChangeStage(Action callback)
    {
        StartCoroutine(DoChangeStage(callback));
    }

    IEnumerator DoChangeStage(Action callback)
    {
        yield return new WaitForSeconds(0.25f);
        callback();
    }

    /// <summary>
    /// 震屏：the main camera shakes for 0.3 s and is put back where it was.
    /// </summary>
    public void CameraShake()
    {
        StartCoroutine(DoCameraShake());
    }

    IEnumerator DoCameraShake()
    {
        Transform cam = DisplayManager.mainCamera.transform;
        if (m_shakes++ == 0)
        {
            m_cameraOrigin = cam.position;
        }
        for (int i = 0; i < 18; i++)
        {
            cam.position = m_cameraOrigin + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0);
            yield return null;
        }
        if (--m_shakes == 0)
        {
            cam.position = m_cameraOrigin;
        }
    }

    // The shakes running: the first takes the camera's place, the last to end puts it back.
    int m_shakes;
    Vector3 m_cameraOrigin;

    /// <summary>
    /// A short message in the alert window; false shows nothing.
    /// </summary>
    protected void ShowDialog(bool value, string content = "")
    {
        if (value)
        {
            AlertWindow.Open(content);
        }
    }

    /// <summary>
    /// Called by LevelView before the level object goes: nothing the level started may run on.
    /// </summary>
    public void Dispose()
    {
        StopAllCoroutines();
        if (m_shakes > 0)
        {
            DisplayManager.mainCamera.transform.position = m_cameraOrigin;
            m_shakes = 0;
        }
    }
}
