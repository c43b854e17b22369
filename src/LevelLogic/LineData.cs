/*
 * Keeps a queue of Passer children, with the passer in slot i at passerPosList[i] and Order
 * -(i+1), so the front is -1. Joining appends or inserts. Leaving takes the front passer once
 * LeaveRowCheckHandler agrees.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LevelLogic
{
    public class LineData : MonoBehaviour 
    {
        //队列显示名称
        public string LineName;
        //队列同过的人数上限
        public int Max;
        //人物缓存队列
        public GameObject PasserCache;
        /// <summary>
        /// Both handlers are invoked without a null check, so each must be set before an insert or
        /// a leave reaches it.
        /// </summary>
        public delegate bool PasserChangeCheckDelegate(Passer passer,GameObject row);
		public PasserChangeCheckDelegate LeaveRowCheckHandler;
		public PasserChangeCheckDelegate InsertRowCheckHandler;

        //通过队列的人员
        public List<Passer> PasserList = new List<Passer>();

        //队列中人坐标集合
        private Vector3[] _passerPosList;

        //队列中人坐标集合public
        public Vector3[] passerPosList
        {
            set
            {
                _passerPosList = value;
            }
            get
            {
                return _passerPosList;
            }
        }

		//插入某人的前面，value==0或者value==PasserList.Count就是直接附加
		public void JoinTheLine(Passer passer,int order = 0)
        {
            int num = transform.GetComponentsInChildren<Passer>().Length;//排到人数
            // The queue takes up to Max people; a null passer (an empty cache) joins no one.
            if ( passer != null && num < Max )
            {
                passer.transform.SetParent(this.transform);

                // An insert uses a negative order. With three queued, order -2 gives o = 2: the
                // passers at indexes 1 and 2 move to slots 2 and 3 with Orders -3 and -4, and the
                // newcomer takes slot 1 with Order -2. A positive order matches neither branch, so
                // the passer is reparented but not listed.
                int o = -1*order;
                if (o == 0 || o == num)
                {
                    // Appending uses slot num, so passerPosList needs at least Max entries.
                    passer.GetComponent<Passer>().Pos = passerPosList[num];
                    passer.GetComponent<Passer>().Order = -1 * (num + 1);


                    //加入通关人员队列
                    PasserList.Add(passer);
                }
                else if (o > 0) 
                {
					//插入人群中
					InsertRowCheckHandler(PasserList[o-1],gameObject);
					for (int i = o-1; i < PasserList.Count; i++) 
					{
						// Pos is set before Order because the Pos setter drops z to 0 and the
						// Order setter rebuilds z.
						PasserList [i].Pos = passerPosList [i + 1];
						PasserList [i].Order = PasserList[i].Order-1;
					}
					passer.GetComponent<Passer>().Pos = passerPosList[o-1];
					passer.GetComponent<Passer>().Order = order;

					PasserList.Insert(o-1,passer);
                }
            }
        }

        //离开队列
        public void LeaveTheLine()
        {
            Passer first = null;
            if (PasserList.Count > 0)
            {
                first = PasserList[0];
                bool passerBelongPasserCacheTest = false;
				var passerChange = LeaveRowCheckHandler(first,gameObject);
				if (passerChange == true) 
				{
					foreach (var passer in PasserCache.GetComponentsInChildren<Passer>())
					{
						if (passer==first)
						{
							passerBelongPasserCacheTest = true;
							break;
						}
					}
					if (passerBelongPasserCacheTest == true)
					{
						// The leaver's object goes, and the rest move forward one slot.
						Destroy(first.gameObject);
						UpdatePlayerLeave(first);
					}
					else
					{
						// The front passer moves under PasserCache with Order 0 at the cache
						// origin, and each one behind steps up a slot, for example from Order -2
						// to -1.
						PasserList[0].transform.SetParent(PasserCache.transform);
						PasserList[0].GetComponent<Passer>().Order = 0;
						PasserList[0].GetComponent<Passer>().Pos = new Vector3(0, 0);

						PasserList.RemoveAt(0);
						for (int i = 0; i < PasserList.Count; i++)
						{
							PasserList[i].Pos = passerPosList[i];
							PasserList[i].Order = PasserList[i].Order + 1;
						}
					}
				}
            }
        }

        //player队列前一个人员离开，刷新队列
        public void UpdatePlayerLeave(Passer player)
        {
            player.transform.SetParent(this.transform.parent);

            PasserList.Remove(player);
            for (int i = 0; i < PasserList.Count; i++)
            {
                PasserList[i].Pos = passerPosList[i];
                // Orders are rebuilt from list position rather than shifted, so they come out -1,
                // -2 and onward with no gaps.
                PasserList[i].Order = -1*(i + 1);
            }
        }
    }
}
