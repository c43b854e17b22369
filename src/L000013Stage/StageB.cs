/*
 * Builds the StageB scene objects from the "StageB" child of the blackboard object. It answers
 * clicks and item drops on those objects through the L000013 component found on that same
 * blackboard.
 */
using System.Collections.Generic;
using UnityEngine;
using LevelLogic;
using DG.Tweening;

namespace L000013Stage
{
    public class StageB : IStage
    {
        public L000013 l000013;
        public GameObject gameObject;

        public GameObject Bg;
        public GameObject Door;
        public GameObject LaoBan;
        public GameObject ChaBei;

        /// <summary>
        /// Prefix for every child path and for the background texture, so "StageB/Door" and
        /// "Level/Common/Texture/Bg_&lt;levelData.id&gt;_StageB".
        /// </summary>
        public string name = "StageB";

        public StageB(GameObject blackBoard)
        {
            gameObject = blackBoard.transform.FindChild("StageB").gameObject;
            l000013 = blackBoard.GetComponent<L000013>();

            Bg = l000013.CreateTriggerObject(name + "/Bg");
            Sprite[] bgList = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000013.levelData.id + "_" + name);
            l000013.DrawTiledTexture(bgList, Bg.transform);

            Door = l000013.CreateTriggerObject(name + "/Door", true);
            LaoBan = l000013.CreateTriggerObject(name + "/Laoban", true);
            ChaBei = l000013.CreateTriggerObject(name + "/cha");
        }

        public void OnPointerClick(GameObject target)
        {
            if (target == Door)
            {
                // The stage name changes only inside the callback handed to ChangeStage, not at
                // the moment of the click.
                l000013.ChangeStage(delegate
                {
                    l000013.curStageName = "StageA";
                });
            }
            else if (target == LaoBan)
            {
                l000013.LaoBan(1);
            }
        }

        /// <summary>
        /// Only drops that touch LaoBan count: B013001 leads to LaoBan(2), B013002 plays a sound
        /// and leads to LaoBan(3), and any other item does nothing. False is returned on every
        /// path.
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool result = false;
            if (colliderList.Contains(LaoBan))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B013001")
                {
                    l000013.LaoBan(2);
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B013002")
                {
					SoundManager.instance.PlaySound("sfx/Sound/L000013/把玉佩给经理音效", false);
                    l000013.LaoBan(3);
                }
            }
            return result;
        }

    }
}
