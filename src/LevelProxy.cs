/*
 * Holds the level being played and the actions on it. The next level is looked up by id in the
 * current level's dictionary. Unlocking a hint or skipping a level changes the current level and
 * saves game data through StorageProxy.
 */
using UnityEngine;
using PureMVC.Patterns;

public class LevelProxy : Proxy
{
    public const string PROXY_NAME = "LevelProxy";

    public LevelVO curLevelVO;

    public LevelProxy() :base(PROXY_NAME)
    {
       
    }

    public LevelVO NextLevelVO()
    {
        LevelVO nextLevelVO = null;

        // "-1" marks the last level, so the method returns null; the chapter flow then sends the
        // player to login.
        if (curLevelVO.levelData.nextLevelId != "-1")
        {
            nextLevelVO = curLevelVO.levelVODic[curLevelVO.levelData.nextLevelId];

        }
        return nextLevelVO;
       
    }

    public void UnLockHint(int index)
    {
        // Slot index is set to 1 to mark that hint unlocked; the index must be within hintArr.
        curLevelVO.hintArr[index] = 1;
        (Facade.RetrieveProxy("StorageProxy") as StorageProxy).SaveGameData();
    }

    public void JumpLevel()
    {
        curLevelVO.isFinish = true;
        (Facade.RetrieveProxy("StorageProxy") as StorageProxy).SaveGameData();
    }


}
