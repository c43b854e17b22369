/*
 * A projectile that places itself at OriginPoint and caches its direct children as selectable
 * variants. It shows one variant by name and returns home on reset. Each 2D trigger contact is
 * forwarded to TriggerEnter subscribers.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace LevelLogic
{
    public class AnQi : MonoBehaviour
    {
        public bool IsHand;
        public Vector3 OriginPoint;
        public GameObject CurAnQi;
        public bool IsTrigger = false;

        public List<Transform> AnQiList = new List<Transform>();

        public delegate void TriggerHandler(GameObject e, Collider2D other);
        public event TriggerHandler TriggerEnter;

        /// <summary>
        /// Needs a BoxCollider2D on the same object. Only direct children are cached, and only
        /// once, so children added later can never be shown.
        /// </summary>
        void Start()
        {
            this.transform.localPosition = OriginPoint;
            this.GetComponent<BoxCollider2D>().isTrigger = IsTrigger;

            foreach (Transform item in transform)
            {
                AnQiList.Add(item);
            }
        }

        /// <summary>
        /// A name with no matching child hides every variant and leaves CurAnQi and IsHand as they
        /// were.
        /// </summary>
        public void ShowAnQi(string anqiName)
        {
            if(AnQiList.Count > 0)
            {
                foreach (var item in AnQiList)
                {
                    if(item.gameObject.name == anqiName)
                    {
                        this.CurAnQi = item.gameObject;
                        CurAnQi.SetActive(true);
                        IsHand = true;
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }

                }

            }
        }

        public void ResetAnQi()
        {
            // Does nothing unless a variant is shown. DOKill stops any flight tween first, so it
            // cannot carry the projectile away from OriginPoint after the reset.
            if(IsHand == true)
            {
                transform.DOKill();
                // Back to the local position Start gave it, wherever the parent sits.
                transform.localPosition = OriginPoint;
                CurAnQi.SetActive(false);
                IsHand = false;
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (TriggerEnter != null)
                TriggerEnter(this.gameObject, other);
        }



    }
}
