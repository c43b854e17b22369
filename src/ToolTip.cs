/*
 * Manages timed tooltip bubbles through a lazily created singleton that lives under the display
 * canvas. The ShowToolTip overloads turn a target into a world anchor point and create one
 * ToolTipUnit per id, hidden at first. DisposeToolTip then starts a coroutine that shows the unit
 * after delayShowTime and destroys it after stayTime. Units are tracked by id in AllToolTips, and
 * their timers are tracked in toolTipCoroutine. RemoveAllTipsByLevel destroys the host together
 * with all of its units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToolTip : MonoBehaviour
{
    static ToolTip m_Instance;
    protected static GameObject m_ToolTipGo;

    public Dictionary<string, ToolTipUnit> AllToolTips = new Dictionary<string, ToolTipUnit>();
    public static float MaxWidth = 300;
    public static float Padding = 30;

    Dictionary<string, Coroutine> toolTipCoroutine = new Dictionary<string, Coroutine>();

    public static ToolTip Instance
    {
        get
        {
            // Unity's == reports a destroyed object as null, so after RemoveAllTipsByLevel the
            // next access instantiates a fresh host from the prefab.
            if (m_Instance == null)
            {
                m_ToolTipGo = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/ToolTip"), DisplayManager.canvas.transform, true);
                if (m_ToolTipGo.GetComponent<ToolTip>() != null)
                {
                    m_Instance = m_ToolTipGo.GetComponent<ToolTip>();
                }
                else
                {
                    m_Instance = m_ToolTipGo.AddComponent<ToolTip>();
                }
            }
            return m_Instance;
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Uses the sprite's bounds first, then a BoxCollider2D; a target with neither produces no
    /// tooltip. For example, a sprite at (2,1) with bounds 4 by 2 gives an anchor at (4,2).
    /// </summary>
    public void ShowToolTip(string tipsid, UITPTYPE tpType, GameObject targetGo, string content = "", float delayShowTime = 0, float stayTime = 0)
    {
        if (targetGo.GetComponent<SpriteRenderer>() != null)
        {
            Vector3 pos = new Vector3(targetGo.transform.position.x + targetGo.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, targetGo.transform.position.y + targetGo.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2, targetGo.transform.position.z);
            ShowToolTip(tipsid, tpType, content, pos, delayShowTime, stayTime, targetGo);
        }
        else
        {
            if (targetGo.GetComponent<SpriteRenderer>() == null && targetGo.GetComponent<BoxCollider2D>() != null)
            {
                BoxCollider2D boxCollider = targetGo.GetComponent<BoxCollider2D>();
                Vector3 pos = new Vector3(boxCollider.transform.position.x + boxCollider.size.x / 2, boxCollider.transform.position.y + boxCollider.size.y / 2, boxCollider.transform.position.z);
                ShowToolTip(tipsid, tpType, content, pos, delayShowTime, stayTime, targetGo, boxCollider);
            }
        }
    }
    /// <summary>
    /// The target GameObject is not passed on, so this tooltip stays at the computed point instead
    /// of following the collider.
    /// </summary>
    public void ShowToolTip(string tipsid, UITPTYPE tpType, BoxCollider2D targetBoxCollider, string content = "", float delayShowTime = 0, float stayTime = 0)
    {
        Vector3 pos = new Vector3(targetBoxCollider.transform.position.x + targetBoxCollider.size.x / 2, targetBoxCollider.transform.position.y + targetBoxCollider.size.y / 2, targetBoxCollider.transform.position.z);
        ShowToolTip(tipsid, tpType, content, pos, delayShowTime, stayTime);
    }

    /// <summary>
    /// For an id that already exists, content and position are left as they were and only the
    /// show/hide timer restarts.
    /// </summary>
    public void ShowToolTip(string tipsid, UITPTYPE tpType, string content, Vector3 setPos, float delayShowTime = 0, float stayTime = 0, GameObject targetGo = null, BoxCollider2D targetBoxCollider = null)
    {
        if (!AllToolTips.ContainsKey(tipsid))
        {
            ToolTipUnit ttu = null;
            GameObject ttuGo = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/ToolTipUnit"), transform, true);
            // The unit stays hidden until DoDisposeToolTip activates it after the delay.
            ttuGo.SetActive(false);
            ttu = ttuGo.GetComponent<ToolTipUnit>();
            ttu.CreateToolTip(tipsid, tpType, content, setPos, targetGo);
            AllToolTips.Add(tipsid, ttu);
            DisposeToolTip(tipsid, delayShowTime, stayTime);
        }
        else
        {
            DisposeToolTip(tipsid, delayShowTime, stayTime);
        }
    }

    public void DisposeToolTip(string tipsid, float delayShowTime = 0, float stayTime = 0)
    {
        // Only the latest timer of an id runs, so an earlier one cannot remove the unit early.
        if (toolTipCoroutine.ContainsKey(tipsid))
        {
            StopCoroutine(toolTipCoroutine[tipsid]);
        }
        toolTipCoroutine[tipsid] = StartCoroutine(DoDisposeToolTip(tipsid, delayShowTime, stayTime));
    }

    IEnumerator DoDisposeToolTip(string tipsid, float delayShowTime, float stayTime)
    {
        yield return new WaitForSeconds(delayShowTime);
        // If the unit was disposed during the delay, the coroutine ends without showing anything.
        if (AllToolTips.ContainsKey(tipsid))
        {
            AllToolTips[tipsid].gameObject.SetActive(true);
            yield return new WaitForSeconds(stayTime);
            DisposeOneUnit(tipsid);
        }
    }

    /// <summary>
    /// Destroys the unit and frees its id for reuse.
    /// </summary>
    public void DisposeOneUnit(string tipsid)
    {
        if (AllToolTips.ContainsKey(tipsid))
        {
            AllToolTips[tipsid].gameObject.SetActive(false);
            GameObject.DestroyImmediate(AllToolTips[tipsid].gameObject);
            AllToolTips.Remove(tipsid);
        }
    }

    public void RemoveAllTipsByLevel()
    {
        GameObject.Destroy(this.gameObject);
    }
}
