/*
 * Runs a duel level: each round the player picks a sword skill against a boss whose skill is drawn
 * at random, and once the boss is nearly beaten the player must kill or spare him. A skill-bar
 * click goes through OnClick, which checks rage and maps names to ids. ComparisonSkill then
 * decides the round and starts delayed HP and rage coroutines, and PlayFight animates the
 * exchange. HP and rage live in the VSBar data objects that all these coroutines edit, and
 * m_IsFighting blocks new rounds until the boss's lunge finishes. When boss HP falls to 5 or less,
 * the choice bar replaces the skill bar. Killing fails the level; sparing triggers a sneak attack
 * that the player survives, and wins, only if the bystander's chest mirror item was dragged onto
 * him.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 东方流云(东方流云)
/// </summary>
public class L000022 : BaseLogic {
    /// <summary>
    /// Holds both sides' HpData and NqData; the round coroutines edit these objects in place and
    /// then ask the bar to redraw.
    /// </summary>
    VSBar vsBar;
    SkillBar skillBar;
    /// <summary>
    /// Kill-or-spare prompt, hidden at the end of Start and shown by WhichPlayerChoice.
    /// </summary>
    ChoiceBar choiceBar;
    GameObject m_Player;
    GameObject m_BaiPiaoPiao;
    GameObject m_Bpp_QiuRao;
    GameObject m_Bpp_TouXi;
    GameObject m_Luren;
    GameObject m_FeiBiao;
    GameObject m_JunXiaoPang;
    GameObject m_AnQi;
    GameObject m_BaiPiaoPiaoTalk;
    //给张有忌添加的攻击
    float playerAttack = 20;
    //给魔头添加的攻击
    float moTouAttack = 1f;
    //张有忌添加的必杀
    float playerBiSha = 10f;
    //魔头添加的必杀
    float motouBiSha = 1f;
    //是否在战斗中
    bool m_IsFighting = false;
    //玩家是否受伤
    bool m_playerInjured;
    //魔头是否受伤
    bool m_moTouInjured;

    /// <summary>
    /// Keeps the begging loop in WhichPlayerChoice running; any click handled by OnChoiceClick
    /// clears it.
    /// </summary>
    bool m_IsQiuRao = true;

    /// <summary>
    /// Set when the mirror is dragged onto the player; TouXi branches on it, so it decides whether
    /// sparing wins or loses.
    /// </summary>
    bool m_IsHadHuXinJing = false;
    /// <summary>
    /// Makes the bystander hand over the mirror item at most once.
    /// </summary>
    bool m_IsGetHuXinJing = false;
    
    /// <summary>
    /// Which choice button is hovered: 0 none, 1 JiBi, 2 FangGuo. OnChoiceEnter acts only from 0,
    /// and OnChoiceExit resets it.
    /// </summary>
    int m_ChoseNum = 0;

    bool m_IsOnClickChoiceBtn = false;

    void Start() {
        Init();
        #region 创建背景
        GameObject bg = CreateTriggerObject("Bg");
        // Loads every sprite from the background sheet named by levelData.id and tiles them under
        // the Bg object.
        Sprite[] bg_cs = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(bg_cs, bg.transform);
        #endregion
        m_Player = CreateTriggerObject("Player", true);
        m_BaiPiaoPiao = CreateTriggerObject("BaiPiaoPiao");
        m_Luren = CreateTriggerObject("LuRen");
        m_JunXiaoPang = CreateTriggerObject("LuRen/XiaoPang",true);
        m_AnQi = CreateTriggerObject("anqi");
        m_Bpp_QiuRao = CreateTriggerObject("BaiPiaoPiao/QiuRao");
        m_Bpp_TouXi = CreateTriggerObject("BaiPiaoPiao/TouXi");
        m_FeiBiao = CreateTriggerObject("BaiPiaoPiao/TouXi/anqi");
        m_BaiPiaoPiaoTalk = CreateTriggerObject("BaiPiaoPiao/BaiPiaoPiaoTalk");
        #region 创建血条怒气条
        vsBar = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/VSBar"), m_mainUI.transform, true).GetComponent<VSBar>();
        // Pins the bar to the top: half the screen height, minus half the bar's height, minus the
        // top bar's height.
        vsBar.transform.localPosition = new Vector3(0, DisplayManager.cy - vsBar.sizeHeight / 2 - m_mainUI.topBar.sizeDelta.y, 0);
        vsBar.LHpData = new HpData();
        vsBar.LHpData.name = "张有忌";
        // The player starts at 30 HP and the boss at 18, so one ordinary winning hit of 20 empties
        // the boss bar.
        vsBar.LHpData.hp = 30;
        vsBar.LHpData.headImagePath = "UI/Level/HpBar/hp_bar_icon";

        vsBar.RHpData = new HpData();
        vsBar.RHpData.name = "大魔头白飘飘";
        vsBar.RHpData.hp = 18;
        vsBar.RHpData.headImagePath = "UI/Level/HpBar/damowang";

        vsBar.LNqData = new NqData();
        vsBar.RNqData = new NqData();
        #endregion
        #region 创建技能条
        skillBar = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/SkillBar"), m_mainUI.transform, true).GetComponent<SkillBar>();
        // Places the skill bar at the bottom, just above the Advertisement strip of the bottom
        // bar.
        skillBar.transform.localPosition = new Vector3(0, -(DisplayManager.cy - skillBar.sizeHeight * 0.5f - m_mainUI.bottomBar.FindChild("Advertisement").GetComponent<RectTransform>().sizeDelta.y), 0);
        skillBar.onClickHandler = OnClick;
        #endregion
        #region 创建选择分果
        choiceBar = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/ChoiceBar"), m_mainUI.transform, true).GetComponent<ChoiceBar>();
        choiceBar.transform.localPosition = new Vector3(0, -(DisplayManager.cy - skillBar.sizeHeight * 0.5f - m_mainUI.bottomBar.GetComponent<RectTransform>().sizeDelta.y), 0);
        choiceBar.onClickHandler = OnChoiceClick;
        choiceBar.onEnterHandler = OnChoiceEnter;
        choiceBar.onExitHandler = OnChoiceExit;
        // Stays hidden until MoTouLossHp drops the boss to 5 HP or less.
        choiceBar.gameObject.SetActive(false);
        #endregion
    }

    void OnChoiceEnter(GameObject go) {
        // Hovering JiBi removes the FangGuo tooltips and shows two bystander lines urging mercy;
        // the m_ChoseNum check stops a repeat until the pointer leaves.
        if (go.name == "JiBi" && m_ChoseNum == 0) {
            m_ChoseNum = 1;
            m_Luren.GetComponent<Animator>().SetBool("Quite",false);
            ToolTip.Instance.DisposeOneUnit("T022003");
            ToolTip.Instance.DisposeOneUnit("T022004");
            ToolTip.Instance.ShowToolTip("T022001", UITPTYPE.TALK, m_Luren.transform.FindChild("lurenxiaohuo").gameObject, "他已真心求饶，何不放他一马", 0f, 2f);
            ToolTip.Instance.ShowToolTip("T022002", UITPTYPE.TALK, m_JunXiaoPang.gameObject, "要不然放了他吧，他干这行也不容易", 0f, 2f);
        }
        // The FangGuo case mirrors the one above, but here the bystanders warn against sparing
        // him.
        if (go.name == "FangGuo" && m_ChoseNum == 0) {
            m_ChoseNum = 2;
            m_Luren.GetComponent<Animator>().SetBool("Quite", false);
            ToolTip.Instance.DisposeOneUnit("T022001");
            ToolTip.Instance.DisposeOneUnit("T022002");
            ToolTip.Instance.ShowToolTip("T022003", UITPTYPE.TALK, m_Luren.transform.FindChild("lurenxiaohuo").gameObject, "卑鄙小人，死有余辜！", 0f, 2f);
            ToolTip.Instance.ShowToolTip("T022004", UITPTYPE.TALK, m_JunXiaoPang.gameObject, "真要放了他吗，你这是在养虎为患，虎大要伤人！", 0f, 2f);
        }
    }

    /// <summary>
    /// Leaving either button re-arms OnChoiceEnter and sets the bystander animator's Quite flag
    /// back to true.
    /// </summary>
    void OnChoiceExit(GameObject go) {
        m_ChoseNum = 0;
        m_Luren.GetComponent<Animator>().SetBool("Quite", true);
    }

    void OnClick(GameObject go) {
        Debug.Log(m_IsFighting);
        // PlayFight raises m_IsFighting at once, before its first yield, and clears it when the
        // boss lunge completes, so clicks made during a round are dropped.
        if (!m_IsFighting) {
            //给张有忌添加的攻击,给魔头添加的攻击,0.5为伤血计算
            //玩家格挡怒气不够
            if (vsBar.LNqData.nq < 1 && go.name == "gedang") {
                ToolTip.Instance.ShowToolTip("T022005", UITPTYPE.TALK, m_Player, "还差点怒气", 0, 1);
                return;
            }
            //玩家必杀怒气不够
            if (vsBar.LNqData.nq < 3 && go.name == "bisha") {
                ToolTip.Instance.ShowToolTip("T022006", UITPTYPE.TALK, m_Player, "怒气攒到3点就能放必杀了", 0, 1);
                return;
            }
            // ps and ms reach ComparisonSkill and PlayFight by value, so ComparisonSkill's folding
            // of thrusts into 3 does not change the pose names PlayFight looks up.
            int ps = SkillNameToInt(go.name);
            int ms = MoTouRandomSkill();
            ComparisonSkill(ps, ms);
            StartCoroutine(PlayFight(ps, ms));
        }
    }
    void OnChoiceClick(GameObject go) {
        m_IsQiuRao = false;
        // m_IsOnClickChoiceBtn allows only the first choice to run, so neither ending can start
        // twice.
        if (go.name == "JiBi" && !m_IsOnClickChoiceBtn) {
            m_IsOnClickChoiceBtn = true;
            SoundManager.instance.PlaySound("sfx/Sound/L000022/刀剑挥舞声");
            // Player dashes to x 1.36 over 0.5s; on arrival the slash pose replaces the idle one
            // and the boss shows dmw_qiurao_1.
            m_Player.transform.DOLocalMoveX(1.36f, 0.5f).OnComplete(() => {
                SoundManager.instance.PlaySound("sfx/Sound/L000022/命中音效");
                m_Player.transform.FindChild("zhujiao").gameObject.SetActive(false);
                m_Player.transform.FindChild("Player_pijian").gameObject.SetActive(true);
                m_Bpp_QiuRao.transform.FindChild("dmw_qiurao_1").gameObject.SetActive(true);
                m_Bpp_QiuRao.transform.FindChild("dmw_qiurao_2").gameObject.SetActive(false);
            });
            // Called without waiting for the dash; the 1.5s delay in OnLevelFinish lets the 0.5s
            // tween play before the result window.
            LevelFinish(false, "由于开发者是一个善良的人，直接击毙，过于心狠手辣！", 1.5f);
        }
        if (go.name == "FangGuo" && !m_IsOnClickChoiceBtn) {
            m_IsOnClickChoiceBtn = true;
            StartCoroutine(TouXi());
        }
    }
    /// <summary>
    /// Flips three sneak-attack frames 0.1s apart and reveals the dart, then takes one of two
    /// endings depending on m_IsHadHuXinJing.
    /// </summary>
    IEnumerator TouXi() {
        m_Bpp_QiuRao.SetActive(false);
        m_Bpp_TouXi.transform.FindChild("dmw_touxi").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        m_Bpp_TouXi.transform.FindChild("dmw_touxi").gameObject.SetActive(false);
        m_Bpp_TouXi.transform.FindChild("dmw_touxi_1").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        m_Bpp_TouXi.transform.FindChild("dmw_touxi_1").gameObject.SetActive(false);
        m_Bpp_TouXi.transform.FindChild("dmw_touxi_2").gameObject.SetActive(true);
        m_FeiBiao.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        if (m_IsHadHuXinJing) {
            // Mirror branch: the dart flies to the mirror's world position, a hit effect spawns,
            // the dart is knocked away to (6.5, 6.5), and the player counterattacks. This is the
            // only call to LevelFinish with true in the class.
            Vector3 huxinjingpos = m_Player.transform.FindChild("zhujiao/huxinjing").transform.position;
            yield return new WaitForSeconds(0.4f);
            SoundManager.instance.PlaySound("sfx/Sound/L000022/投掷声");
            m_FeiBiao.transform.DOMove(new Vector3(huxinjingpos.x, huxinjingpos.y, -5), 0.5f);
            yield return new WaitForSeconds(0.5f);
            SoundManager.instance.PlaySound("sfx/Sound/L000022/飞镖射入固体的颤声");
            GameObject feibiaoHit = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/FeiBiaoHit"));
            feibiaoHit.transform.SetParent(gameObject.transform.FindChild("Effect").transform);
            feibiaoHit.transform.localPosition = huxinjingpos;
            m_FeiBiao.transform.DOMove(new Vector3(6.5f, 6.5f, -5), 0.5f);
            yield return new WaitForSeconds(0.2f);
            SoundManager.instance.PlaySound("sfx/Sound/L000022/刀剑挥舞声");
            m_Player.transform.DOLocalMoveX(1.36f, 0.5f).OnComplete(() => {
                SoundManager.instance.PlaySound("sfx/Sound/L000022/命中音效");
                m_Player.transform.FindChild("zhujiao").gameObject.SetActive(false);
                m_Player.transform.FindChild("Player_pijian").gameObject.SetActive(true);
                LevelFinish(true, "白飘飘，你这几年在江湖算是白混了，受死吧！", 1.5f);
            });
        } else {
            // Without the mirror, the dart reaches the player after 0.5s and the player's losing
            // pose replaces the idle one.
            yield return new WaitForSeconds(0.4f);
            SoundManager.instance.PlaySound("sfx/Sound/L000022/投掷声");
            m_FeiBiao.transform.DOMove(new Vector3(m_Player.transform.position.x,m_Player.transform.position.y,-5), 0.5f).OnComplete(() => {
                // Reparenting to Player_lose at a fixed local offset keeps the dart stuck in the
                // losing pose.
                m_FeiBiao.transform.SetParent(m_Player.transform.FindChild("Player_lose"));
                m_FeiBiao.transform.localPosition = new Vector3(-1.16f, -0.46f, 0);
                SoundManager.instance.PlaySound("sfx/Sound/L000022/飞镖");
            });
            yield return new WaitForSeconds(0.5f);
            m_Player.transform.FindChild("zhujiao").gameObject.SetActive(false);
            m_Player.transform.FindChild("Player_lose").gameObject.SetActive(true);
            LevelFinish(false, "张有忌还是太年轻，老谋深算的白飘飘暗器得手！", 1.5f);
        }
    }

    /// <summary>
    /// Clicking XiaoPang gives item B022001 only while the skill bar is inactive. WhichPlayerChoice
    /// is where this class hides the bar, so the mirror becomes available at the kill-or-spare
    /// stage.
    /// </summary>
    protected override void OnPointerClick(GameObject target) {
        base.OnPointerClick(target);
        if (target.Equals(m_JunXiaoPang)) {
            if (skillBar.isActiveAndEnabled) {
                return;
            }
            if (!m_IsGetHuXinJing) {
                SoundManager.instance.PlaySound("sfx/Sound/L000022/获得物品");
                OnItemClickCallback(new ItemVO(levelData.allItemDic["B022001"], 1));
                m_IsGetHuXinJing = true;
            }
        }
    }

    /// <summary>
    /// Accepts a drop only when item B022001 lands among the player's colliders. That case turns on
    /// the mirror under zhujiao, sets m_IsHadHuXinJing and returns true; every other drop returns
    /// false.
    /// </summary>
    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget) {
        bool associate = false;
        if (colliderList.Contains(m_Player) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B022001") {
            SoundManager.instance.PlaySound("sfx/Sound/L000022/穿上护心镜");
            m_Player.transform.FindChild("zhujiao/huxinjing").gameObject.SetActive(true);
            m_IsHadHuXinJing = true;
            associate = true;
        }
        return associate;
    }

    //魔头随机技能
    int MoTouRandomSkill() {
        // Builds a fresh pool on each call: the three basic thrusts always, plus gedang at rage 1
        // or more and bisha at rage 3 or more, then picks uniformly. At rage 3 the pool has five
        // entries, each with a 1 in 5 chance; the integer Random.Range excludes its upper bound,
        // so the index stays valid.
        List<string> skillList;
        skillList = new List<string>() {
            "cijian",
            "pijian",
            "liaojian"
        };
        if (vsBar.RNqData.nq >= 1) {
            skillList.Add("gedang");
        } else if (vsBar.RNqData.nq < 1 && skillList.Contains("gedang")) {
            skillList.Remove("gedang");
        }
        if (vsBar.RNqData.nq >= 3) {
            skillList.Add("bisha");
        } else if (vsBar.RNqData.nq < 3 && skillList.Contains("bisha")) {
            skillList.Remove("bisha");
        }
        string randomskill = skillList[Random.Range(0, skillList.Count)];
        return SkillNameToInt(randomskill);
    }
    /// <param name="ms">魔头技能</param>
    IEnumerator PlayFight(int ps,int ms) {
        //正在战斗中
        m_IsFighting = true;
        // The ids come straight from OnClick, never 3, and become the child names Player_xxx and
        // dmw_xxx whose poses are swapped in.
        string pSkillName = IntToSkillName(ps);
        string mSkillName = IntToSkillName(ms);
        // Timeline: poses appear at 0.2s, both sides lunge toward the middle at 0.5s for 0.4s, and
        // they meet at about 0.9s.
        yield return new WaitForSeconds(0.2f);
        m_Player.transform.FindChild("Player_" + pSkillName).gameObject.SetActive(true);
        m_Player.transform.FindChild("zhujiao").gameObject.SetActive(false);
        m_BaiPiaoPiao.transform.FindChild("dmw_" + mSkillName).gameObject.SetActive(true);
        m_BaiPiaoPiao.transform.FindChild("damowang").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        //玩家和白飘飘的横坐标
        float oldPlayerPosX = -3.69f;
        float oldMtPosX = 4.37f;
        // On contact the player slides back to x -3.69 and resumes idle, while the shake, HitBAM
        // effect and clash sounds play.
        m_Player.transform.DOLocalMoveX(-1.28f, 0.4f).OnComplete(() => {
            m_Player.transform.DOLocalMoveX(oldPlayerPosX, 0.4f);
            m_Player.transform.FindChild("Player_" + pSkillName).gameObject.SetActive(false);
            m_Player.transform.FindChild("zhujiao").gameObject.SetActive(true);
            CameraShake();
            GameObject HitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"));
            HitBAM.transform.SetParent(gameObject.transform.FindChild("Effect").transform);
            HitBAM.transform.localPosition = new Vector3(0.9f, 0f, -5f);
            SoundManager.instance.PlaySound("sfx/Sound/L000022/武器碰撞声");
            SoundManager.instance.PlaySound("sfx/Sound/L000022/刺中敌人");
        });
        // This completion callback is where m_IsFighting is cleared, which reopens OnClick and
        // releases the wait in WhichPlayerChoice.
        m_BaiPiaoPiao.transform.DOLocalMoveX(2, 0.4f).OnComplete(() => {
            m_BaiPiaoPiao.transform.DOLocalMoveX(oldMtPosX, 0.4f);
            m_BaiPiaoPiao.transform.FindChild("dmw_" + mSkillName).gameObject.SetActive(false);
            m_BaiPiaoPiao.transform.FindChild("damowang").gameObject.SetActive(true);
            //不在战斗时
            m_IsFighting = false;

        });
        // These run about 0.5s after the click, after the 0.2s HP coroutines started by
        // ComparisonSkill have applied damage, so the bars show the new values as the lunge plays.
        vsBar.UpdateLBarHpView();
        vsBar.UpdateRBarHpView();
    }
    /// <param name="pSkill">玩家技能</param>
    /// <param name="mSkill">魔头技能</param>
    void ComparisonSkill(int pSkill, int mSkill) {
        //格挡,必杀比划剑怒气没用
        if (pSkill > 2 || mSkill > 2) {
            // If either side used gedang (5) or bisha (4), a basic thrust on the other side
            // becomes 3, and whichever side used a special pays its rage cost; when both used one,
            // both pay. The differences below then form a cycle: bisha beats a thrust (3 vs 4
            // gives -1), gedang beats bisha (5 vs 4 gives 1), and a thrust beats gedang (3 vs 5
            // gives -2).
            if (pSkill <= 2) {
                pSkill = 3;
                StartCoroutine(MoTouNQChange(false, mSkill));
            }
            if (mSkill <= 2) {
                mSkill = 3;
                StartCoroutine(PlayerNQChange(false, pSkill));
            }
            if (pSkill > 3 && mSkill > 3) {
                StartCoroutine(MoTouNQChange(false, mSkill));
                StartCoroutine(PlayerNQChange(false, pSkill));
            }
        }
        //0刺剑1劈剑2撩剑,4必杀，5格挡
        //平局
        if (pSkill - mSkill == 0) {
            Debug.Log("玩家出:" + IntToSkillZhName(pSkill) + ",魔头出：" + IntToSkillZhName(mSkill) +" ==== 平局");
        }
        //玩家赢
        if (pSkill - mSkill == 1 || pSkill - mSkill == -2) {
            // The winner also gains 1 rage on top of any cost charged above. For example, a player
            // bisha used at rage 3 drops to 0, then rises to 1.
            StartCoroutine(MoTouLossHp(pSkill, mSkill));
            StartCoroutine(PlayerNQChange(true, pSkill));
            Debug.Log("玩家出:" + IntToSkillZhName(pSkill) + ",魔头出：" + IntToSkillZhName(mSkill) + " ==== 玩家赢");
        }
        //玩家输
        if (pSkill - mSkill == -1 || pSkill - mSkill == 2) {
            StartCoroutine(PlayerLossHp(pSkill, mSkill));
            StartCoroutine(MoTouNQChange(true, mSkill));
            Debug.Log("玩家出:" + IntToSkillZhName(pSkill) + ",魔头出：" + IntToSkillZhName(mSkill) + " ==== 玩家输");
        }
    }
    /// <param name="ps">玩家技能</param>
    /// <param name="ms">魔头技能</param>
    IEnumerator PlayerLossHp(int ps,int ms) {
        // Every boss win costs the player 1 HP: ordinary wins use moTouAttack, and a boss bisha
        // beating a player thrust (folded to 3) uses motouBiSha, and both are 1.
        float attack = moTouAttack;
        yield return new WaitForSeconds(0.2f);
        //之前玩家受伤
        if (m_playerInjured) {
            attack = moTouAttack;
        }
        //魔头使用必杀玩家使用格挡格挡成功
        if (ms == 4 && ps == 3) {
            attack = motouBiSha;
        }
        //魔头使用必杀玩家使用必杀
        if (ms == 4 && ps == 5) {
            attack = 0;
        }
        //魔头格挡玩家必杀
        if (ms == 3 && ps == 4) {
            attack = moTouAttack * 0.5f;
        }
        if (vsBar.LHpData.hp <= 0) {
            vsBar.LHpData.hp = 0;
        }
        vsBar.LHpData.hp = vsBar.LHpData.hp - attack;
        if (vsBar.LHpData.hp <= 50) {
            m_playerInjured = true;
        }
        // Since the player starts at 30 and every loss takes exactly 1, the thirtieth lost round
        // lands on 0 and fails the level.
        if (vsBar.LHpData.hp == 0) {
            LevelFinish(false);
        }
    }
    /// <param name="ps">玩家技能</param>
    /// <param name="ms">魔头技能</param>
    IEnumerator MoTouLossHp(int ps,int ms) {
        // Damage to the boss is 20 for an ordinary win, for a thrust beating gedang and for gedang
        // beating bisha, so 18 HP clamps to 0. A player bisha beating a thrust deals playerBiSha,
        // 10, which leaves 8.
        float attack = playerAttack;
        yield return new WaitForSeconds(0.2f);
        //玩家必杀魔头格挡玩家受伤
        if (ps == 4 && ms == 3) {
            attack = playerBiSha;
        }
        //玩家必杀魔头比较成功
        if (ps == 4 && ms == 5) {
            attack = 0;
        }
        //玩家格挡魔头必杀玩家不受伤
        if (ps == 3 && ms == 4) {
            attack = playerAttack * 0.5f;
        }
        vsBar.RHpData.hp = vsBar.RHpData.hp - attack;
        if (vsBar.RHpData.hp <= 0) {
            vsBar.RHpData.hp = 0;
        }
        // Reaching 5 HP or less starts the kill-or-spare stage. After a single 10-point bisha the
        // boss has 8, so another winning round is needed.
        if (vsBar.RHpData.hp <= 5) {
            StartCoroutine(WhichPlayerChoice());
        }
    }

    IEnumerator WhichPlayerChoice() {
        //等待战斗结束
        yield return new WaitUntil(() => { return !m_IsFighting; });
        // Hiding the skill bar ends the rounds and, through the check in OnPointerClick, lets the
        // bystander hand over the mirror.
        skillBar.gameObject.SetActive(false);
        m_BaiPiaoPiao.transform.FindChild("damowang").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        choiceBar.gameObject.SetActive(true);
        // The begging frames swap every 2s until OnChoiceClick clears m_IsQiuRao. The loop can
        // only end at a 2s boundary, so the last pose shown is qiurao_2.
        while (m_IsQiuRao) {
            m_Bpp_QiuRao.transform.FindChild("qiurao_1").gameObject.SetActive(true);
            m_Bpp_QiuRao.transform.FindChild("qiurao_2").gameObject.SetActive(false);
            ToolTip.Instance.ShowToolTip("T022007", UITPTYPE.TALK, m_BaiPiaoPiaoTalk, "大侠，饶小的一条狗命！", 0, 1);
            yield return new WaitForSeconds(2f);
            m_Bpp_QiuRao.transform.FindChild("qiurao_1").gameObject.SetActive(false);
            m_Bpp_QiuRao.transform.FindChild("qiurao_2").gameObject.SetActive(true);

        }
    }


    /// <param name="use">true使用false被使用</param>
    /// <param name="skillid">技能id</param>
    /// <returns></returns>

    #region 修改怒气值玩家
    IEnumerator PlayerNQChange(bool use,int skillid = 0) {
        // After the same 0.2s delay as the HP coroutines, a win adds 1 rage, and a paid cost takes
        // 1 for gedang (5) or 3 for bisha (4). The result is clamped to 0..5 before the bar
        // redraws, so bisha used at rage 4 leaves 1 and a win at 5 stays at 5.
        yield return new WaitForSeconds(0.2f);
        if (use) {
            vsBar.LNqData.nq++;
        } else {
            //被格挡时
            if (skillid == 5) {
                vsBar.LNqData.nq--;
            }
            //被必杀时
            if (skillid == 4) {
                vsBar.LNqData.nq = vsBar.LNqData.nq - 3;
            }
        }
        if (vsBar.LNqData.nq <= 0) {
            vsBar.LNqData.nq = 0;
        }
        if (vsBar.LNqData.nq >= 5) {
            vsBar.LNqData.nq = 5;
        }
        vsBar.UpdateLBarNqView();
    }
    #endregion

    #region 修改怒气值魔头
    /// <summary>
    /// Same rules for the boss; MoTouRandomSkill reads this value to decide whether gedang and
    /// bisha enter its pool.
    /// </summary>
    IEnumerator MoTouNQChange(bool use,int skillid = 0) {
        yield return new WaitForSeconds(0.2f);
        if (use) {
            vsBar.RNqData.nq++;
        } else {
            //被格挡时
            if (skillid == 5) {
                vsBar.RNqData.nq--;
            }
            //被必杀时
            if (skillid == 4) {
                vsBar.RNqData.nq = vsBar.RNqData.nq - 3;
            }
        }
        if (vsBar.RNqData.nq <= 0) {
            vsBar.RNqData.nq = 0;
        }
        if (vsBar.RNqData.nq >= 5) {
            vsBar.RNqData.nq = 5;
        }
        vsBar.UpdateRBarNqView();
    }
    #endregion

    #region 字符串转int数字
    /// <param name="str">传进来的字符串</param>
    int SkillNameToInt(string str) {
        // Turns button and pool names into the ids ComparisonSkill compares. No name maps to 3,
        // which ComparisonSkill uses for a folded thrust, and an unrecognised name returns 0, the
        // id for cijian.
        int id = 0;
        switch (str) {
            case "cijian":
                id = 0;
                break;
            case "pijian":
                id = 1;
                break;
            case "liaojian":
                id = 2;
                break;
            case "bisha":
                id = 4;
                break;
            case "gedang":
                id = 5;
                break;
        }
        return id;
    }
    #endregion

    #region 数字转技能中文描述
    string IntToSkillZhName(int skillid) {
        // Used only in the round logs; ids outside the five listed, including 3, give
        // string.Empty.
        string skillName = string.Empty;
        switch (skillid) {
            case 0:
                skillName = "刺剑";
                break;
            case 1:
                skillName = "劈剑";
                break;
            case 2:
                skillName = "撩剑";
                break;
            case 4:
                skillName = "必杀";
                break;
            case 5:
                skillName = "格挡";
                break;
        }
        return skillName;
    }
    #endregion

    #region 数字转技能英文(英文描述)
    string IntToSkillName(int skillid) {
        // Inverse of SkillNameToInt; PlayFight uses it to build child object names.
        string skillName = string.Empty;
        switch (skillid) {
            case 0:
                skillName = "cijian";
                break;
            case 1:
                skillName = "pijian";
                break;
            case 2:
                skillName = "liaojian";
                break;
            case 4:
                skillName = "bisha";
                break;
            case 5:
                skillName = "gedang";
                break;
        }
        return skillName;
    }
    #endregion

    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f) {
        // The base class receives only the outcome. The dialog and delay go to OnLevelFinish,
        // which waits the delay (1.5s by default) before opening the result window with that
        // dialog.
        base.LevelFinish(value);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f) {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }
}
