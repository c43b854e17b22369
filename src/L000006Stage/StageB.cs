/*
 * Holds the second stage's objects and flags. Dragging the knife onto the guard cuts his rope
 * (isKnifeUse). Dropping the bone on the guard or the bone area (isBoneUse) starts the run into
 * the house in L000006. Clicking the exit returns to StageA, clicking the guard ends the level at
 * once, and clicking the bone area plays the ground-click outcome.
 */
using System.Collections.Generic;
using UnityEngine;

namespace L000006Stage
{
    /// <summary>
    /// 关卡阶段
    /// </summary>
    public class StageB : IStage
    {
        public L000006 l000006;
        public string name = "StageB";
        public GameObject gameObject;
        public GameObject Bg;
        public GameObject Player;
        public GameObject Exit;
        public GameObject Dog;
        public GameObject ShouWei;
        public GameObject Bone;            //吸引守卫转头的骨头
        public GameObject BoneArea;        //扔骨头的区域

        /// <summary>
        /// L000006 reads this when StageB is shown again and when it chooses between the winning
        /// and the caught outcomes.
        /// </summary>
        public bool isKnifeUse = false;     //在未使用小刀的情况下，守卫把你和狗抓住，第二场景失败。
        public bool isBoneUse = false;      //骨头已经顺利扔到食物区域去吸引守卫转头了，可以进去了。

        #region 构造方法

        public StageB( GameObject blackBoard )
        {
            gameObject = blackBoard.transform.FindChild(name).gameObject;

            l000006 = blackBoard.GetComponent<L000006>();
            Bg = l000006.CreateTriggerObject(name + "/Bg", false, null);
            Player = l000006.CreateTriggerObject(name + "/Player", true, null);
            Exit = l000006.CreateTriggerObject(name + "/Exit", true, null);
            Dog = l000006.CreateTriggerObject(name + "/Dog", true, null);
            ShouWei = l000006.CreateTriggerObject(name + "/ShouWei", true, null);
            // Unlike StageA's bone, this one carries no item; it is only the thrown bone that
            // PlayerRunInHouse shows.
            Bone = l000006.CreateTriggerObject(name + "/Bone", true, null);
            BoneArea = l000006.CreateTriggerObject(name + "/BoneArea", true, null);

            Sprite[] bgSprite = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000006.levelData.id + "_" + name);

            l000006.DrawTiledTexture(bgSprite, Bg.transform);

            Bone.SetActive(false);
        }
        #endregion

        #region 鼠标点击目标物品
        public void OnPointerClick(GameObject target)
        {
            if (target == Exit)
            {
                // Leaving keeps this instance and its flags, so the knife and bone state is still
                // there on return.
                l000006.ChangeStage(() => { l000006.curStageName = "StageA"; });
            }
            else if (target == ShouWei)
            {
                // A delay of 0 opens the failure window at once.
                l000006.LevelFinishPublic(false, "坦白从严，抗拒更严！恭喜你，自首成功！", 0f);
            }

            else if (target == BoneArea)
            {
                l000006.PlayerClickGround();
            }
        }
        #endregion

        #region 拖物体

        public bool OnItemDragEnded( List<GameObject> colliderList, GameObject dragTarget )
        {
            bool flag = false;
            if (colliderList.Contains(ShouWei) || colliderList.Contains(BoneArea) )
            {
                //使用小刀割开守卫身上的绳子
                if (colliderList.Contains(ShouWei) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B006003")
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000006/刀隔绳子");
                    flag = true;
                    // The knife only works on the guard; dropped on the bone area alone, the drop
                    // returns false.
                    isKnifeUse = true;
                    ShouWei.transform.GetChild(0).GetComponent<Animator>().Play("ShouWeiDuan");
                }

                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B006004")
                {
                    flag = true;
                    // Set before PlayerRunInHouse, which reads it to show the thrown bone and
                    // checks it together with isKnifeUse to decide win or loss.
                    isBoneUse = true;
                    l000006.PlayerRunInHouse();
                }
               
            }
            return flag;
        }
        #endregion
    }
}
