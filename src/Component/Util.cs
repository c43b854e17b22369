/*
 * Helpers for fitting UI content to a target size.
 */
using UnityEngine;

namespace Component
{
    public class Util
    {
        /// <summary>
        /// Returns the factor that scales the rect's longer side to size. For example, a sizeDelta
        /// of 200x100 with size 50 gives 0.25. A zero longer side gives an infinite float.
        /// </summary>
        public static float AdapterSize(RectTransform ts, float size)
        {
            Vector2 sizeDelta = ts.sizeDelta;
            float scale = 1;
            if (sizeDelta.x >= sizeDelta.y)
            {
                scale = size / sizeDelta.x;
            }
            else
            {
                scale = size / sizeDelta.y;
            }
            return scale;
        }



        public static void CreateItemSprite(ItemVO itemVO)
        {
        }
    }
}
