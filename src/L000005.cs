/*
 * Runs one level scene. Start builds the background, the player, the enemy, three pickup weapons
 * with their paired enemy weapons, a drifting cloud, a crowd and an HP bar. A tap on a crowd
 * member shows a talk tooltip. A tap on the enemy or on the crowd area starts a sequence in which
 * the enemy knocks the player out, so the level is lost. Dragging one of the three weapon items
 * onto the player equips it, arms the enemy with the paired weapon and starts the clash in
 * DoAttack, which is won only with the third weapon while the cloud is inside a fixed x range.
 * Both endings go through LevelFinish, which shows the result window after a delay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Level logic that overrides the tap, drop and finish hooks of BaseLogic.
/// </summary>
public class L000005 : BaseLogic
{
    GameObject m_Player;
    /// <summary>
    /// Hidden child of the player that EquipWeapon shows with the chosen weapon's sprite. DoAttack
    /// reads the item on its ItemSlot to decide the outcome.
    /// </summary>
    Transform m_PlayerWeapon;
    /// <summary>
    /// Scene pickups holding items B005001 to B005003, paired in the same order with the three
    /// enemy weapons below.
    /// </summary>
    GameObject m_Weapon1;
    GameObject m_Weapon2;
    GameObject m_Weapon3;

    GameObject m_Enemy;
    /// <summary>
    /// Hidden child of the enemy that EquipWeapon fills with the weapon paired to the player's
    /// choice.
    /// </summary>
    Transform m_EnemyWeapon;
    /// <summary>
    /// Scene objects holding items B005004 to B005006. EquipWeapon destroys the paired one as it
    /// moves into the enemy's hand.
    /// </summary>
    GameObject m_Weapon11;
    GameObject m_Weapon21;
    GameObject m_Weapon31;

    /// <summary>
    /// Crowd members. A tap on each shows its own tooltip through QunZhongTalk.
    /// </summary>
    GameObject m_JiRouNan;
    GameObject m_MaWeiNv;
    GameObject m_XiaZi;
    GameObject m_WuYanNv;
    GameObject m_WenXiangWa;
    GameObject m_XiaoCiLang;
    GameObject m_PangAYi;
    GameObject m_JingYaNan;
    GameObject m_HuaChiNan;
    GameObject m_AoJiaoNan;
    GameObject m_PaoYaNan;
    GameObject m_PangHu;

    /// <summary>
    /// Tweened along local x from Start. Its x position at the moment of impact in DoAttack decides
    /// whether the lightning win can happen.
    /// </summary>
    Transform m_Cloud;
    /// <summary>
    /// Player HP display. Each losing hit subtracts 100.
    /// </summary>
    HpBar hpBar;
    /// <summary>
    /// Tap area around the crowd. A tap here triggers the enemy's knockout.
    /// </summary>
    GameObject QunZhongArea;


    /// <summary>
    /// Maps a weapon's refrenceId, which matches the scene object names such as Weapon1, to local
    /// x, y, z, z rotation in degrees and x scale for the weapon shown in hand.
    /// </summary>
    Dictionary<string, float[]> weaponPosDic = new Dictionary<string, float[]>();

    // Use this for initialization
    void Start()
    {
        Init();

        // The background is tiled from sprites loaded from the L000004 folder.
        Transform bg = CreateTriggerObject("Bg", false).transform;
        Sprite[] bgSpriteArr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_L000004");
        DrawTiledTexture(bgSpriteArr, bg);

        m_Player = CreateTriggerObject("Player");
        // The weapon in hand starts hidden and gets an ItemSlot, so EquipWeapon can store the
        // equipped item on it.
        m_PlayerWeapon = m_Player.transform.FindChild("Weapon");
        m_PlayerWeapon.gameObject.SetActive(false);
        m_PlayerWeapon.gameObject.AddComponent<ItemSlot>();
        // Each pickup carries one of the first three items with a count of 1. OnItemDragEnded
        // accepts only these three ids.
        m_Weapon1 = CreateTriggerObject("Weapon1", true, new ItemVO(levelData.allItemDic["B005001"], 1));
        m_Weapon2 = CreateTriggerObject("Weapon2", true, new ItemVO(levelData.allItemDic["B005002"], 1));
        m_Weapon3 = CreateTriggerObject("Weapon3", true, new ItemVO(levelData.allItemDic["B005003"], 1));

        m_JiRouNan = CreateTriggerObject("JiRouNan");
        m_MaWeiNv = CreateTriggerObject("MaWeiNv");
        m_XiaZi = CreateTriggerObject("XiaZi");
        m_WuYanNv = CreateTriggerObject("WuYanNv");
        m_WenXiangWa = CreateTriggerObject("WenXiangWa");
        m_XiaoCiLang = CreateTriggerObject("XiaoCiLang");
        m_PangAYi = CreateTriggerObject("PangAYi");
        m_JingYaNan = CreateTriggerObject("JingYaNan");
        m_HuaChiNan = CreateTriggerObject("HuaChiNan");
        m_AoJiaoNan = CreateTriggerObject("AoJiaoNan");
        m_PaoYaNan = CreateTriggerObject("PaoYaNan");
        m_PangHu = CreateTriggerObject("PangHu");

        m_Enemy = CreateTriggerObject("Enemy");
        // The enemy's weapon and its bigeye and LeiDian children all start hidden. LeiDian is
        // shown only in the lightning win.
        m_EnemyWeapon = m_Enemy.transform.FindChild("Weapon");
        m_EnemyWeapon.gameObject.SetActive(false);
        m_Enemy.transform.FindChild("bigeye").gameObject.SetActive(false);
        m_Enemy.transform.FindChild("LeiDian").gameObject.SetActive(false);
        m_Weapon11 = CreateTriggerObject("Weapon11", false, new ItemVO(levelData.allItemDic["B005004"], 1));
        m_Weapon21 = CreateTriggerObject("Weapon21", false, new ItemVO(levelData.allItemDic["B005005"], 1));
        m_Weapon31 = CreateTriggerObject("Weapon31", false, new ItemVO(levelData.allItemDic["B005006"], 1));

        m_Cloud = CreateTriggerObject("Cloud").transform;
        QunZhongArea = CreateTriggerObject("QunZhongArea");

        hpBar = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/HpBar"),
            m_mainUI.transform).GetComponent<HpBar>();
        // Places the bar at the top left of the UI, with its left edge 100 units in from -cx and
        // its top edge just under the top bar. For example, with cx 640 and a bar 300 wide, x is
        // -640 + 150 + 100 = -390.
        hpBar.transform.localPosition = new Vector3(-DisplayManager.cx + hpBar.sizeWidth / 2 + 100f,
            DisplayManager.cy - hpBar.sizeHeight / 2 - m_mainUI.topBar.sizeDelta.y, 0f);
        hpBar.scale = 0.8f;
        hpBar.hpData = new HpData();
        hpBar.hpData.name = "张有忌";
        hpBar.hpData.hpName = "生命";

        // Each entry is {x, y, z, z rotation, x scale}. An x scale of -1, as for Weapon3, mirrors
        // the sprite horizontally, and the three enemy entries share the same tilt.
        weaponPosDic["Weapon1"] = new float[5] { -1.06f, 0.82f, -0.1f, 0, 1 };
        weaponPosDic["Weapon2"] = new float[5] { -1.38f, 0.66f, -0.1f, 0, 1 };
        weaponPosDic["Weapon3"] = new float[5] { -1.96f, 0.5f, -0.1f, 0, -1f };
        weaponPosDic["Weapon11"] = new float[5] { 1.06f, 1f, -0.1f, -66.107f, 1 };
        weaponPosDic["Weapon21"] = new float[5] { 1.06f, 1f, -0.1f, -66.107f, 1 };
        weaponPosDic["Weapon31"] = new float[5] { 1.3f, 1f, -0.1f, -66.107f, 1 };

        // The cloud ends at local x 7.75, past the upper bound 6.17 checked in DoAttack, so once
        // this 15 second linear tween completes the lightning win is no longer possible.
        m_Cloud.DOLocalMoveX(7.75f, 15f).SetEase(Ease.Linear);

        // The rain sound loops for the whole level.
        SoundManager.instance.PlaySound("sfx/Sound/L000005/下雨声", true);
    }

    protected override void OnPointerClick(GameObject target)
    {
        // Base handling runs first, then the branches below pick the reaction for the tapped
        // object.
        base.OnPointerClick(target);

        // Tapping the player does nothing here.
        if (target.Equals(m_Player))
        {
        }
        else if (target == QunZhongArea)
        {
            // A tap on the crowd area loses the level with its own closing line.
            StartCoroutine(DoEnemyHitPlayer("兄弟，你的头真的很铁，不是已经告诉过你不要东张西望了吗？ 阿哒！"));
        }
        else if (target == m_Enemy)
        {
            StartCoroutine(DoEnemyHitPlayer("过关重点不是我啊，亲！"));
        }
        else if (target == m_Weapon1 || target == m_Weapon2 || target == m_Weapon3)
        {
            // Tapping a pickup only plays a sound. Equipping needs a drag onto the player.
            SoundManager.instance.PlaySound("sfx/Sound/L000004/获得武器");
        }
        else if (target == m_JiRouNan)
        {
            // Each crowd member passes its own tooltip id and line to QunZhongTalk.
            QunZhongTalk("T005001", m_JiRouNan, "讨厌，不要这么盯着伦家拉，伦家也是会害羞的。");
        }
        else if (target == m_MaWeiNv)
        {
            QunZhongTalk("T005002", m_MaWeiNv, "你为什么要盯着我看？我脸上有麻子？");
        }
        else if (target == m_XiaZi)
        {
            QunZhongTalk("T005003", m_XiaZi, "我白天打球，晚上拯救世界，没错我就是忍者神龟。");
        }
        else if (target == m_WuYanNv)
        {
            QunZhongTalk("T005004", m_WuYanNv, "居然被你发现了我没有眼睛这个事实。");
        }
        else if (target == m_WenXiangWa)
        {
            QunZhongTalk("T005005", m_WenXiangWa, "呱呱呱，拿衣服。");
        }
        else if (target == m_XiaoCiLang)
        {
            QunZhongTalk("T005006", m_XiaoCiLang, "你这个瓜皮。");
        }
        else if (target == m_PangAYi)
        {
            QunZhongTalk("T005007", m_PangAYi, "很nice 很舒服，不要停。");
        }
        else if (target == m_JingYaNan)
        {
            QunZhongTalk("T005008", m_JingYaNan, "哇，居然还有这种操作");
        }
        else if (target == m_HuaChiNan)
        {
            QunZhongTalk("T005009", m_HuaChiNan, "楼上的胖子小哥哥好帅气。");
        }
        else if (target == m_AoJiaoNan)
        {
            QunZhongTalk("T005010", m_AoJiaoNan, "看什么看？没讲过长这么帅的？");
        }
        else if (target == m_PaoYaNan)
        {
            QunZhongTalk("T005011", m_PaoYaNan, "撒子哟！");
        }
        else if (target == m_PangHu)
        {
            QunZhongTalk("T005012", m_PangHu, "我的天");
        }
    }

    IEnumerator DoEnemyHitPlayer(string content)
    {
        levelState = LevelState.progress;
        // Stored so that the knockback target keeps the player's original z.
        Vector3 posPlayer = m_Player.transform.localPosition;
        // A looping run sound, removed once the 0.5 second dash ends.
        AudioSource moveAudio = SoundManager.instance.PlaySound("sfx/Sound/L000005/人物移动的跑步声", true);
        m_Enemy.GetComponent<Animator>().enabled = false; //把动画关闭就不会把NormalWalk播放了
        m_Enemy.transform.DOLocalMoveX(-2.7f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        SoundManager.instance.RemoveSound(moveAudio);
        m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Level/L000004/Texture/Enemy/xiaopangquanji");
        CameraShake();
        GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null);
        hitBAM.transform.SetParent(gameObject.transform);
        // The hit effect is parented to the level root at a fixed local spot.
        hitBAM.transform.localPosition = new Vector3(-4.7f, 1.88f, 0f);
        SoundManager.instance.PlaySound("sfx/Sound/L000005/击飞音效");
        hpBar.hpData.hp -= 100;
        hpBar.UpdateView();

        // Flings the player to (-14.5, 6) over 0.5 seconds. The 0.8 second wait below covers the
        // flight before the enemy's sprite is restored.
        m_Player.transform.DOLocalMove(new Vector3(-14.5f, 6f, posPlayer.z), 0.5f);
        yield return new WaitForSeconds(0.8f);
        m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Level/L000004/Texture/Enemy/xiaopang");
        // Delay 0, so the result window follows right after the frame wait in OnLevelFinish.
        LevelFinish(false, content, 0);
    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        bool ret = false;
        // A drop is accepted only if it touches the player and carries one of the three pickup
        // items. The method returns true only then, and false for any other drop.
        if (colliderList.Contains(m_Player))
        {
            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B005001" ||
                dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B005002" ||
                dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B005003")
            {
                ret = true;

                SoundManager.instance.PlaySound("sfx/Sound/L000005/获得武器");
                EquipWeapon(dragTarget.GetComponent<UIDragItem>().itemVO);
            }
        }
        return ret;
    }

    void QunZhongTalk(string tipsid, GameObject qunzhong, string talk)
    {
        // The crowd sound plays once a tap, and removes itself when it ends.
        SoundManager.instance.PlaySound("sfx/Sound/L000005/街市上嘈杂的人群声", false);
        ToolTip.Instance.ShowToolTip(tipsid, UITPTYPE.TALK, qunzhong, talk, 0f, 3f);
    }

    void EquipWeapon(ItemVO itemVO)
    {
        levelState = LevelState.progress;
        // The item's refrenceId must be a key of weaponPosDic, or the lookup throws.
        float[] cfgVec = weaponPosDic[itemVO.itemData.refrenceId];

        // The weapon is re-parented to the player before it is placed, because the offsets in
        // weaponPosDic are local to the player.
        m_PlayerWeapon.SetParent(m_Player.transform);
        m_PlayerWeapon.gameObject.SetActive(true);
        m_PlayerWeapon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(itemVO.itemData.imagePath);
        // The equipped item stored here is what DoAttack checks for B005003.
        m_PlayerWeapon.GetComponent<ItemSlot>().itemVO = itemVO;
        m_PlayerWeapon.localPosition = new Vector3(cfgVec[0], cfgVec[1], cfgVec[2]);
        m_PlayerWeapon.localRotation = Quaternion.Euler(new Vector3(0f, 0f, cfgVec[3]));
        m_PlayerWeapon.localScale = new Vector3(cfgVec[4], 1, 1);

        SoundManager.instance.PlaySound("sfx/Sound/L000005/拔出刀剑的声音");

        // Pairs the chosen weapon with the enemy's: B005001 with B005004, B005002 with B005005 and
        // B005003 with B005006. It also removes that enemy weapon's scene object.
        ItemData weapon = null;
        if (itemVO.itemId == "B005001")
        {
            weapon = levelData.allItemDic["B005004"];
            Destroy(m_Weapon11);
        }
        else if (itemVO.itemId == "B005002")
        {
            weapon = levelData.allItemDic["B005005"];
            Destroy(m_Weapon21);
        }
        else if (itemVO.itemId == "B005003")
        {
            weapon = levelData.allItemDic["B005006"];
            Destroy(m_Weapon31);
        }

        // Relies on itemVO being one of the three ids above, as OnItemDragEnded ensures, so weapon
        // has been set here.
        cfgVec = weaponPosDic[weapon.refrenceId];
        m_EnemyWeapon.gameObject.SetActive(true);
        m_EnemyWeapon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(weapon.imagePath);
        m_EnemyWeapon.localPosition = new Vector3(cfgVec[0], cfgVec[1], cfgVec[2]);
        m_EnemyWeapon.localRotation = Quaternion.Euler(new Vector3(0f, 0f, cfgVec[3]));
        m_EnemyWeapon.localScale = new Vector3(cfgVec[4], 1, 1);

        StartCoroutine(DoAttack());
    }

    IEnumerator DoAttack()
    {
        AudioSource moveAudio = SoundManager.instance.PlaySound("sfx/Sound/L000005/人物移动的跑步声", true);
        // Both fighters meet in 0.8 seconds with an InBack ease, which pulls back before rushing
        // forward. The wait below matches that time.
        m_Player.transform.DOLocalMove(new Vector3(-1.39f, -0.42f, -3f), 0.8f).SetEase(Ease.InBack);
        m_Enemy.transform.DOLocalMove(new Vector3(2.15f, -0.12f, -3f), 0.8f).SetEase(Ease.InBack);
        yield return new WaitForSeconds(.8f);
        SoundManager.instance.RemoveSound(moveAudio);
        
        CameraShake();
        SoundManager.instance.PlaySound("sfx/Sound/L000005/武器碰撞声");
        GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "HitBAM"), null);
        hitBAM.transform.SetParent(gameObject.transform);
        SoundManager.instance.PlaySound("sfx/Sound/L000005/击飞音效");

        // The win needs the cloud's local x within -4.02 to 6.17 at impact and the player holding
        // B005003. For example, a cloud at x 3.0 with B005003 wins, while the same cloud with
        // B005001 falls through to the loss below.
        if (m_Cloud.transform.localPosition.x >= -4.02f)
        {
            if (m_Cloud.transform.localPosition.x <= 6.17f)
            {
                if (m_PlayerWeapon.gameObject.GetComponent<ItemSlot>().itemVO.itemId == "B005003")
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000005/被雷劈了");
                    GameObject lightningObj = m_Enemy.transform.FindChild("LeiDian").gameObject;
                    lightningObj.SetActive(true);
                    // The lightning is moved to the level root, so it stays where it struck
                    // instead of flying off with its former parent, the enemy.
                    lightningObj.transform.SetParent(gameObject.transform);
                    lightningObj.GetComponent<Animator>().Play("LeiDian");
                    Vector3[] path = new Vector3[2];
                    path[0] = new Vector3(7.65f, 2.88f, -3f);
                    path[1] = new Vector3(14.9f, 4.88f, -3f);
                    // The enemy flies along a Catmull-Rom path for 2.8 seconds, the same delay
                    // given to LevelFinish, so the result window comes after the flight.
                    m_Enemy.transform.DOLocalPath(path, 2.8f, PathType.CatmullRom, PathMode.Ignore, 5);
                    m_Enemy.GetComponent<Animator>().Play("EnemyFly");
                    LevelFinish(true, "雷雨天还用铁棍？当你自己是避雷针那？哈哈哈哈哈哈……", 2.8f);
                    // Ends the coroutine, so the loss branch below is skipped.
                    yield break;
                }
            }
        }

        // In every other case the player loses 100 HP and is knocked left along a 0.8 second path,
        // which matches the LevelFinish delay.
        hpBar.hpData.hp -= 100;
        hpBar.UpdateView();
        Vector3[] paths = new Vector3[2];
        paths[0] = new Vector3(-7.15f, 2.58f, -3f);
        paths[1] = new Vector3(-20f, 4.58f, -3f);
        m_Player.transform.DOLocalPath(paths, 0.8f, PathType.CatmullRom, PathMode.Ignore, 5);
        LevelFinish(false, "记住你成功的惹怒了北斗神拳第18代单传弟子，败在【秘技-神之叹息】下是你的荣幸。", 0.8f);
    }

    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        // Base logic runs first, then the result window is scheduled. Callers pass a delay that
        // matches their closing animation.
        base.LevelFinish(value, dialog, delay);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        // Waits one frame before the delay, so even a delay of 0 shows the window on a later
        // frame.
        yield return null;
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }
}
