/*
 * A stage must handle a clicked object and judge a drag from the list of objects it collided with.
 */
using System.Collections.Generic;

public interface IStage
{
    void OnPointerClick(UnityEngine.GameObject target);
    bool OnItemDragEnded(List<UnityEngine.GameObject> colliderList,UnityEngine.GameObject dragTarget);
}
