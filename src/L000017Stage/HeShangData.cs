/*
 * Plain data record holding two ints, a Color and two bools, each set once by the constructor;
 * nothing in this class reads or changes them afterwards.
 */
using UnityEngine;
using L000017Stage;

namespace L000017Stage
{
    public class HeShangData
    {
        public int JiaoYinIndex;
        public Color NeiYiColor;
        public bool IsBad;
        public bool IsHaveXiangLian;
        public int HeiYingIndex;
        public HeShangData(int jiaoyinIndex, Color neiYiColor, bool isBad, bool isHaveXiangLian, int heiyingIndex)
        {
            JiaoYinIndex = jiaoyinIndex;
            // Rebuilds the Color from its four channels; Color is a struct, so this stores the
            // same value plain assignment would.
            NeiYiColor = new Color(neiYiColor.r, neiYiColor.g, neiYiColor.b, neiYiColor.a);
            IsBad = isBad;
            IsHaveXiangLian = isHaveXiangLian;
            HeiYingIndex = heiyingIndex;
        }
    }
}
