/*
 * Builds the upstairs scene from the children of the blackboard's "StageB" object and passes
 * ZhangGui interactions to the shared L000019 component. Clicking ZhangGui calls
 * GetCaiDanFromZhangGui, and dropping any of the items B019001, B019002 or B019003 on ZhangGui
 * calls GiveCaiToZhangGui. These are the same item ids that StageA builds from CaiIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace L000019Stage
{
    public class StageB : IStage
    {
        public L000019 l000019;

        public GameObject gameObject;
        public GameObject Bg;
        public GameObject Downstairs;
        public GameObject ZhangGui;
        public GameObject Cai;
        public GameObject Player;

        public string name = "StageB";
        public StageB(GameObject blackBoard)
        {
            
            gameObject = blackBoard.transform.FindChild("StageB").gameObject;
            l000019 = blackBoard.GetComponent<L000019>();
            // Bg, Cai and Player pass false as the second argument, and the other objects use the
            // default.
            Bg = l000019.CreateTriggerObject(name + "/Bg", false);

            Sprite[] bgTiled = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000019.levelData.id + "_" + name);
            l000019.DrawTiledTexture(bgTiled, Bg.transform, false);

            Downstairs = l000019.CreateTriggerObject(name + "/Downstairs");
            ZhangGui = l000019.CreateTriggerObject(name + "/ZhangGui");
            Cai = l000019.CreateTriggerObject(name + "/chat_bg", false);
            Player = l000019.CreateTriggerObject(name + "/ZhuJiao", false);
        }

        public void OnPointerClick(GameObject target)
        {
            if (target == ZhangGui)
            {
                l000019.GetCaiDanFromZhangGui();
            }
        }
        /// <summary>
        /// Returns true only for the three listed items dropped on ZhangGui; any other item, or a
        /// drop on anything else, is not used.
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool isDone = false;
            if (colliderList.Contains(ZhangGui))
            {
                // All three ids take the same action, so which of them is dropped does not matter
                // here.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019001")//给三张菜单
                {
                    isDone = true;
                    l000019.GiveCaiToZhangGui();
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019002")
                {
                    isDone = true;
                    l000019.GiveCaiToZhangGui();
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019003")
                {
                    isDone = true;
                    l000019.GiveCaiToZhangGui();
                }
            }
            return isDone;
        }
    }
}
