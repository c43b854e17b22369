/*
 * Holds the second scene, where clicks and one drop supply the items the StageA crafting needs.
 * YeGuo and CaoYao each give one ingredient (B021007, B021008), and the player gives B021005 once.
 * Ginseng (B021006) must first be revealed by clicking Tu before clicking it yields the item.
 * Dropping B021005 on QiGai returns B021001, the item Wan in StageA accepts once. The Entrance
 * switches back to StageA and repositions RenShen.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

namespace L000021Stage
{
    public class StageB : IStage
    {
        public string name = "StageB";

        public L000021 l000021;

        public GameObject gameObject;

        public GameObject Bg;

        public GameObject Entrance;

        public GameObject Player;

        public GameObject QiGai;

        public GameObject QiPao;

        public GameObject CaoYao;

        public GameObject YeGuo;

        public GameObject Jiu;

        public GameObject RenShen;

        public GameObject Tu;

        public GameObject Wallet;




        /// <summary>
        /// Built like StageA: finds the StageB child, takes the L000021 component, tiles the level-
        /// and stage-specific background sprites onto Bg, then creates the trigger objects.
        /// </summary>
        public StageB(GameObject blackBoard)
        {
            this.gameObject = blackBoard.transform.FindChild("StageB").gameObject;
            this.l000021 = blackBoard.GetComponent<L000021>();
            Bg = l000021.CreateTriggerObject("StageB" + "/Bg", false, null);
            var _bgSpr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000021.levelData.id + "_" + "StageB");
            this.l000021.DrawTiledTexture(_bgSpr, this.Bg.transform, false);

            Entrance = l000021.CreateTriggerObject("StageB/Entrance", true, null);
            YeGuo = l000021.CreateTriggerObject("StageB/yeguo", true, null);
            CaoYao = l000021.CreateTriggerObject("StageB/herb", true, null);
            Player = l000021.CreateTriggerObject("StageB/zhujiao", true, null);
            Wallet = l000021.CreateTriggerObject("StageB/wallet", true, null);
            QiGai = l000021.CreateTriggerObject("StageB/QiGai", true, null);
            QiPao = l000021.CreateTriggerObject("StageB/QiPao", false, null);
            Tu = l000021.CreateTriggerObject("StageB/tu", true, null);
            RenShen = l000021.CreateTriggerObject("StageB/renshen", true, null);
            Jiu = l000021.CreateTriggerObject("StageB/wine", false, null);
        }

        /// <summary>
        /// Each m_IsGet flag limits its click reward to the first click; none of them is ever
        /// reset.
        /// </summary>
        private bool m_IsGetYeGuo;

        private bool m_IsGetCaoYao;

        private bool m_IsGetWallet;
        public void OnPointerClick(GameObject target)
        {
            if (target == Entrance)
            {
                l000021.ChangeStage(() =>
                {
                    l000021.curStageName = "StageA";
                });
                // Runs right after ChangeStage is called, and only while RenShen is still a live
                // object.
                if (this.RenShen != null)
                {
                    this.RenShen.transform.localPosition = new Vector3(5.3f, -2.34f, -2);
                }
            }
            else if (target == YeGuo)
            {
                if (!m_IsGetYeGuo)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得物品");
                    this.YeGuo.GetComponent<Animation>().Play("YeGuoShake");
                    l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021007"], 1));
                    m_IsGetYeGuo = true;
                }

            }
            else if (target == CaoYao)
            {
                if (!m_IsGetCaoYao)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得物品");
                    this.CaoYao.GetComponent<Animation>().Play("CaoYaoShake");
                    l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021008"], 1));
                    m_IsGetCaoYao = true;
                }

            }
            else if (target == Player)
            {
                if (!m_IsGetWallet)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得钱袋");
                    // Unlike the plain item clicks, this call also passes the Wallet object along
                    // with the item.
                    l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021005"], 1), this.Wallet);
                    m_IsGetWallet = true;
                }

            }
            else if (target == QiGai)
            {
                // Swaps which of QiGai's two children is shown on every click, even when the
                // bubble below is left alone.
                this.QiGai.transform.FindChild("qigai_1").gameObject.SetActive(false);
                this.QiGai.transform.FindChild("qigai").gameObject.SetActive(true);
                // While the bubble animation is still playing, it is left alone. Otherwise QiPao
                // is turned off and back on, so each click shows it afresh.
                if (this.QiPao.GetComponent<Animation>().isPlaying)
                {
                    return;
                }
                this.QiPao.SetActive(false);
                this.QiPao.SetActive(true);

            }
            else if (target == Tu)
            {
                // Clicking Tu only reveals RenShen, playing RenShenShow and marking it found; it
                // gives no item itself.
                if (this.RenShen != null)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得物品");
                    this.RenShen.GetComponent<Animation>().Play("RenShenShow");
                    m_IsFoundRenShen = true;
                }
            }
            else if (target == RenShen)
            {
                // Before Tu has been clicked, RenShen only shakes. Once found, each click grants
                // B021006 and passes RenShen along, with no one-time flag here.
                if (m_IsFoundRenShen)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得物品");
                    l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021006"], 1), this.RenShen);


                }
                else
                {
                    this.RenShen.GetComponent<Animation>().Play("RenShenShake");

                }


            }
        }


        /// <summary>
        /// Set only by a click on Tu; gates whether clicking RenShen grants B021006.
        /// </summary>
        private bool m_IsFoundRenShen = false;

        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            var result = false;
            // The only drop this stage accepts is B021005 on QiGai. It grants B021001 and hides
            // Jiu, and any other drop returns false with no message.
            if (colliderList.Contains(QiGai))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021005")
                {
                    result = true;
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得酒");
                    this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021001"], 1));
                    this.Jiu.SetActive(false);
                }
            }

            return result;
        }



    }
}
