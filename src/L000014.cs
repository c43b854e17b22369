/*
 * Runs a throwing duel between the Player and ShiFu objects. Start builds the scene and fits an
 * AnQi component with a trigger callback onto each of the two projectiles. Dropping an item on the
 * Player starts PlayerThrowAnQi and ShiFuThrowAnQi together, and the two collision handlers settle
 * each throw. Projectiles that meet are reset, the player's projectile reaching ShiFu wins, and
 * ShiFu's reaching the Player loses. A thrown B014003 that meets the stone starts the
 * XiaoShiDiFaFeng win sequence.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using LevelLogic;

public class L000014 : BaseLogic
{
    private GameObject m_Player, m_ShiFu, m_XiaoShiDi, m_Door, m_Windows, m_CaoDi, m_QingWa;
    private GameObject m_ShaLe, m_ShiTou, m_ShiZi, m_PingGuoShu;
    private GameObject m_PlayerAnQi, m_ShiFuAnQi;
    private GameObject m_Effect;
    private bool m_IsDoorOpen;
    private bool m_IsShiDiGetQingWa;
    private bool m_IsGetFrog;
    private int m_CurPlayerThrowNumber;
    private int m_ShiFuRandomAttackBackNum;
    private bool m_isKillQingWa;
    private bool m_isShiFuFanJi;
    /// <summary>
    /// Local start points for the two projectiles; AnQi.Start moves each projectile here, and
    /// ResetAnQi returns it here after a collision.
    /// </summary>
    private Vector3 m_PlayerAnQiOriginPoint = new Vector3(2.55f,0.62f,-5f);
    private Vector3 m_ShiFuAnQiOriginPoint = new Vector3(-4.34f, 0.62f, -5f);

    void Start()
    {
        Init();
        //bg
        GameObject bg = CreateTriggerObject("Bg");
        Sprite[] bgSpriteArr = Resources.LoadAll<Sprite>("Level/Common/Texture/" + "Bg_" + levelData.id);
        DrawTiledTexture(bgSpriteArr, bg.transform);

        m_Player = CreateTriggerObject("Player", true);
        m_ShiFu = CreateTriggerObject("ShiFu", true);
        m_XiaoShiDi = CreateTriggerObject("XiaoShiDi", true);
        m_Door = CreateTriggerObject("Door", true);
        m_Windows = CreateTriggerObject("Windows", true);
        m_CaoDi = CreateTriggerObject("caodi", true);
        m_ShaLe = CreateTriggerObject("shale", true, new ItemVO(levelData.allItemDic["B014004"], 1));
        m_ShiTou = CreateTriggerObject("shitou", true, new ItemVO(levelData.allItemDic["B014005"], 1));
        m_ShiZi = CreateTriggerObject("shizi", true, new ItemVO(levelData.allItemDic["B014006"], 1));
        m_PingGuoShu = CreateTriggerObject("PingGuo", true);

        m_PlayerAnQi = CreateTriggerObject("PlayerAnQi");
        m_PlayerAnQi.AddComponent<AnQi>();
        m_PlayerAnQi.GetComponent<AnQi>().TriggerEnter += this.onPlayerAnQiEvent;
        // AnQi.Start reads OriginPoint and IsTrigger, and Unity calls Start on an added component
        // only before its first frame update, so values set on these lines still take effect.
        m_PlayerAnQi.GetComponent<AnQi>().OriginPoint = m_PlayerAnQiOriginPoint;
        m_PlayerAnQi.GetComponent<AnQi>().IsTrigger = true;

        m_ShiFuAnQi = CreateTriggerObject("ShiFuAnQi");
        m_ShiFuAnQi.AddComponent<AnQi>();
        m_ShiFuAnQi.GetComponent<AnQi>().TriggerEnter += this.onShiFuAnQiEvent;
        m_ShiFuAnQi.GetComponent<AnQi>().OriginPoint = m_ShiFuAnQiOriginPoint;
        m_ShiFuAnQi.GetComponent<AnQi>().IsTrigger = true;

        m_Effect = CreateTriggerObject("Effect");
        m_QingWa = CreateTriggerObject("qingwa");

        // Random.Range with int arguments excludes the upper bound, so this is 2, 3, 4 or 5: the
        // throw count at which ShiFu counterattacks.
        m_ShiFuRandomAttackBackNum = Random.Range(2, 6);
    }


    /// <summary>
    /// The base handler runs first. The grass grants B014003 only once, because m_IsGetFrog is set
    /// when it does and checked before any later grant.
    /// </summary>
    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);
		//点苹果
        if(target == m_PingGuoShu)
        {
			SoundManager.instance.PlaySound("sfx/Sound/L000014/获得苹果");
            m_PingGuoShu.GetComponent<Animation>().Play("PingGuo");
            OnItemClickCallback(new ItemVO(levelData.allItemDic["B014002"], 1));
        }
        else if (target == m_Door)
        {
			SoundManager.instance.PlaySound("sfx/Sound/L000014/开门声");
            StartCoroutine(XiaoShiDiKaiMen());
        }
        else if (target == m_CaoDi && !m_IsGetFrog)
        {
			SoundManager.instance.PlaySound("sfx/Sound/L000014/获取青蛙的音效以及青蛙受击音效");
            OnItemClickCallback(new ItemVO(levelData.allItemDic["B014003"], 1));
            m_QingWa.SetActive(false);
            m_IsGetFrog = true;
        }

    }

    public override bool OnItemDragEnded(System.Collections.Generic.List<GameObject> colliderList, GameObject dragTarget)
    {
        bool result = false;
        //拖到自己身上
        if(colliderList.Contains(m_Player))
        {
            // A throw starts only while the player's projectile is not out and neither the B014003
            // kill nor the counterattack has happened, so each drop launches at most one throw.
            if (m_PlayerAnQi.GetComponent<AnQi>().IsHand == false 
                && m_isKillQingWa == false
                && m_isShiFuFanJi ==false)
            {
                result = true;
                StartCoroutine(PlayerThrowAnQi(dragTarget.GetComponent<UIDragItem>().itemVO.itemId));
                // The count rises before any collision, so onPlayerAnQiEvent compares a count that
                // already includes this throw, and the loss message reports it too.
                m_CurPlayerThrowNumber += 1;
                StartCoroutine(ShiFuThrowAnQi());
            }
        }
        //拿青蛙给小师弟
        else if (colliderList.Contains(m_Door.transform.FindChild("xiaoshidianzhongguancha").gameObject))
        {
            // This only sets m_IsShiDiGetQingWa; the effect shows on the next throw, when
            // ShiFuThrowAnQi takes the window branch instead of throwing a stone.
            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B014003")
            {
				SoundManager.instance.PlaySound("sfx/Sound/L000014/蛤蟆叫");
				SoundManager.instance.PlayDelayedSound("sfx/Sound/L000014/物品进背包声效", false, 0.4f);
                m_IsShiDiGetQingWa = true;
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// anqi is the dragged item id and must match a child name of the projectile to be shown. At
    /// 1.0 s the projectile moves to local x 3.55 in 0.1 s, and at 1.2 s it flies toward ShiFu for
    /// 0.3 s, while the zhujiao children switch 0 to 1 to 2.
    /// </summary>
    IEnumerator PlayerThrowAnQi(string anqi)
    {
		
		SoundManager.instance.PlaySound("sfx/Sound/L000014/取出飞镖声");
        //取镖，播动画
        m_PlayerAnQi.GetComponent<AnQi>().ShowAnQi(anqi);
        ToolTip.Instance.ShowToolTip("T014001", UITPTYPE.TALK, m_Player, "师傅，看镖!");
        yield return new WaitForSeconds(1.0f);
		SoundManager.instance.PlaySound("sfx/Sound/L000014/投掷声");
        m_PlayerAnQi.transform.DOLocalMoveX(3.55f, 0.1f);
        m_Player.transform.FindChild("zhujiao").gameObject.SetActive(false);
        m_Player.transform.FindChild("zhujiao_1").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_Player.transform.FindChild("zhujiao_1").gameObject.SetActive(false);
        m_Player.transform.FindChild("zhujiao_2").gameObject.SetActive(true);
        m_PlayerAnQi.transform.DOLocalMoveX(m_ShiFu.transform.position.x, 0.3f);
    }

    /// <summary>
    /// Started in the same frame as PlayerThrowAnQi. Without the gift, ShiFu throws at 1.2 s, the
    /// moment the player's projectile leaves, so both fly toward each other over the same 0.3 s.
    /// With the gift, no stone flies at all.
    /// </summary>
    IEnumerator ShiFuThrowAnQi()
    {
        m_ShiFuAnQi.GetComponent<AnQi>().ShowAnQi("shitou");
        if(!m_IsShiDiGetQingWa)
        {
            yield return new WaitForSeconds(1.2f);
            ToolTip.Instance.ShowToolTip("T014002", UITPTYPE.TALK, m_ShiFu, "雕虫小技");
            m_ShiFu.transform.FindChild("shifu").gameObject.SetActive(false);
            m_ShiFu.transform.FindChild("shifudaqingwa").gameObject.SetActive(true);
			SoundManager.instance.PlaySound("sfx/Sound/L000014/投掷声");
            m_ShiFuAnQi.transform.DOLocalMoveX(m_Player.transform.position.x, 0.3f);
        }
        else
        {
            m_ShiFuAnQi.SetActive(false);
            yield return new WaitForSeconds(1.0f);
			SoundManager.instance.PlaySound("sfx/Sound/L000014/开窗音效");
            m_Windows.transform.FindChild("chuanghu1").gameObject.SetActive(false);
            m_Windows.transform.FindChild("chuanghu2").gameObject.SetActive(true);
            m_Windows.transform.FindChild("xiaoshidikaichuanghu").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
			SoundManager.instance.PlaySound("sfx/Sound/L000014/飞镖命中青蛙的声音");
            m_ShiFu.transform.FindChild("shifu").gameObject.SetActive(false);
            m_ShiFu.transform.FindChild("shifuzhuantou").gameObject.SetActive(true);
            ToolTip.Instance.ShowToolTip("T014003", UITPTYPE.TALK, m_ShiFu, "谁吓我，这下晚节不保");
        }
    }

    /// <summary>
    /// m_isShiFuFanJi is set first so drops are refused from now on. The player's projectile is
    /// deactivated, so the stone thrown after 2 s can only end at the Player, which
    /// onShiFuAnQiEvent turns into a loss.
    /// </summary>
    IEnumerator ShiFuFanJi()
    {
        m_isShiFuFanJi = true;
        m_PlayerAnQi.SetActive(false);
        m_ShiFuAnQi.GetComponent<AnQi>().ShowAnQi("shitou");
        ToolTip.Instance.ShowToolTip("T014004", UITPTYPE.TALK, m_ShiFu, "年轻人，不尊老，老夫替天下武林教训你！");
        yield return new WaitForSeconds(2.0f);
		SoundManager.instance.PlaySound("sfx/Sound/L000014/投掷音效");
        m_ShiFu.transform.FindChild("shifu").gameObject.SetActive(false);
        m_ShiFu.transform.FindChild("shifudaqingwa").gameObject.SetActive(true);
        m_ShiFuAnQi.transform.DOLocalMoveX(m_Player.transform.position.x, 0.5f);

    }

    /// <summary>
    /// Both checks compare names, not references, and nothing happens unless levelState is PLAY.
    /// </summary>
    void onShiFuAnQiEvent(GameObject e, Collider2D other)
    {
        if(levelState == LevelState.PLAY)
        {
            if(other.name == m_PlayerAnQi.name)
            {
                // e is the stone itself; resetting it and restoring ShiFu's idle child readies
                // both for the next throw.
                e.GetComponent<AnQi>().ResetAnQi();
				SoundManager.instance.PlaySound("sfx/Sound/L000014/飞镖命中石块的音效");
                ShiFuReSetAction();
            }
            if(other.name == m_Player.name)
            {
                GameObject hitPOW = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/SmallHitPOW"));
                hitPOW.transform.SetParent(m_Effect.transform);
                // The hit effect takes the projectile's world x and y as its local position under
                // m_Effect, with z 0.
                hitPOW.transform.localPosition = new Vector3(e.transform.position.x, e.transform.position.y);
				SoundManager.instance.PlaySound("sfx/Sound/L000014/命中音效");
                LevelFinish(false, "" + m_CurPlayerThrowNumber + "次飞镖，你都没有打到老夫，再去练几年吧！", 1.5f);
                
            }
            
        }
    }

    void onPlayerAnQiEvent(GameObject e, Collider2D other)
    {
        if(levelState == LevelState.PLAY)
        {
            if(other.name == m_ShiFuAnQi.name)
            {
                GameObject hitPOW = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/SmallHitPOW"));
                hitPOW.transform.SetParent(m_Effect.transform);
                hitPOW.transform.localPosition = new Vector3(e.transform.position.x, e.transform.position.y);
                e.GetComponent<AnQi>().ResetAnQi();
                PlayerReSetAction();
                // ResetAnQi hides CurAnQi but keeps the reference, so the name of the item just
                // thrown is still readable after the reset.
                if(e.GetComponent<AnQi>().CurAnQi.name == "B014003")
                {
					SoundManager.instance.PlaySound("sfx/Sound/L000014/飞镖命中青蛙的声音");
                    m_isKillQingWa = true;
                    // The frog reappears at the same point XiaoShiDiFaFeng later walks XiaoShiDi
                    // to.
                    m_QingWa.transform.position = new Vector3(-0.75f, -1.75f, -1.0f);
                    m_QingWa.SetActive(true);
                    StartCoroutine(XiaoShiDiFaFeng());
                }
                // With m_ShiFuRandomAttackBackNum at 3, the third throw that meets the stone
                // starts the counterattack. A throw that reaches ShiFu never gets to this check.
                if(m_CurPlayerThrowNumber == m_ShiFuRandomAttackBackNum)
                {
                    StartCoroutine(ShiFuFanJi());
                }
            }
            else if(other.name == m_ShiFu.name)
            {
                GameObject hitPOW = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/SmallHitPOW"));
                hitPOW.transform.SetParent(m_Effect.transform);
                hitPOW.transform.localPosition = new Vector3(e.transform.position.x, e.transform.position.y);
				SoundManager.instance.PlaySound("sfx/Sound/L000014/师傅受伤音效");
                LevelFinish(true, "不愧是我的小师弟，帮了我大忙那，蛤蛤没白送你！", 1.5f);

            }
        }
    }

    void PlayerReSetAction()
    {
        m_Player.transform.FindChild("zhujiao").gameObject.SetActive(true);
        m_Player.transform.FindChild("zhujiao_1").gameObject.SetActive(false);
        m_Player.transform.FindChild("zhujiao_2").gameObject.SetActive(false);
    }

    void ShiFuReSetAction()
    {
        m_ShiFu.transform.FindChild("shifu").gameObject.SetActive(true);
        m_ShiFu.transform.FindChild("shifudaqingwa").gameObject.SetActive(false);
    }

    /// <summary>
    /// m_IsDoorOpen is set after the first 0.3 s wait and cleared 2 s later; a click while it is
    /// set starts a coroutine that ends at once. Only men1 is restored afterwards.
    /// </summary>
    IEnumerator XiaoShiDiKaiMen()
    {
        if (!m_IsDoorOpen)
        {
            yield return new WaitForSeconds(0.3f);
            m_Door.transform.FindChild("men1").gameObject.SetActive(false);
            m_Door.transform.FindChild("men2").gameObject.SetActive(false);
            m_Door.transform.FindChild("xiaoshidianzhongguancha").gameObject.SetActive(true);
            m_IsDoorOpen = true;
            yield return new WaitForSeconds(2);
            m_Door.transform.FindChild("xiaoshidianzhongguancha").gameObject.SetActive(false);
            m_Door.transform.FindChild("men1").gameObject.SetActive(true);
            m_IsDoorOpen = false;
        }
    }

    /// <summary>
    /// Timeline: the door opens at 0.3 s and XiaoShiDi appears at 0.5 s, walks to the frog's spot
    /// from 0.7 s, then turns and rushes ShiFu at 1.9 s. ShiFu flies toward (-12, 4) from 2.0 s
    /// while spinning, and LevelFinish is called at 2.0 s.
    /// </summary>
    IEnumerator XiaoShiDiFaFeng()
    {
        yield return new WaitForSeconds(0.3f);
        m_Door.transform.FindChild("men1").gameObject.SetActive(false);
        m_Door.transform.FindChild("men2").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        m_XiaoShiDi.gameObject.SetActive(true);
		SoundManager.instance.PlaySound("sfx/Sound/L000014/小师弟哭声");
        yield return new WaitForSeconds(0.2f);
        m_XiaoShiDi.transform.DOLocalMove(new Vector3(-0.75f, -1.75f, -1.0f), 0.5f).OnStart(delegate()
        {
            ToolTip.Instance.ShowToolTip("T014005", UITPTYPE.TALK, m_XiaoShiDi, "师傅，你怎么能杀死我的小青蛙啊，我和你拼了！", 0f,3f);
        });
        yield return new WaitForSeconds(1.2f);
        m_XiaoShiDi.GetComponent<SpriteRenderer>().flipX = true;
        m_XiaoShiDi.transform.DOLocalMove(m_ShiFu.transform.position, 0.3f);
        GameObject hitPOW = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/SmallHitPOW"));
        hitPOW.transform.SetParent(m_Effect.transform);
        hitPOW.transform.localPosition = m_ShiFu.transform.position;
        yield return new WaitForSeconds(0.1f);
		SoundManager.instance.PlaySound("sfx/Sound/L000014/小师弟打师傅");
        m_ShiFu.transform.DOLocalMove(new Vector3(-12.0f, 4.0f, -3f), 1.0f).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            // DOKill on the transform also stops the endless rotation started below, which
            // SetLoops(-1) would otherwise repeat forever.
            m_ShiFu.transform.DOKill();
        });
        m_ShiFu.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 360.0f), 0.3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);

        LevelFinish(true, "小师弟对青蛙的执着热爱，帮助张有忌赶走了老师傅。", 1.5f);
    }

     /// <summary>
     /// The base gets an empty dialog and a fixed 1.5 s; the result window with this dialog comes
     /// from OnLevelFinish after delay seconds.
     /// </summary>
     public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
     {
         base.LevelFinish(value, string.Empty, 1.5f);
         StartCoroutine(OnLevelFinish(value, dialog, delay));
     }

     IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
     {
         yield return new WaitForSeconds(delay);
         ShowResultWindow(value, dialog);
     }

}
