/*
 * Builds the scene that StageB's Entrance leads to: a tiled background, an Exit back to StageB and
 * a LaoFangZhang drop target, all created through L000017. Dropping B017005 or B017006 on
 * LaoFangZhang plays the same sound, calls LaoFangZhangGetBook and reports the drop as required.
 */
using UnityEngine;
using System.Collections.Generic;

namespace L000017Stage
{
    public class StageC : IStage
    {
        public string name = "StageC";
        public L000017 l000017;
        public GameObject gameObject;
        public GameObject Bg, Exit;
        public GameObject LaoFangZhang;
        public StageC(GameObject blackBoard)
        {
            gameObject = blackBoard.transform.FindChild("StageC").gameObject;
            l000017 = blackBoard.GetComponent<L000017>();
            Bg = l000017.CreateTriggerObject(name + "/Bg", false);
            Sprite[] bgSpriteArray = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000017.levelData.id + "_" + name);
            // StageC passes false here where StageB passes true.
            l000017.DrawTiledTexture(bgSpriteArray, Bg.transform, false);
            Exit = l000017.CreateTriggerObject(name + "/Exit", true);
            LaoFangZhang = l000017.CreateTriggerObject(name + "/zhanglao", true);
        }
        public void OnPointerClick(GameObject target)
        {
            if (target == Exit)
            {
                l000017.ChangeStage(() =>
                {
                    l000017.curStageName = "StageB";
                });
            }
        }
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool isRequired = false;
            // Drops not touching LaoFangZhang, or carrying any other item id, return false.
            if (colliderList.Contains(LaoFangZhang))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017005")
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000017/获得与交出经书音效", false);
                    // B017005 passes false and B017006 passes true; what the flag changes is
                    // decided inside LaoFangZhangGetBook.
                    l000017.LaoFangZhangGetBook(false);
                    isRequired = true;
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B017006")
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000017/获得与交出经书音效", false);
                    l000017.LaoFangZhangGetBook(true);
                    isRequired = true;
                }
            }
            return isRequired;
        }

    }
}
