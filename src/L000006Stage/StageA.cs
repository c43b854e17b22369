/*
 * Holds the first stage's scene objects and rules. The constructor binds each named child under
 * the StageA root as a trigger object and attaches inventory items to the stone, coin pouch, knife
 * and bone. Clicks on the bushes reveal items, while clicks on a guard, or on the drop spot before
 * the coins are used, end the level. Item drops start the L000006 cutscenes. isQianBaoUse gates
 * the move to StageB, and Update, which L000006 calls only while StageA is current and idle, makes
 * the guards chat on a timer.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace L000006Stage
{
    /// <summary>
    /// 关卡阶段
    /// </summary>
    public class StageA : IStage
    {
        /// <summary>
        /// Back-reference used for every cutscene, stage change and trigger-object creation.
        /// </summary>
        public L000006 l000006;
        /// <summary>
        /// Also serves as the child looked up under the level root and as the prefix of each child
        /// path, for example "StageA/Enemy1".
        /// </summary>
        public string name = "StageA";
        public GameObject gameObject;
        public GameObject Bg;
        public GameObject Player;
        public GameObject Enemy1;
        public GameObject Enemy2;
        public GameObject Stone;
        public GameObject QianBao;
        public GameObject Knife;
        public GameObject Bone;
        public GameObject ShuCongLeft;
        public GameObject ShuCongRight;
        public GameObject Bird;
        public GameObject QianBaoDrop;
        public GameObject DaJia;

        public bool isQianBaoUse = false;            //场景转换的标志，只有金币被使用了才能进入下一场景。

        bool m_isPlayerBeFind;                       //玩家已经被发现，不会再吸引监视者的注意力。
        /// <summary>
        /// Starting at 5 means the first chatter comes after about 2 seconds of idle time rather
        /// than 7.
        /// </summary>
        float m_time = 5f;

        #region 构造方法

        public StageA( GameObject blackBoard )
        {
            gameObject = blackBoard.transform.FindChild(name).gameObject;

            l000006 = blackBoard.GetComponent<L000006>();
            Bg = l000006.CreateTriggerObject(name + "/Bg", false, null);
            Player = l000006.CreateTriggerObject(name + "/Player", true, null);
            Enemy1 = l000006.CreateTriggerObject(name + "/Enemy1", true, null);
            Enemy2 = l000006.CreateTriggerObject(name + "/Enemy2", true, null);
            // Each of the four pickable objects carries one item, looked up by id in
            // levelData.allItemDic. These ids are what OnItemDragEnded and StageB compare against.
            Stone = l000006.CreateTriggerObject(name + "/Stone", true, new ItemVO(l000006.levelData.allItemDic["B006001"], 1));
            QianBao = l000006.CreateTriggerObject(name + "/QianBao", true,new ItemVO(l000006.levelData.allItemDic["B006002"], 1));
            Knife = l000006.CreateTriggerObject(name + "/Knife", true, new ItemVO(l000006.levelData.allItemDic["B006003"], 1));
            Bone = l000006.CreateTriggerObject(name + "/Bone", true, new ItemVO(l000006.levelData.allItemDic["B006004"], 1));
            ShuCongLeft = l000006.CreateTriggerObject(name + "/ShuCongLeft");
            ShuCongRight = l000006.CreateTriggerObject(name + "/ShuCongRight");
            Bird = l000006.CreateTriggerObject(name + "/Bird");
            QianBaoDrop = l000006.CreateTriggerObject(name + "/QianBaoDrop");
            DaJia = l000006.CreateTriggerObject(name + "/DaJia");
            // Background slices are loaded by a name built from the level id and the stage name,
            // then tiled under Bg.
            Sprite[] bgSprite = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000006.levelData.id + "_" + name);

            l000006.DrawTiledTexture(bgSprite, Bg.transform);

            // Items start hidden. Bush clicks reveal the stone and the coins, and the fight
            // cutscene reveals the knife; DaJia appears only during the fight.
            Knife.SetActive(false);
            Stone.SetActive(false);
            QianBao.SetActive(false);
            DaJia.SetActive(false);

            ToolTip.Instance.ShowToolTip("T006106", UITPTYPE.TALK,Player, "仿佛看到了草堆里有点什么……",0,float.MaxValue);
        }
        #endregion

        #region 鼠标点击目标物品
        public void OnPointerClick(GameObject target)
        {
            //点击了左边草丛，出现了石头
            if (target == ShuCongLeft)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000006/草丛音效");
                // Turning off the collider makes each bush usable once, so its item cannot be
                // spawned twice.
                target.GetComponent<PolygonCollider2D>().enabled = false;
                Stone.SetActive(true);
                Stone.transform.DOLocalMove(new Vector3(-6.27f, -3.2f, -2), 0.8f);
                Stone.transform.DOLocalRotate(new Vector3(0f, 0f, -180), 0.8f);
            }
            //点击了右边草丛，出现了金钱
            else if (target == ShuCongRight)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000006/草丛音效");
                target.GetComponent<PolygonCollider2D>().enabled = false;
                QianBao.SetActive(true);
                QianBao.transform.DOLocalMove(new Vector3(6.82f, -2.39f, -2), 0.5f);
            }
            else if (target == Bird)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000006/乌鸦");
                SoundManager.instance.PlaySound("sfx/Sound/L000006/扑闪翅膀的声音");
                // The bird only flies off and gives no item; its collider is switched off for
                // good.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.GetComponent<Animator>().Play("Fly");
                target.transform.DOLocalMove(new Vector3(11.02f, 4.89f, -2.1f), 2f);
            }
            else if (target == QianBaoDrop)
            {
                // Coins used means the guards have fought, so the drop spot becomes the way into
                // StageB through ChangeStage.
                if (isQianBaoUse)
                {
                    l000006.ChangeStage(() => { l000006.curStageName = "StageB"; });
                }
                //还没去使用金钱，就强留，可能会使玩家暴露。
                else
                {
                    // Every path that exposes the player also stops the idle chatter in Update.
                    m_isPlayerBeFind = true;
                    l000006.EnemyAttackPlayer("大胆，这里是你这种布衣随便来的地方吗？还不速速离去！");
                }
            }
            else if (target == Enemy1)
            {
                m_isPlayerBeFind = true;
                l000006.EnemyAttackPlayer("你当我是阿炳吗？那么大个人这么直勾勾的盯着我看？二泉映月？");
            }
            else if (target == Enemy2)
            {
                m_isPlayerBeFind = true;
                l000006.Enemy2AttackPlayer("别以为我书读的少，就不知道你是贼。");
            }
            else if (target == Stone)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000006/获取石头的声音");
            }
        }
        #endregion

        #region 拖物体

        /// <summary>
        /// dragTarget must carry a UIDragItem with an itemVO. Returns true only when a branch
        /// handled the drop. Knife and bone drops, and a stone dropped on QianBaoDrop alone, fall
        /// through and return false.
        /// </summary>
        public bool OnItemDragEnded( List<GameObject> colliderList, GameObject dragTarget )
        {
            bool flag = false;
            if (colliderList.Contains(Enemy1) || colliderList.Contains(QianBaoDrop) || colliderList.Contains(Enemy2))
            {
                //用钱和敌人相互攻击
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B006002")
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000006/门卫发现金币时的声音");
                    flag = true;
                    // Coins work on either guard or on the drop spot. This flag opens the drop
                    // spot as the stage exit and ends the chatter.
                    isQianBaoUse = true;
                    l000006.EnemyAttackEachOther();
                }
                //使用石头砸敌人
                else if (colliderList.Contains(Enemy1) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B006001")
                {
                    // If a stone drop touches both guards, the first guard is checked first and
                    // takes it.
                    flag = true;
                    SoundManager.instance.PlaySound("sfx/Sound/L000006/投掷石头的声音");
                    l000006.ThrowStoneToEnemy();
                }
                else if (colliderList.Contains(Enemy2) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B006001")
                {
                    flag = true;
                    SoundManager.instance.PlaySound("sfx/Sound/L000006/投掷石头的声音");
                    l000006.ThrowStoneToEnemy2();
                }
            }

            return flag;
        }
        #endregion

        #region 自定义方法或事件
        public void Update()
        {
            //长时间没有发现玩家，监视者会不禁抱怨起来
            if (!isQianBaoUse && !m_isPlayerBeFind)
            {
                // For example, starting from 5, about 2 s of normal frames with StageA active
                // reach 7. The counter then resets to 0, so later exchanges come every 7 s.
                m_time += Time.deltaTime * 1f;
                if (m_time >= 7f)
                {
                    m_time = 0;
                    ToolTip.Instance.ShowToolTip("T006005", UITPTYPE.TALK, Enemy1, "今天好无聊啊。", 0.0f, 3.0f);
                    ToolTip.Instance.ShowToolTip("T006006", UITPTYPE.TALK, Enemy2, "我看你是今天没喝大力，浑身难受。", 1.5f, 3.0f);
                }
            }
        }
        #endregion
    }
}
