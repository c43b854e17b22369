/*
 * Plain data for one player's saved progress: money, share and loss counters, identity, per-level
 * records and a list of recharge strings. Both timestamps start at -1, and each LevelSaveData
 * starts with three hint slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GameSaveData
{
    public int money = 0;
    public bool isStepToLogin = false;
    public int dayShareCount = 0;
    public int lostCount = 0;
    public string userId = string.Empty;
    public string userName = string.Empty;
    public List<LevelSaveData> levelList = new List<LevelSaveData>();
    public int createTime = -1;
    public int lastShareTimestamp = -1;
    public List<string> rechargeList = new List<string>();
}

[System.Serializable]
public class LevelSaveData
{
    public string id;
    public bool isFinish;
    public int[] hintArr = new int[3];
}
