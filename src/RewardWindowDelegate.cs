/*
 * Declares onReward, the callback RewardWindow uses to hand over its reward item.
 */
using UnityEngine;

public class RewardWindowDelegate
{

    public delegate void onReward(ItemVO itemVO, GameObject rewardItem);

    public RewardWindowDelegate()
    {
    }
}
