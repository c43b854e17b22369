/*
 * The level logic for a three-scene clue puzzle. L000017 builds StageA, StageB and StageC from
 * child objects, uses curStageName to switch which scene root is active, and forwards clicks and
 * drag-ends to the active scene. It keeps per-monk clue data keyed by StageB's monk objects, and
 * short coroutines reveal one clue at a time (footprint, inner robe, pendant, shadow) for one
 * second. Picking a monk as the thief stores it in XTGo; ConfirmXiaoTou then checks IsBad, grants
 * item B017005 on a correct first pick and ends the level as failed otherwise. StageA answers its
 * own clicks with sounds and tooltips, and a drop on the footprint area reveals the footprints.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

using L000017Stage;

public class L000017 : BaseLogic 
{
		
    /// <summary>
    /// Keys are StageB's monk GameObjects, filled once by SetHeShangData. Each Show* coroutine and
    /// the thief check do nothing for a target that is not a key. Dictionary.Add throws on a
    /// duplicate key, so SetHeShangData must not run twice.
    /// </summary>
    public Dictionary<GameObject, HeShangData> HeShangDataDict = new Dictionary<GameObject, HeShangData>();

    private StageA m_StageA;
    private StageB m_StageB;
    private StageC m_StageC;

    private string m_curStageName;
    /// <summary>
    /// Holds the looping street ambience. It stays null until StageB is first entered, and the
    /// setter uses it to avoid starting a second loop.
    /// </summary>
    private AudioSource m_StageBJieTou;

    /// <summary>
    /// The click count at which the frog gives its hint; CurQingWaClickNum counts clicks from zero.
    /// </summary>
    public int QingWaClickNum = 6;
  	public int CurQingWaClickNum;

    /// <summary>
    /// The monk last offered as the thief candidate. ShowConfirmXiaoTouUI sets it, and declining in
    /// ConfirmXiaoTou clears it.
    /// </summary>
    private GameObject XTGo;

    /// <summary>
    /// Becomes true once the thief is found and B017005 is granted. While it is true, confirming
    /// the thief again takes the failure branch in DoFindXiaoTou.
    /// </summary>
    public bool isGetJiaBook;

    //初始化
    void Start()
    {
        Init();
        // The stages must exist before SetHeShangData runs, because it reads StageB's monk objects
        // as dictionary keys.
        m_StageA = new StageA(this.gameObject);
        m_StageB = new StageB(this.gameObject);
        m_StageC = new StageC(this.gameObject);
        // Sets the backing field, not the property, so no SetActive switching or ambience change
        // happens at start. It must also precede the bubble coroutine, whose loop exits at once
        // unless the name is "StageA".
        m_curStageName = "StageA";
        StartCoroutine(DoStageAHeShaoQiPao());
        SetHeShangData();
    }

    /// <summary>
    /// The setter activates one of the three scene roots. Entering StageB starts the looping
    /// ambience if none is held, and entering A or C removes it. Any other string only stores the
    /// name, so the roots stay as they were while curStage falls through to StageC.
    /// </summary>
    public string curStageName
    {
        get 
        {
            return m_curStageName;
        }
        set 
        { 
            m_curStageName = value;
            if (value == "StageA") 
            {
                m_StageA.gameObject.SetActive(true);
                m_StageB.gameObject.SetActive(false);
                m_StageC.gameObject.SetActive(false);
                if (m_StageBJieTou != null)
                {
                    SoundManager.instance.RemoveSound(m_StageBJieTou);
                }

            }
            else if (value == "StageB") 
            {
                m_StageA.gameObject.SetActive(false);
                m_StageB.gameObject.SetActive(true); 
                m_StageC.gameObject.SetActive(false);
                if (m_StageBJieTou == null)
                {
                    m_StageBJieTou = SoundManager.instance.PlaySound("sfx/Sound/L000017/街头", true);
                }
            }
            else if (value == "StageC")
            {
                m_StageA.gameObject.SetActive(false);
                m_StageB.gameObject.SetActive(false);
                m_StageC.gameObject.SetActive(true);
                if (m_StageBJieTou != null)
                {
                    SoundManager.instance.RemoveSound(m_StageBJieTou);
                }
            } 
        }
    }

    /// <summary>
    /// Any name other than "StageA" or "StageB" maps to StageC.
    /// </summary>
    private IStage curStage
    {
        get { 
            if (m_curStageName == "StageA")
                return m_StageA;
            else if (m_curStageName == "StageB") 
                return m_StageB;
            return m_StageC;
        }
    }

    /// <summary>
    /// target点击事件回调
    /// </summary>
    /// <param name="target"></param>
    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);
        // The base handler runs first, then the active scene's own dispatch.
        curStage.OnPointerClick(target);
    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        // Only the active scene decides the result; the base drag handler is not called.
        return curStage.OnItemDragEnded(colliderList, dragTarget);
    }

		public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
		{
    		// The base receives an empty dialog. The real text and the delay (1.5 s by default) go
    		// to OnLevelFinish, which shows the result window after waiting.
    		base.LevelFinish(value, string.Empty);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
		}

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }

    public void SetHeShangData()
    {
        // Arguments as read back elsewhere, in order: footprint index (xy_N), robe colour, IsBad
        // (thief) flag, pendant flag, shadow index (heiying_N). Monk 5 is flagged bad.
        // 74/255 ≈ 0.29 and 146/255 ≈ 0.57 give the blue robe; the others are white.
        HeShangData HeShao_1 = new HeShangData(2, new Color(0, 74f / 255f, 146f / 255f, 1), false, true, 1);
        HeShangDataDict.Add(m_StageB.HeShao_1, HeShao_1);

        HeShangData HeShao_2 = new HeShangData(5, new Color(0, 74f / 255f, 146f / 255f, 1), false, true, 1);
        HeShangDataDict.Add(m_StageB.HeShao_2, HeShao_2); 

        HeShangData HeShao_3 = new HeShangData(5, new Color(1, 1, 1, 1), false, false, 1);
        HeShangDataDict.Add(m_StageB.HeShao_3, HeShao_3);

        HeShangData HeShao_4 = new HeShangData(3, new Color(0, 74f / 255f, 146f / 255f, 1), false, false, 1);
        HeShangDataDict.Add(m_StageB.HeShao_4, HeShao_4);

        HeShangData HeShao_5 = new HeShangData(5, new Color(1, 1, 1, 1), true, false, 3);
        HeShangDataDict.Add(m_StageB.HeShao_5, HeShao_5);

        HeShangData HeShao_6 = new HeShangData(2, new Color(1, 1, 1, 1), false, false, 1);
        HeShangDataDict.Add(m_StageB.HeShao_6, HeShao_6);

        HeShangData HeShao_7 = new HeShangData(4, new Color(0, 74f / 255f, 146f / 255f, 1), false, true, 1);
        HeShangDataDict.Add(m_StageB.HeShao_7, HeShao_7);
    }

    public void StageAHeShaoQiPao()
    {
        // Starts another bubble loop. If one is still running, both run side by side.
        StartCoroutine(DoStageAHeShaoQiPao());
    }

    IEnumerator DoStageAHeShaoQiPao()
    {
        // Loops only while the stage name is "StageA". Each pass that finds the bubble hidden
        // shows it, waits 4 s, then hides it. A bubble already active when the loop checks is
        // checked again on the next frame.
        while (m_curStageName == "StageA")
        {
            if (!m_StageA.QiPao.activeInHierarchy)
            {
                m_StageA.QiPao.SetActive(true);
                yield return new WaitForSeconds(4f);
                // After the 4 s wait, hides the bubble only if it is still showing, so it is not
                // touched if something else already hid it.
                if (m_StageA.QiPao.activeInHierarchy)
                {
                    m_StageA.QiPao.SetActive(false);
                }
            } 
            yield return null;
        }
    }

    public void StageAFindShoePrint()
    {
        // Each footprint sprite fades in over 0.5 s, then fades out over 0.5 s after a 0.3 s
        // delay, so it is visible for about 1.3 s. The entrance arrow appears after 1 s, while the
        // prints are still fading.
        SpriteRenderer[] AllSRs = m_StageA.XieYin.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sr in AllSRs)
        {
            sr.DOFade(1, 0.5f).OnComplete(() =>
            {
                sr.DOFade(0f, 0.5f).SetDelay(0.3f);
            });
        }

        StartCoroutine(DoShowArrow(m_StageA.Entrance));
    }

    /// <summary>
    /// Shared by both scenes: the StageA entrance after the footprints are found, and the StageB
    /// entrance after the thief returns the book.
    /// </summary>
    IEnumerator DoShowArrow(GameObject arrowGo)
    {
        yield return new WaitForSeconds(1f);
        arrowGo.SetActive(true);  
    }

    public void ShowJiaoYinTips(GameObject targetGo)
    {
        SoundManager.instance.PlaySound("sfx/Sound/L000017/使用玻璃",false);
        StartCoroutine(DoShowJiaoYinTips(targetGo));
    }

    IEnumerator DoShowJiaoYinTips(GameObject targetGo)
    {
        if (HeShangDataDict.ContainsKey(targetGo))
        {
            // Selects the footprint child "xy_N", where N is JiaoYinIndex; for example, HeShao_4
            // has index 3 and shows "xy_3".
            int xieyinIndex = HeShangDataDict[targetGo].JiaoYinIndex;
            m_StageB.JiaoYinTips.transform.FindChild("xy_" + xieyinIndex).gameObject.SetActive(true);
            Transform pos = targetGo.transform;
            // Places the tip half the renderer's height plus 0.5 above the monk's centre; a sprite
            // 3 units tall gives an offset of 2.0.
            float offsetY = (targetGo.GetComponent<Renderer>().bounds.size.y) * 0.5f + 0.5f;
            m_StageB.JiaoYinTips.transform.position = new Vector3(pos.position.x, pos.position.y + offsetY, pos.position.z);
            m_StageB.JiaoYinTips.SetActive(true);
            yield return new WaitForSeconds(1f);
            // Hides every child before the container so that the next call starts with only its
            // own "xy_N" visible.
            for (int i = 0; i < m_StageB.JiaoYinTips.transform.childCount; i++)
            {
                m_StageB.JiaoYinTips.transform.GetChild(i).gameObject.SetActive(false);      
            }
            m_StageB.JiaoYinTips.SetActive(false); 
        }
    }

    public void ShowNeiYi(GameObject targetGo)
    {
        StartCoroutine(DoShowNeiYi(targetGo));
    }

    IEnumerator DoShowNeiYi(GameObject targetGo)
    {
        if (HeShangDataDict.ContainsKey(targetGo))
        {
            // The robe sprite at "<name>_1/neiyi" is tinted with the monk's colour, blue (0, 0.29,
            // 0.57) or white. It is shown together with its parent for 1 s and then both are
            // hidden.
            Color color = HeShangDataDict[targetGo].NeiYiColor;
            targetGo.transform.FindChild(targetGo.name + "_1/neiyi").GetComponent<SpriteRenderer>().color = color;
            targetGo.transform.FindChild(targetGo.name + "_1/neiyi").gameObject.SetActive(true);

            targetGo.transform.FindChild(targetGo.name + "_1").gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
            targetGo.transform.FindChild(targetGo.name + "_1/neiyi").gameObject.SetActive(false);
            targetGo.transform.FindChild(targetGo.name + "_1").gameObject.SetActive(false);
        }

    }

    public void ShowXiangLian(GameObject targetGo)
    {
        StartCoroutine(DoShowXiangLian(targetGo));
    }

    IEnumerator DoShowXiangLian(GameObject targetGo)
    {
        if (HeShangDataDict.ContainsKey(targetGo))
        {
            bool isHaveXiangLian = HeShangDataDict[targetGo].IsHaveXiangLian;
            // Sets the pendant active only for monks with IsHaveXiangLian. For the others it stays
            // inactive, so the check after the wait skips the hide.
            targetGo.transform.FindChild("guazhui").gameObject.SetActive(isHaveXiangLian);
            yield return new WaitForSeconds(1f);
            if (targetGo.transform.FindChild("guazhui").gameObject.activeInHierarchy)
            {
                targetGo.transform.FindChild("guazhui").gameObject.SetActive(false);
            }
        }     
    }

    public void ShowYeXingYi(GameObject targetGo)
    {
        StartCoroutine(DoShowYeXingYi(targetGo));
    }

    IEnumerator DoShowYeXingYi(GameObject targetGo)
    {
        if (HeShangDataDict.ContainsKey(targetGo))
        {
            // Shows "heiyin/heiying_N", where N is HeiYingIndex: 3 for HeShao_5 and 1 for every
            // other monk. Both the child and its parent are turned off after 1 s.
            int heiying = HeShangDataDict[targetGo].HeiYingIndex;
            targetGo.transform.FindChild("heiyin/heiying_" + heiying).gameObject.SetActive(true);
            targetGo.transform.FindChild("heiyin").gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
            targetGo.transform.FindChild("heiyin/heiying_" + heiying).gameObject.SetActive(false);
            targetGo.transform.FindChild("heiyin").gameObject.SetActive(false);
        }

    }

    public void ShowConfirmXiaoTouUI(GameObject targetGo)
    {
        if (HeShangDataDict.ContainsKey(targetGo))
        {
            XTGo = targetGo;
            Transform pos = targetGo.transform;
            // Sits 1.5 units above the monk's top edge, higher than the footprint tip's 0.5. Its z
            // is fixed at -9 instead of following the monk.
            float offsetY = (targetGo.GetComponent<Renderer>().bounds.size.y) * 0.5f + 1.5f;
            m_StageB.QuRenXiaoTou.transform.position = new Vector3(pos.position.x, pos.position.y + offsetY, -9);
            m_StageB.QuRenXiaoTou.SetActive(true);
        }
    }

    public void ConfirmXiaoTou(bool xiaotou)
    {
        StartCoroutine(DoFindXiaoTou(xiaotou));
    }

    /// <summary>
    /// The confirm dialog closes first in every case. "No" only clears XTGo. "Yes" waits 0.2 s,
    /// then either grants the book or fails the level. XTGo is kept after "yes".
    /// </summary>
    IEnumerator DoFindXiaoTou(bool xiaotou)
    {
        m_StageB.QuRenXiaoTou.SetActive(false);
        if (xiaotou)
        {
            if (XTGo != null && HeShangDataDict.ContainsKey(XTGo))
            {
                bool isXT = HeShangDataDict[XTGo].IsBad;

                yield return new WaitForSeconds(0.2f);
                if (isXT && !isGetJiaBook)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000017/胜利音效", false); 
                    // Grants one B017005 through the normal item-click path. The flag set on the
                    // next line stops it from being granted again.
                    OnItemClickCallback(new ItemVO(levelData.allItemDic["B017005"] , 1), null); 
                    isGetJiaBook = true;
                    yield return new WaitForSeconds(1.5f);
                    ToolTip.Instance.ShowToolTip("T017001", UITPTYPE.TALK, XTGo, "少侠，经书还你了，给老方丈，他肯定会奖励你！", 0f, 3f);
                    // After the thief's 3 s tooltip starts, the StageB exit arrow appears 1 s
                    // later.
                    StartCoroutine(DoShowArrow(m_StageB.Entrance)); 
                }
                else
                {
                    LevelFinish(false, "出家人不打诳语，施主的眼力真不行啊，我是一个好人啊，我的脸上写满了正义与真诚！");
                }
            }
        }
        else 
        {
            XTGo = null;       
        }     
    }

    public void QingWaTalk()
    {
        StartCoroutine(DoClickQingWa());
    }

    IEnumerator DoClickQingWa()
    {
        // The frog shows its talking sprite for 1.5 s on every click, whatever the count.
        m_StageB.QingWa.transform.FindChild("qingwa_1").gameObject.SetActive(false);
        m_StageB.QingWa.transform.FindChild("qingwa_2").gameObject.SetActive(true);
      
        // With the default of 6, clicks 1 to 5 croak, click 6 gives the hint about the biggest
        // monk, and later clicks show no tooltip.
        CurQingWaClickNum++;
        if (CurQingWaClickNum == QingWaClickNum)
        {
            ToolTip.Instance.ShowToolTip("T017002", UITPTYPE.TALK, m_StageB.QingWa.transform.FindChild("qingwa_2").gameObject, "呱呱,不要以为我不会说话，小偷是个头最大的和尚", 0f, 1.5f);
        }
        else if (CurQingWaClickNum < QingWaClickNum)
        {
            ToolTip.Instance.ShowToolTip("T017003", UITPTYPE.TALK, m_StageB.QingWa.transform.FindChild("qingwa_2").gameObject, "呱，呱，呱.....", 0f, 1.5f);
        }
        yield return new WaitForSeconds(1.5f);
        m_StageB.QingWa.transform.FindChild("qingwa_2").gameObject.SetActive(false);
        m_StageB.QingWa.transform.FindChild("qingwa_1").gameObject.SetActive(true);
    }

    /// <summary>
    /// isRight true ends the level as won. False hides HeShao_5, the monk flagged IsBad, and ends
    /// the level as failed.
    /// </summary>
    public void LaoFangZhangGetBook(bool isRight)
    {
        if (isRight)
        {
            LevelFinish(true, "真是万分感谢，老衲对少侠的敬仰之情犹如那黄河水，滔滔不绝，连绵不断，你真是我们寺的大恩人！");
        }
        else 
        {
            m_StageB.HeShao_5.SetActive(false);
            LevelFinish(false, "少侠，你还是太年轻了，这本经书是假的，真经还在小偷身上！");
        }
    }
}

namespace L000017Stage
{

    /// <summary>
    /// One scene of the level. It registers its objects through the owning L000017 and dispatches
    /// clicks by comparing the target with each stored object.
    /// </summary>
    public class StageA : IStage
    {
        public L000017 l000017;
        public GameObject gameObject;

        public GameObject Entrance;
        public GameObject Bg;
        public GameObject Player;

        public GameObject QiPao;
        public GameObject JingPian;
        public GameObject XieYin;
        public GameObject XiaoHeShao;
        public GameObject ShuiMoZi;
        public GameObject DengLong;
        public GameObject HuaPing;
        public GameObject MaoBi;

        public string name = "StageA";

        public StageA(GameObject blackBoard)
        {
            // blackBoard is the level's root object; the scene root is its child "StageA", and the
            // owning logic is its L000017 component.
            gameObject = blackBoard.transform.FindChild("StageA").gameObject;
            l000017 = blackBoard.GetComponent<L000017>();

            Bg = l000017.CreateTriggerObject(name + "/Bg", false, null);
            // Loads the background tiles from "Level/Common/Texture/Bg_<level id>_StageA" and
            // draws them under Bg.
            Sprite[] bgTile = Resources.LoadAll<Sprite>("Level/Common/Texture/" + "Bg_" + l000017.levelData.id + "_" + name);
            l000017.DrawTiledTexture(bgTile, Bg.transform, false);

            Entrance = l000017.CreateTriggerObject(name + "/Arrow", true, null);
            Player = l000017.CreateTriggerObject(name + "/zhujiao", true, null);

            QiPao = l000017.CreateTriggerObject(name + "/qipao", false, null);
            // JingPian is the only StageA object registered with an item: one B017001. Every other
            // object passes null.
            JingPian = l000017.CreateTriggerObject(name + "/jingpian", true, new ItemVO(l000017.levelData.allItemDic["B017001"], 1));
            XieYin = l000017.CreateTriggerObject(name + "/xieyin", true, null);
            XiaoHeShao = l000017.CreateTriggerObject(name + "/heshang", true, null);
            ShuiMoZi = l000017.CreateTriggerObject(name + "/ShuiMoZi", true, null);
            DengLong = l000017.CreateTriggerObject(name + "/DengLong", true, null);
            HuaPing = l000017.CreateTriggerObject(name + "/HuaPing", true, null);
            MaoBi = l000017.CreateTriggerObject(name + "/MaoBi", true, null);
        }

        public void OnPointerClick(GameObject target)
        {
            if (target == Entrance)
            {
                // The stage switch is deferred to ChangeStage's callback. Setting the property
                // there activates StageB and starts its ambience. The StageA bubble loop then
                // stops at its next name check.
                l000017.ChangeStage(() =>
                {
                    l000017.curStageName = "StageB";
                });

            }
            else if (target == JingPian)
            {
			
                // Clicking the lens only plays a sound here.
                SoundManager.instance.PlaySound("sfx/Sound/L000017/获得透镜", false);
            }
            else if (target == Player)
            {
                ToolTip.Instance.ShowToolTip("T017004", UITPTYPE.THINK, Player, "必须尽快找出失窃的经书，否则武林必将有一场劫难！", 0f, 3f);
            }
            else if (target == XiaoHeShao)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/叹气声", false);
                ToolTip.Instance.ShowToolTip("T017005", UITPTYPE.THINK, XiaoHeShao,"经书丢了，难道老天一定要给我一次还俗的机会吗！", 0f, 3f);
            }
            else if (target == ShuiMoZi)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/查看春宫图后的音效", false);
                ToolTip.Instance.ShowToolTip("T017006", UITPTYPE.THINK, ShuiMoZi, "初级春宫图画法", 0f, 1f);
            }
            else if (target == DengLong)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/触发画卷灯笼的音效", false);
                ToolTip.Instance.ShowToolTip("T017007", UITPTYPE.THINK, DengLong, "这个灯笼好奇怪啊，福字不应该倒过来写嘛？", 0f, 3f);
            }
            else if (target == HuaPing)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/点击花瓶的音效", false);
                ToolTip.Instance.ShowToolTip("T017008", UITPTYPE.THINK, HuaPing, "这个花瓶好大啊，里面可以躲个人了吧", 0f, 3f);
            }
            else if (target == MaoBi)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/点击花瓶的音效", false);
                ToolTip.Instance.ShowToolTip("T017009", UITPTYPE.THINK, MaoBi, "伴随着毛笔的一阵抽搐，你觉得眼前的一切都变得索然无味。", 0f, 3f);
            }
        }

        /// <summary>
        /// Returns false for every drop. A drop whose colliders include XieYin plays the glass
        /// sound and reveals the footprints.
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool result = false;
            if (colliderList.Contains(XieYin))
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/使用玻璃", false);

                l000017.StageAFindShoePrint();
            }
            return result;
        }

    }

}
