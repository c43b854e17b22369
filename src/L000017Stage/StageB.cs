/*
 * Builds one scene of the level from children of the board object and forwards its clicks and item
 * drops to the shared L000017 component. The constructor must run before any event: it finds the
 * StageB object and the L000017 component, draws the tiled background, and creates every trigger
 * object that the handlers later compare against by reference. Clicks on Entrance or Exit set the
 * current stage name inside a ChangeStage callback, and clicks on the seven HeShao objects open
 * the confirm UI and a talk tooltip. The two confirm buttons under QuRenXiaoTou pass true or false
 * to ConfirmXiaoTou. Drops on a HeShao pick a reveal call by item id, and only B017005 on HeShao_5
 * reports the drop as required.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;

namespace L000017Stage
{
    public class StageB : IStage
    {
        /// <summary>
        /// Prefix for every trigger object path and for the background texture path, so renaming it
        /// moves all of these lookups together.
        /// </summary>
        public string name = "StageB";
        public L000017 l000017;
        public GameObject gameObject;
        public GameObject Bg, Entrance, Exit;

        public GameObject HeShao_1;
        public GameObject HeShao_2;
        public GameObject HeShao_3;
        public GameObject HeShao_4;
        public GameObject HeShao_5;
        public GameObject HeShao_6;
        public GameObject HeShao_7;

        public GameObject XiangLian;
        public GameObject YeXingYi;
        public GameObject PoBu;
        public GameObject XiaoShiDi;
        public GameObject QingWa;
        public GameObject JiaoYinTips;
        public GameObject QuRenXiaoTou;

        /// <summary>
        /// Set after the first confirm tap and never cleared in this class, so ConfirmXiaoTou(true)
        /// runs at most once per StageB instance.
        /// </summary>
        bool isConfirm;
        bool isShowConfirmUI;
        /// <summary>
        /// 负责创建物件的地方 
        /// </summary>
        /// <param name="blackBoard"></param>
        public StageB(GameObject blackBoard)
        {
            // FindChild looks up a direct child by name; if the board has no StageB child it
            // returns null, and reading gameObject from that throws.
            gameObject = blackBoard.transform.FindChild("StageB").gameObject;

            // Every creation call below and every handler call goes through this component, so the
            // board must carry an L000017.
            l000017 = blackBoard.GetComponent<L000017>();
            Bg = l000017.CreateTriggerObject(name + "/Bg", false);
            // For a levelData.id of 17 the path would be Level/Common/Texture/Bg_17_StageB;
            // LoadAll returns every sprite found there, or an empty array when nothing matches.
            Sprite[] bgSpriteArray = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000017.levelData.id + "_" + name);
            // StageB passes true here while StageC passes false; what the flag changes is decided
            // inside DrawTiledTexture.
            l000017.DrawTiledTexture(bgSpriteArray, Bg.transform, true);

            Entrance = l000017.CreateTriggerObject(name + "/Arrow", true);
            Exit = l000017.CreateTriggerObject(name + "/Exit", true);

            // The handlers match clicks and drops against these seven objects by reference, so all
            // of them must exist before the first event arrives.
            HeShao_1 = l000017.CreateTriggerObject(name + "/huaidan", true);
            HeShao_2 = l000017.CreateTriggerObject(name + "/pangziheshang", true);
            HeShao_3 = l000017.CreateTriggerObject(name + "/shouheshang", true);
            HeShao_4 = l000017.CreateTriggerObject(name + "/xiaoxiaoheshang", true);
            HeShao_5 = l000017.CreateTriggerObject(name + "/daheshang", true);
            HeShao_6 = l000017.CreateTriggerObject(name + "/xiaopangheshang", true);
            HeShao_7 = l000017.CreateTriggerObject(name + "/xiaoheshang", true);

            // The three pickups each carry an ItemVO of count 1 built from allItemDic for B017004,
            // B017003 and B017002; the click handler below only plays a sound for them.
            XiangLian = l000017.CreateTriggerObject(name + "/xianglian", true, new ItemVO(l000017.levelData.allItemDic["B017004"], 1));
            YeXingYi = l000017.CreateTriggerObject(name + "/yexingyi", true, new ItemVO(l000017.levelData.allItemDic["B017003"], 1));
            PoBu = l000017.CreateTriggerObject(name + "/pobu", true, new ItemVO(l000017.levelData.allItemDic["B017002"], 1));
            XiaoShiDi = l000017.CreateTriggerObject(name + "/xiaoshidi", true);
            QingWa = l000017.CreateTriggerObject(name + "/QingWa", true);
            JiaoYinTips = l000017.CreateTriggerObject(name + "/JiaoYin", true);

            // Container whose children whqd and wzxx serve as the two confirm buttons; the click
            // handler looks both up by name on each click that reaches them.
            QuRenXiaoTou = l000017.CreateTriggerObject(name + "/xt", true);
        }

        //当点击和尚人物，所要执行的操作
        private void HeShangTalk(GameObject heshang)
        {
            // Each HeShao maps to one tooltip id, HeShao_1 to T017010 through HeShao_7 to T017016,
            // shown as TALK anchored on that object with the same 0f and 3f arguments; any other
            // object shows nothing.
            if (heshang == HeShao_1)
            {
                ToolTip.Instance.ShowToolTip("T017010", UITPTYPE.TALK, HeShao_1, "这位施主，我觉得你长得很有灵性。", 0f, 3f);
            }
            else if (heshang == HeShao_2)
            {
                ToolTip.Instance.ShowToolTip("T017011", UITPTYPE.TALK, HeShao_2, "你是不是觉得你长得很帅？不存在的，其实你是个瓜皮。", 0f, 3f);
            }
            else if (heshang == HeShao_3)
            {
                ToolTip.Instance.ShowToolTip("T017012", UITPTYPE.TALK, HeShao_3, "（猪叫），昨天的肉夹馍真好吃啊（猪叫）", 0f, 3f);
            }
            else if (heshang == HeShao_4)
            {
                ToolTip.Instance.ShowToolTip("T017013", UITPTYPE.TALK, HeShao_4, "施主今年贵庚啊？", 0f, 3f);
            }
            else if (heshang == HeShao_5)
            {
                ToolTip.Instance.ShowToolTip("T017014", UITPTYPE.TALK, HeShao_5, "你看见我的咪咪了嘛？哦不，我没有咪咪。", 0f, 3f);
            }
            else if (heshang == HeShao_6)
            {
                ToolTip.Instance.ShowToolTip("T017015", UITPTYPE.TALK, HeShao_6, "你下盘并不是很稳，诶，葵花三式，里皮，诶，里跟我皮，百爪，八之女，大跳，诶，很舒服，楞头标，诶防不住的，下盘并不是很稳，诶葵花三式，gg，下一个。", 0f, 3f);
            }
            else if (heshang == HeShao_7)
            {
                ToolTip.Instance.ShowToolTip("T017016", UITPTYPE.TALK, HeShao_7, "这位施主，我看你的头非常铁，感觉是个愣头青，难懂你是赵小明？", 0f, 3f);
            }
        }

        /// <summary>
        /// 每个阶段都需要绑定好所有需要用到的点击事件
        /// </summary>
        /// <param name="target"></param>
        public void OnPointerClick(GameObject target)
        {
            // Branches are tested top to bottom and at most one runs, so a target that matches
            // none of them is ignored.
            if (target == Entrance)
            {
                // The stage name is set only inside the callback handed to ChangeStage, so when
                // the switch takes effect depends on how ChangeStage invokes it.
                l000017.ChangeStage(() =>
                {
                    l000017.curStageName = "StageC";
                });
            }
            else if (target == Exit)
            {
                l000017.ChangeStage(() =>
                {
                    l000017.curStageName = "StageA";
                });
            }
            else if (target == XiangLian)
            {
                // The three pickup branches only play a sound here; YeXingYi and PoBu share the
                // same clip.
                SoundManager.instance.PlaySound("sfx/Sound/L000017/项链获得声效", false);
            }
            else if (target == YeXingYi)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/获得碎布与黑衬衫音效", false);
            }
            else if (target == PoBu)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/获得碎布与黑衬衫音效", false);
            }
            else if (target == XiaoShiDi)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000017/小师弟的笑声", false);
                // Sound and tooltip T017017 fire on every click; nothing records that this hint
                // was already seen.
                ToolTip.Instance.ShowToolTip("T017017", UITPTYPE.TALK, XiaoShiDi, "小偷肯定没带项链，白色内衣的家伙；并且小偷肯定会指认其他人", 0f, 3f);
            }
            else if (target == QingWa.transform.FindChild("qingwa_1").gameObject)
            {
                // This branch matches the child qingwa_1 rather than QingWa itself, and the child
                // is found again by FindChild on every click that gets this far.
                SoundManager.instance.PlaySound("sfx/Sound/L000017/蛤蟆叫", false);
                l000017.QingWaTalk();
            }
            else if (target == HeShao_1 || target == HeShao_2 || target == HeShao_3 || target == HeShao_4 || target == HeShao_5 || target == HeShao_6 || target == HeShao_7)
            {
                // Once l000017.isGetJiaBook is true, clicks on any HeShao are dropped before the
                // sound, the confirm UI or the talk tooltip.
                if (l000017.isGetJiaBook) return;
                SoundManager.instance.PlaySound("sfx/Sound/L000017/疑问音效", false);
                // The confirm UI receives the clicked HeShao before its talk tooltip is shown.
                l000017.ShowConfirmXiaoTouUI(target);
                HeShangTalk(target);
                isShowConfirmUI = true;
            }
            else if (target == QuRenXiaoTou.transform.FindChild("whqd").gameObject)
            {
                // isConfirm lets only the first confirm tap call ConfirmXiaoTou(true).
                if (!isConfirm)
                {
                    l000017.ConfirmXiaoTou(true);
                    isConfirm = true;
                }
            }
            else if (target == QuRenXiaoTou.transform.FindChild("wzxx").gameObject)
            {
                // Unlike whqd, this button has no guard, so every tap passes false to
                // ConfirmXiaoTou, even after a confirm.
                l000017.ConfirmXiaoTou(false);
            }
        }

        /// <summary>
        /// Each HeShao is tested in order 1 to 7 and only the first one found in colliderList is
        /// handled, so a drop touching HeShao_2 and HeShao_5 acts on HeShao_2 alone. dragTarget
        /// must carry a UIDragItem, which is fetched again for each id comparison.
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool isRequired = false;
            //解题物交互和顺序控制
            if (colliderList.Contains(HeShao_1))
            {
                // For every HeShao, ids B017001 to B017004 call ShowJiaoYinTips, ShowNeiYi,
                // ShowYeXingYi and ShowXiangLian with that object; any other id does nothing and
                // the drop returns false.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017001")
                {
                    l000017.ShowJiaoYinTips(HeShao_1);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017002")
                {
                    l000017.ShowNeiYi(HeShao_1);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017003")
                {
                    l000017.ShowYeXingYi(HeShao_1);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017004")
                {
                    l000017.ShowXiangLian(HeShao_1);
                }
            }
            else if (colliderList.Contains(HeShao_2))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017001")
                {
                    l000017.ShowJiaoYinTips(HeShao_2);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017002")
                {
                    l000017.ShowNeiYi(HeShao_2);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017003")
                {
                    l000017.ShowYeXingYi(HeShao_2);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017004")
                {
                    l000017.ShowXiangLian(HeShao_2);
                }
            }
            else if (colliderList.Contains(HeShao_3))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017001")
                {
                    l000017.ShowJiaoYinTips(HeShao_3);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017002")
                {
                    l000017.ShowNeiYi(HeShao_3);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017003")
                {
                    l000017.ShowYeXingYi(HeShao_3);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017004")
                {
                    l000017.ShowXiangLian(HeShao_3);
                }
            }
            else if (colliderList.Contains(HeShao_4))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017001")
                {
                    l000017.ShowJiaoYinTips(HeShao_4);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017002")
                {
                    l000017.ShowNeiYi(HeShao_4);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017003")
                {
                    l000017.ShowYeXingYi(HeShao_4);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017004")
                {
                    l000017.ShowXiangLian(HeShao_4);
                }
            }
            else if (colliderList.Contains(HeShao_5))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017001")
                {
                    l000017.ShowJiaoYinTips(HeShao_5);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017002")
                {
                    l000017.ShowNeiYi(HeShao_5);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017003")
                {
                    l000017.ShowYeXingYi(HeShao_5);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017004")
                {
                    l000017.ShowXiangLian(HeShao_5);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017005")
                {
                    // Only HeShao_5 accepts B017005: the drop counts as required, an ItemVO for
                    // B017006 with count 1 goes to OnItemClickCallback with a null second
                    // argument, tooltip T017001 is disposed, and T017018 is shown on HeShao_5.
                    isRequired = true;
                    l000017.OnItemClickCallback(new ItemVO(l000017.levelData.allItemDic["B017006"], 1), null);
                    ToolTip.Instance.DisposeOneUnit("T017001");
                    ToolTip.Instance.ShowToolTip("T017018", UITPTYPE.TALK, HeShao_5, "好小子，这都被你发现了！", 0f, 3f);
                }
            }
            else if (colliderList.Contains(HeShao_6))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017001")
                {
                    l000017.ShowJiaoYinTips(HeShao_6);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017002")
                {
                    l000017.ShowNeiYi(HeShao_6);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017003")
                {
                    l000017.ShowYeXingYi(HeShao_6);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017004")
                {
                    l000017.ShowXiangLian(HeShao_6);
                }
            }
            else if (colliderList.Contains(HeShao_7))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017001")
                {
                    l000017.ShowJiaoYinTips(HeShao_7);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017002")
                {
                    l000017.ShowNeiYi(HeShao_7);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017003")
                {
                    l000017.ShowYeXingYi(HeShao_7);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017004")
                {
                    l000017.ShowXiangLian(HeShao_7);
                }
            }
            // True only when the HeShao_5 and B017005 branch ran; every other drop returns false.
            return isRequired;
        }
    }
}
