/*
 * Runs a timed level with two drains: Update advances m_shifuTime and m_playerTime at their own
 * speeds, and the player wins only if m_PlayerKeDu empties before m_shifuTime reaches m_totalTime.
 * Three CyAgent flies wander between waypoints, and each PolyNavAgent arrival calls an onCy*Die
 * handler. Those handlers lower m_playerTimeSpeed near certain points and pass the fly to
 * QingWaEat. OnPointerClick and OnItemDragEnded handle the player's actions: collecting and
 * placing m_QingWa, netting flies with item B016002, and sending CyB to where m_ShiFu swats it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LevelLogic;


public class L000016: BaseLogic
{
    private CyAgent CyA;
    private CyAgent CyB;
    private CyAgent CyC;
    
    //蜘蛛网
    private  GameObject m_ZhiZhuWang;
    //师父养气度
    private  GameObject m_ShiFuKeDu;
    //徒弟养气度
    private  GameObject m_PlayerKeDu;
    //徒弟
    private  GameObject m_Player;
    //青蛙
    private  GameObject m_QingWa;
    //师父
    private  GameObject m_ShiFu;
    //区域
    private  GameObject m_QuYu;
    //师父徒弟同时养气                                                                                                           
    private float m_totalTime = 20;
    //师父养气速度
    private float m_shifuTimeSpeed = 1;
    //徒弟养气速度
    private float m_playerTimeSpeed = 1.5f;
    //青蛙叫距离
    private float m_QingWaJuli = 4;
    
    /// <summary>
    /// Set once the player gauge empties; read when m_shifuTime reaches m_totalTime to choose
    /// between the win and the loss dialog.
    /// </summary>
    private bool m_playerKeDuZero = false;
    private bool m_shiFuKeDuZero = false;
    /// <summary>
    /// Original localScale of each JiDuProgress bar, captured in Start so that Update scales from a
    /// fixed base each frame instead of compounding.
    /// </summary>
    private Vector3 m_shifuJiDuQi;
    private Vector3 m_playerJiDuQi;
    
    /// <summary>
    /// Weighted seconds: at speed 1 with m_totalTime 20 the master finishes after 20 s, while the
    /// player at 1.5 needs about 13.3 s, so the player wins unless slowed.
    /// </summary>
    private float m_shifuTime;
    private float m_playerTime;
    
    //是否被青蛙吃
    private bool m_IsEat = false;
    private void Start()
    {
        // Init is called before any scene object is created or levelData is read.
        Init();
        //背景图
		GameObject _Bg = CreateTriggerObject("Bg", false, null);
		Sprite[] _BgSpriteArray = Resources.LoadAll<Sprite> ("Level/Common/Texture/Bg_"+levelData.id);
		DrawTiledTexture(_BgSpriteArray, _Bg.transform, false);
        
        //获取蜘蛛网
        m_ZhiZhuWang = CreateTriggerObject("ZhiZhuWang", true, new ItemVO(levelData.allItemDic["B016002"], 1));
        //师父养气度
        m_ShiFuKeDu = CreateTriggerObject("Kedu_ShiFu", false, null);
        //徒弟养气度
        m_PlayerKeDu = CreateTriggerObject("Kedu_Player", false, null);
        //徒弟
        m_Player = CreateTriggerObject("Player", true, null);
        //青蛙
        m_QingWa = CreateTriggerObject("QingWa", true, null);
        //师父
        m_ShiFu = CreateTriggerObject("ShiFu", true, null);
        //区域
        m_QuYu = CreateTriggerObject("QuYu", false, null);
    
        m_shifuJiDuQi = m_ShiFuKeDu.transform.FindChild("JiDuProgress").transform.localScale;
        m_playerJiDuQi = m_PlayerKeDu.transform.FindChild("JiDuProgress").transform.localScale;
        //苍蝇A
        CyA = CreateTriggerObject("cangying_1", true, null).AddComponent<CyAgent> ();
        // WPoints is set right after AddComponent; Unity runs CyAgent.Start later, before its
        // first Update, so the list is already filled when the first random target is picked.
        CyA.WPoints = new List<Vector2> ()
        {
            new Vector2(2.31f,-1.18f),
            new Vector2(7.4f,-2.1f),
            new Vector2(9.24f,-2.99f),
            new Vector2(9.24f,-1f),
            new Vector2(5.12f,-0.08f),
            new Vector2(1.99f,0.8f),
            new Vector2(-0.72f,-0.14f)
        };
        // OnDestinationReached fires at every arrival, not once, so the handler can penalise the
        // player repeatedly; OnNavigationStarted stops the fly's Animation whenever a new leg
        // begins.
        CyA.GetComponent<PolyNavAgent>().OnDestinationReached += onCyADie; 
        CyA.GetComponent<PolyNavAgent>().OnNavigationStarted += onCyAStopAnim;
        //苍蝇B
        CyB = CreateTriggerObject("cangying_2", true, null).AddComponent<CyAgent> ();
        CyB.WPoints = new List<Vector2> ()
        {
            new Vector2(-0.78f,2.3f),
            new Vector2(3.67f,0.6f),
            new Vector2(2.28f,2.28f)
        };
        CyB.GetComponent<PolyNavAgent>().OnDestinationReached += onCyBDie; 
        CyB.GetComponent<PolyNavAgent>().OnNavigationStarted += onCyBStopAnim;
        //苍蝇C
        CyC = CreateTriggerObject("cangying_3", true, null).AddComponent<CyAgent> ();
        CyC.WPoints = new List<Vector2> ()
        {
            new Vector2(0.85f,3.47f),
            new Vector2(2.35f,2.17f),
            new Vector2(4.03f,1.62f),
            new Vector2(5.35f,2.52f),
            new Vector2(5.12f,0.074f),
            new Vector2(2.67f,-1.62f),
            new Vector2(0.74f,-0.18f),
            new Vector2(-1.248f,-1.04f),
            new Vector2(-0.83f,2.2f),
        };
        CyC.GetComponent<PolyNavAgent>().OnDestinationReached += onCyCDie; 
        CyC.GetComponent<PolyNavAgent>().OnNavigationStarted += onCyCStopAnim;
    }
    /// <summary>
    /// 苍蝇B死亡
    /// </summary>
    public void onCyBDie ()
    {
        // (-2.84,-0.18) is the spot OnPointerClick sends CyB to; arriving within 2 units plays
        // m_ShiFu's paicangying child instead of zuochan and disables CyB, otherwise arriving near
        // its last two waypoints costs the player speed.
        Vector2 v = CyB.transform.position;
        
        if(Vector2.Distance(v,new Vector2(-2.84f,-0.18f)) <= 2f)
        {
            //拍苍蝇师父动画
            m_ShiFu.transform.FindChild ("zuochan").gameObject.SetActive (false);
            m_ShiFu.transform.FindChild ("paicangying").gameObject.SetActive (true);
            SoundManager.instance.PlaySound ("sfx/Sound/L000016/拍苍蝇", false);
            
            CyB.StopMove();
            CyB.gameObject.SetActive(false);
        }
        else if(Vector2.Distance(v,new Vector2(3.67f,0.6f)) <= 2f || Vector2.Distance(v,new Vector2(2.28f,2.28f)) <= 2f)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/苍蝇叫", false);
            // Each counted arrival subtracts 0.1: after five, 1.5 drops to about 1.0, the player
            // no longer outpaces the master, and Update's master check wins the tie.
            m_playerTimeSpeed = m_playerTimeSpeed - 0.1f;
            CyB.GetComponent<Animation>().Play("CangYing");
        }
        // Runs even after the swat branch disabled CyB, using the position captured before that.
        QingWaEat(v,CyB);
    }
    
    /// <summary>
    /// 苍蝇A死亡
    /// </summary>
    public void onCyADie()
    {
        Vector2 v = CyA.transform.position;
        // The radius is 2, so waypoint (9.24,-1), 1.99 units from (9.24,-2.99), also counts
        // against the player.
        if(Vector2.Distance(v,new Vector2(7.4f,-2.1f)) <= 2f || Vector2.Distance(v,new Vector2(9.24f,-2.99f)) <= 2f)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/苍蝇叫", false);
            m_playerTimeSpeed = m_playerTimeSpeed - 0.1f;
            CyA.GetComponent<Animation>().Play("CangYing");
        }
        QingWaEat(v,CyA);
    }
    
    /// <summary>
    /// 苍蝇C死亡
    /// </summary>
    public void onCyCDie()
    {
        Vector2 v = CyC.transform.position;
        // The three branches act the same, so one arrival counts once even near several points;
        // (5.35,2.52) is about 1.6 from (4.03,1.62) and also counts.
        if(Vector2.Distance(v,new Vector2(4.03f,1.62f)) <= 2f)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/苍蝇叫", false);
            m_playerTimeSpeed = m_playerTimeSpeed - 0.1f;
            CyC.GetComponent<Animation>().Play("CangYing");
        }
        else if(Vector2.Distance(v,new Vector2(5.12f,0.074f)) <= 2f)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/苍蝇叫", false);
            m_playerTimeSpeed = m_playerTimeSpeed - 0.1f;
            CyC.GetComponent<Animation>().Play("CangYing");
        }
        else if(Vector2.Distance(v,new Vector2(2.67f,-1.62f)) <= 2f)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/苍蝇叫", false);
            m_playerTimeSpeed = m_playerTimeSpeed - 0.1f;
            CyC.GetComponent<Animation>().Play("CangYing");
        }
        QingWaEat(v,CyC);
    }
    /// <summary>
    /// 青蛙吃苍蝇
    /// </summary>
    /// <param name="v"></param>
    /// <param name="fly"></param>
    public void QingWaEat (Vector2 v,CyAgent fly)
    {
        // m_IsEat limits eating to one fly per level: the first fly arriving within 2 units of an
        // active m_QingWa is stopped, hidden and eaten, and later ones only show the tooltip.
        if(!m_IsEat)
        {
            // A frog picked up into the backpack is inactive and eats nothing at its old spot.
            if (m_QingWa.activeSelf && Vector2.Distance (v, m_QingWa.transform.position) <= 2f) 
            {
                fly.StopMove ();
                fly.gameObject.SetActive (false);
                StartCoroutine (DoQingWaEat ());
                m_IsEat = true;
            }   
        }
        else if (m_QingWa.activeSelf && Vector2.Distance (v, m_QingWa.transform.position) <= 2f)
        {
            //&hmm,眼前就是一堆食物，我也是吃不下了！
            ToolTip.Instance.ShowToolTip("T016001",UITPTYPE.TALK, "呱呱呱，眼前就是一堆食物，我也是吃不下了！", new Vector3(m_QingWa.transform.position.x + 1.2f,m_QingWa.transform.position.y + 1.2f), 0f, 1.5f, 
                                        null, null);
        }
        
    }
    /// <summary>
    /// 青蛙吃动画   
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoQingWaEat()
    {
        // Swaps the QingWa child for QingWaChi for 0.2 s, then swaps back.
        m_QingWa.transform.FindChild ("QingWa").gameObject.SetActive (false);
        m_QingWa.transform.FindChild ("QingWaChi").gameObject.SetActive (true);
        yield return new WaitForSeconds (0.2f);
        m_QingWa.transform.FindChild ("QingWa").gameObject.SetActive (true);
        m_QingWa.transform.FindChild ("QingWaChi").gameObject.SetActive (false);
    }
    /// <summary>
    /// 苍蝇A停止动画
    /// </summary>
    public void onCyAStopAnim()
    {
        CyA.GetComponent<Animation>().Stop();
    }
    /// <summary>
    /// 苍蝇停止动画
    /// </summary>
    public void onCyBStopAnim()
    {
        CyB.GetComponent<Animation>().Stop();
    }
    /// <summary>
    /// 停止动画
    /// </summary>
    public void onCyCStopAnim ()
    {
        CyC.GetComponent<Animation>().Stop();
    }
    protected override void OnPointerClick (GameObject target)
    {
        // Clicking m_QingWa gives item B016001 through OnItemClickCallback and hides the object
        // until OnItemDragEnded places it; clicking CyB stops its wandering and sends it to the
        // swat point checked first in onCyBDie.
        base.OnPointerClick (target);
        if (target == m_QingWa) 
        {
            //获得碎片
            SoundManager.instance.PlaySound ("sfx/Sound/L000016/蛤蟆叫", false);
            OnItemClickCallback (new ItemVO (levelData.allItemDic ["B016001"], 1), null);
            m_QingWa.SetActive (false);
        }
        else if (target == CyB.gameObject) 
        {
            CyB.StopMove ();
            CyB.GetComponent<PolyNavAgent>().SetDestination (new Vector2 (-2.84f, -0.18f));
        }
        else if(target == m_ZhiZhuWang)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/获得物品", false);
        }
    }
    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        bool isSuccess = false;
        // Dropping B016001 on m_QuYu moves m_QingWa to the pointer's world position with z fixed
        // at -3, reactivates it, destroys its EventTriggerListener and starts the distance check.
        if (colliderList.Contains(m_QuYu) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B016001")
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/使用物品", false);
            Vector3 mousePos = DisplayManager.mainCamera.gameObject.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            m_QingWa.transform.position = new Vector3(mousePos.x,mousePos.y,-3);
            m_QingWa.SetActive (true);
            Destroy (m_QingWa.GetComponent<EventTriggerListener> ());
            StartCoroutine (CheckQingWaJuLi ());
            isSuccess = true;
        }
        
        // The fly checks form an else-if chain with CyA first, so one drop nets at most one fly;
        // if the first fly hit gets a different item, the later flies are not tried.
        if (colliderList.Contains(CyA.gameObject))
        {
            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B016002")
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000016/放置蜘蛛网", false);
                CyA.gameObject.SetActive (false);
                isSuccess = true;
            }
        }
        else if(colliderList.Contains(CyB.gameObject))
        {
            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B016002")
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000016/放置蜘蛛网", false);
                CyB.gameObject.SetActive (false);
                isSuccess = true;
            }
        }
        else if(colliderList.Contains(CyC.gameObject))
        {
            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B016002")
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000016/放置蜘蛛网", false);
                CyC.gameObject.SetActive (false);
                isSuccess = true;
            }
        }
        // True if the m_QuYu placement or a fly netting took effect.
        return isSuccess;
    }
    /// <summary>
    /// 青蛙叫声距离
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckQingWaJuLi()
    {
        // Distance is measured once, one frame after placement: with m_QingWaJuli 4, 3.9 units
        // from m_Player triggers the penalty and 4.1 does not.
        yield return null;
        float dist = Vector3.Distance (m_QingWa.transform.position, m_Player.transform.position);
        if (dist <= m_QingWaJuli) 
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000016/蛤蟆叫", true);
            m_QingWa.GetComponent<Animation>().Play("QingWa");
            // A negative speed makes m_playerTime shrink, so _playerKeDu rises above 1, gets
            // clamped, and can no longer reach 0.
            m_playerTimeSpeed = -1;
            //&&o62，青蛙吵的我完全静不下心来！
            ToolTip.Instance.ShowToolTip("T016002",UITPTYPE.TALK, "青蛙吵的我完全静不下心来！", new Vector3(m_Player.transform.position.x + 1.2f,m_Player.transform.position.y + 2.2f), 0f, 6f, 
                                        null, null);
        }
    }
    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        // The base call receives an empty dialog and a fixed 1.5 s delay; the caller's dialog
        // reaches ShowResultWindow after the caller's delay.
        base.LevelFinish(value,string.Empty,1.5f);
        StartCoroutine(OnLevelFinish (value, dialog, delay));
    }
    private IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }
    public void onAgentMouseDown (GameObject go)
    {
        // Adding the swat point to WPoints lets later random picks in CyAgent send the fly there
        // again.
        go.GetComponent<CyAgent>().WPoints.Add (new Vector2(-2.84f, -0.18f));
        go.GetComponent<PolyNavAgent>().SetDestination (new Vector2(-2.84f, -0.18f));
    }
    /// <summary>
    /// 师父与徒弟养气时间
    /// </summary>
    private void Update()
    {
        // Gauges advance only while levelState is START.
        if(levelState == LevelState.START)
        {
            float _t = Time.deltaTime;
            m_shifuTime += _t * m_shifuTimeSpeed;
            m_playerTime += _t * m_playerTimeSpeed;
            //师父养气时间完成
            if (m_shifuTime >= m_totalTime)
            {
                if(m_playerKeDuZero)
                {
                    //&&o28，小伙子，能赶上我的养气速度了，也算不错！
                    LevelFinish(true,"小伙子，能赶上我的养气速度了，也算不错！", 1.5f);
                }
                else
                {
                    //&&o48，还是太年轻，这么轻易就被外界给诱惑了！
                    LevelFinish(false,"还是太年轻，这么轻易就被外界给诱惑了！", 1.5f);
                }
            }
            else
            {
                //师父养气度进度条
                float _shifuKeDu = 1.0f - m_shifuTime / m_totalTime;
                // Each gauge is 1 - time / m_totalTime: a player time of 15 gives 0.25, so the bar
                // is a quarter of its captured height.
                float _playerKeDu = 1.0f - m_playerTime / m_totalTime;
                // The clamp keeps the bar within its captured height when m_playerTime is negative
                // (speed -1) and at zero on overshoot.
                if(_playerKeDu >= 1)
                {
                    _playerKeDu = 1;
                }
                else if(_playerKeDu <= 0)
                {
                    _playerKeDu = 0;
                }
                
                m_ShiFuKeDu.transform.FindChild ("JiDuProgress").transform.localScale 
				= new Vector3 (m_shifuJiDuQi.x, m_shifuJiDuQi.y * _shifuKeDu);
                m_PlayerKeDu.transform.FindChild ("JiDuProgress").transform.localScale 
				= new Vector3 (m_playerJiDuQi.x, m_playerJiDuQi.y * _playerKeDu);
                if (_playerKeDu <= 0)
                {
                    m_playerKeDuZero = true;
                    //小忌年纪轻轻，定力居然如此了得，真是后生可畏，能成大器呀！
                    LevelFinish(true,"有忌年纪轻轻，定力居然如此了得，真是后生可畏，能成大气呀！", 1.5f);
                }
                if(_shifuKeDu <= 0)
                {
                    m_shiFuKeDuZero = true;
                }
            }
        }
    }
}
