/*
 * This is the contract each stage implements, so that L000008 can forward clicks and drag ends to
 * the active stage.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace L000008Stage
{
    /// <summary>
    /// 封装舞台的声明周期，避免每次都是用Active,stage这种生硬的逻辑。
    /// </summary>
    public interface IStage
    {
        void OnPointerClick(GameObject target);

        bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget);
    }
}
