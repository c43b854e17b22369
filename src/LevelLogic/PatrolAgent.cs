/*
 * Drives a PolyNavAgent around a looping list of points. It reports trigger hits with colliders
 * tagged Collision through onTriggerEnterEvent.
 */
using UnityEngine;

namespace LevelLogic
{
    public class PatrolAgent : MonoBehaviour
    {
        public Vector2[] patrolPointList;
        int patrolCount;
        public PolyNavAgent navAgent;
        public float maxSpeed = 3.5F;
        bool allowMove = true;

        public delegate void OnTriggerEnterDelegate(GameObject gameObject, GameObject collisionObject);
        public event OnTriggerEnterDelegate onTriggerEnterEvent;

        /// <summary>
        /// maxSpeed and patrolPointList are read here, so callers set them right after
        /// AddComponent, before Start runs.
        /// </summary>
        void Start()
        {
            navAgent = this.gameObject.GetComponent<PolyNavAgent>();

            navAgent.maxSpeed = maxSpeed;

            if (patrolPointList != null)
            {
                StartPatrol();
            }
        }

        public void StopMove()
        {
            // With allowMove false, a later arrival callback issues no new destination, and
            // nothing in this class sets the flag back.
            allowMove = false;
            navAgent.Stop();
        }

        public void StartPatrol()
        {
            // An empty list starts no movement.
            if (patrolPointList.Length > 0)
            {
                StartOneMove();
            }
        }

        private void StartOneMove()
        {
            if (allowMove)
                navAgent.SetDestination(patrolPointList[patrolCount], OnReached);
        }

        private void OnReached(bool value)
        {
            // Example with 4 points: the index goes 0, 1, 2, 3, then wraps back to 0.
            patrolCount++;

            if (patrolCount >= patrolPointList.Length)
            {
                patrolCount = 0;
            }

            StartOneMove();
        }

        //碰撞检测  
        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.gameObject.tag == "Collision")
            {
                onTriggerEnterEvent(this.gameObject, collision.gameObject);
            }
        }
    }
}
