/*
 * Moves a GameObject's PolyNavAgent endlessly between randomly picked WPoints: Start fetches the
 * agent and picks a first target, and every arrival callback picks another. StopMove halts the
 * agent and ReMove resumes wandering.
 */
using UnityEngine;
using System.Collections.Generic;
namespace LevelLogic
{
    public class CyAgent : MonoBehaviour
    {
        public List<Vector2> WPoints;
        public PolyNavAgent navAgent;
        void Start ()
        {
            navAgent = this.gameObject.GetComponent<PolyNavAgent>();
            if (WPoints != null && WPoints.Count > 0)
            {
                MoveRandom ();
            }
        }
        /// <summary>
        /// 随机移动
        /// </summary>
        private void MoveRandom ()
        {
            // Integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1,
            // and the same point can be picked twice in a row.
            navAgent.SetDestination (WPoints[Random.Range (0, WPoints.Count)], OnReached);
        }
        public void StopMove ()
        {
            navAgent.Stop ();
        }
        /// <summary>
        /// 重新开始移动
        /// </summary>
        public void ReMove ()
        {
            if (WPoints.Count > 0)
            {
                MoveRandom ();
            }
        }
        /// <summary>
        ///到达终点时随机
        /// </summary>
        /// <param name="value"></param>
        private void OnReached (bool value)
        {
            if (WPoints.Count > 0)
            {
                MoveRandom ();
            }
        }
    }
}
