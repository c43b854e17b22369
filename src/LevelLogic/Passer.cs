/*
 * Holds a queue member's slot position and Order and writes both into its local position: x and y
 * come from Pos, and z comes from Order.
 */
using UnityEngine;

namespace LevelLogic
{
    public class Passer : MonoBehaviour
    {
        private string _name;
        private int _order;
        private Vector3 _pos;

        //是否是男生
        public bool IsMan = false;
        //是否大妈
        public bool IsDaMa = false;

        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        //队列中的序号
        public int Order
        {
            // Rebuilds the local position from the stored Pos, so a later Pos assignment resets z
            // to 0 until Order is set again.
            set
            {
                _order = value;
                this.gameObject.transform.localPosition = new Vector3(_pos.x,_pos.y,_order);
            }
            get { return _order; }
        }

        //场景中的位置
        public Vector3 Pos
        {
            set 
            {
                _pos = value;
                this.gameObject.transform.localPosition = new Vector3(_pos.x, _pos.y);
            }
            get { return _pos; }
        }
    }
}
