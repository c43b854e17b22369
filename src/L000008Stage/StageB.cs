/*
 * The second stage, reached through HeiDong, holds item B008005 on BaoShi. It shows remarks when
 * either GuTou object is clicked and returns to StageA when HeiDongArea is clicked.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace L000008Stage
{
    /// <summary>
    /// B舞台显示时进行的逻辑
    /// </summary>
    public class StageB : IStage
    {
        public string name = "StageB";
        public L000008 l000008;
        public GameObject gameObject;
        public GameObject Bg;
        public GameObject GuTouA;
        public GameObject GuTouB;
        public GameObject Player;
        public GameObject BaoShi;
        public GameObject HeiDongArea;

        public StageB(GameObject blackBoard)
        {
            // The root is the child named StageB, which L000008.curStageName activates for any
            // value other than StageA.
            gameObject = blackBoard.transform.FindChild("StageB").gameObject;

            l000008 = blackBoard.GetComponent<L000008>();
            Bg = l000008.CreateTriggerObject("StageB/Bg", false);
            GuTouA = l000008.CreateTriggerObject("StageB/GuTouA");
            GuTouB = l000008.CreateTriggerObject("StageB/GuTouB");
            HeiDongArea = l000008.CreateTriggerObject("StageB/HeiDongArea");
            // BaoShi carries B008005, the item that StageA's Player accepts to trigger the ending.
            BaoShi = l000008.CreateTriggerObject("StageB/BaoShi", true, new ItemVO(l000008.levelData.allItemDic["B008005"], 1));

            Sprite[] bgSprite = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000008.levelData.id + "_" + name);
            l000008.DrawTiledTexture(bgSprite, Bg.transform);
        }

        public void OnPointerClick(GameObject target)
        {
            if (target == HeiDongArea)
            {
                // Going back is what lets the player drop B008005 on StageA's Player.
                l000008.curStageName = "StageA";
            }
            else if (target == GuTouA)
            {
                ToolTip.Instance.ShowToolTip("T008007", UITPTYPE.TALK, target, "不知道是哪位不幸遇难者的尸体，这么简单的迷宫都走不出去。", 0f, 1f);
            }
            else if (target == GuTouB)
            {
                ToolTip.Instance.ShowToolTip("T008008", UITPTYPE.TALK, target, "不知道是哪个蠢蛋的尸骨，这么简单都跑不出去，辣鸡。", 0f, 1f);
            }
        }

        /// <summary>
        /// 是否消费掉此次拖动
        /// true: 表示此次Drag由舞台自己处理
        /// false:表示舞台不会处理，drag后面继续处理
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            // No drop is handled here. Returning false leaves every drag in this stage to the
            // caller, and B008005 can only be used after returning to StageA.
            return false;
        }

    }

}
