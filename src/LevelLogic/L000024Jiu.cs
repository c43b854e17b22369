/*
 * Moves a thrown wine object and reports the outcome through two delegates. The setters fix the
 * start and target, Start tweens to the target in 0.5 seconds and calls onJiuFlyFinish on arrival,
 * and entering a trigger tagged Collision calls onJiuFlyTriggerEvent with the other object and
 * itself. TargetPos must be set before Start runs.
 */
using UnityEngine;


using DG.Tweening;



namespace LevelLogic

{
    public class L000024Jiu : MonoBehaviour

    {

        private Vector3 m_pos;

        private Vector3 m_targetPos;



        public delegate void JiuFlyTriggerDelegate(GameObject other,GameObject self);

        public JiuFlyTriggerDelegate onJiuFlyTriggerEvent;



        public delegate void JiuFlyFinishDelegate(GameObject self);

        public JiuFlyFinishDelegate onJiuFlyFinish;



        public Vector3 Pos

        {

            set

            {

                m_pos = value;

                // Setting Pos moves the object at once, unlike TargetPos, which is only stored.
                transform.localPosition = m_pos;

            }

        }



        public Vector3 TargetPos

        {

            set

            {

                m_targetPos = value;

            }

        }



        // Use this for initialization

        void Start()

        {

            transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);      

            transform.DOLocalMove(m_targetPos, 0.5f).OnComplete(()=> {

                onJiuFlyFinish.Invoke(gameObject);

            });

        }



        void OnTriggerEnter2D(Collider2D collision)

        {

            // Colliders with other tags are ignored, and the flight continues.
            if (collision.tag == "Collision")

            {

                onJiuFlyTriggerEvent.Invoke(collision.gameObject, this.gameObject);

            }            

        }

    }

}
