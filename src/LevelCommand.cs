/*
 * Builds and tears down the level screen. Entering clears windows, memory and tips, registers the
 * exit and backpack commands, stores the chosen level in LevelProxy and creates LevelViewMediator.
 * Exiting clears windows, sound and the banner, closes the backpack and removes the mediator. It
 * then routes on the body string "retry", "next", "return" or "jump" to the level, chapter or
 * login screen. Any other body only tears the level screen down and enters no other screen.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using UnityEngine.Events;
using GameLib;
/// <summary>
/// LevelCommand
/// </summary>
public class LevelCommand : SimpleCommand
{
    /// <summary>
    /// Notifications：ENTER_LEVEL_VIEW_N
    /// </summary>
    public const string ENTER_LEVEL_VIEW_N = "ENTER_LEVEL_VIEW_N";
    /// <summary>
    /// Notifications：EXIT_LEVEL_VIEW_N
    /// </summary>
    public const string EXIT_LEVEL_VIEW_N = "EXIT_LEVEL_VIEW_N";
    /// <summary>
    /// 没有下一关
    /// </summary>
    public const string NO_NEXT_LEVEL_N = "NO_NEXT_LEVEL_N";

    public override void Execute(INotification notification)
    {

        var type = notification.Name;
        object body = notification.Body;

        if (type == ENTER_LEVEL_VIEW_N)
        {
            // Windows, memory and level tooltips are cleared before the new level is registered,
            // so nothing from the previous screen stays.
            WindowManager.instance.Clear();
            Util.ClearMemory();
            ToolTip.Instance.RemoveAllTipsByLevel();
            Facade.RegisterCommand(EXIT_LEVEL_VIEW_N, typeof(LevelCommand));
            Facade.RegisterCommand("OPEN_BACKPACK_VIEW_N", typeof(BackpackCommand));
            (Facade.RetrieveProxy("LevelProxy") as LevelProxy).curLevelVO = body as LevelVO;
            // The mediator is created after curLevelVO is set above, so it can read the chosen
            // level.
            Facade.RegisterMediator(new LevelViewMediator());
     
        }
        else if (type == EXIT_LEVEL_VIEW_N)
        {
            WindowManager.instance.Clear();
            SoundManager.instance.ClearAllSound();
            SDKManager.instance.HideBannerView();
         
             SendNotification("CLOSE_BACKPACK_VIEW_N");
             // Removing the exit command means only the next ENTER_LEVEL_VIEW_N registers it
             // again.
             Facade.RemoveCommand(EXIT_LEVEL_VIEW_N);
             Facade.RemoveMediator(LevelViewMediator.MEDIATOR_NAME);

            string bodyType = body as string;
            var curLevelVO = (Facade.RetrieveProxy("LevelProxy") as LevelProxy).curLevelVO;
            // The next level is read before any branch runs. In the jump branch that is also
            // before JumpLevel marks the current level finished.
            var nextLevelVO = (Facade.RetrieveProxy("LevelProxy") as LevelProxy).NextLevelVO();
            if (bodyType == "retry")
            {
                // Retry restarts normal and guide levels alike; any other type enters nothing.
                if (curLevelVO.levelData.type == "normal")
                {
                    SendNotification(ENTER_LEVEL_VIEW_N, curLevelVO);
                }
                else if (curLevelVO.levelData.type == "guide")
                {
                    SendNotification(ENTER_LEVEL_VIEW_N, curLevelVO);
                }
              
            }
            else if (bodyType == "next")
            {
                // A guide level always returns to the chapter screen with no level body, so no
                // info window opens.
                if (curLevelVO.levelData.type == "guide")
                {
                    SendNotification("ENTER_CHAPTER_VIEW_N");
                }
                else if (nextLevelVO!=null)
                {
                    // Passing the next level makes the chapter screen open its info window at
                    // once.
                    SendNotification("ENTER_CHAPTER_VIEW_N", nextLevelVO);
                }
                else
                {
                    // With no next level the game goes to login and then announces
                    // NO_NEXT_LEVEL_N.
                    SendNotification("ENTER_LOGIN_VIEW_N");
                    SendNotification(NO_NEXT_LEVEL_N);
                }

             

            }
            else if (bodyType == "return")
            {
                if (curLevelVO.levelData.type == "guide")
                {
                    // Returning from a guide level reaches the chapter screen only once the guide
                    // is finished; otherwise it goes back to login.
                    if (curLevelVO.isFinish)
                    {
                        SendNotification("ENTER_CHAPTER_VIEW_N");
                    }
                    else
                    {
                        SendNotification("ENTER_LOGIN_VIEW_N");
                    }
                }
                else
                {
                    SendNotification("ENTER_CHAPTER_VIEW_N");
                }
                
            }
            else if(bodyType=="jump")
            {
                (Facade.RetrieveProxy("LevelProxy") as LevelProxy).JumpLevel();
                // JumpLevel above has already marked the current level finished and saved; the
                // routing below matches the "next" branch.
                if (curLevelVO.levelData.type == "guide")
                {
                    SendNotification("ENTER_CHAPTER_VIEW_N");
                }
                else if (nextLevelVO!=null)
                {
                    SendNotification("ENTER_CHAPTER_VIEW_N", nextLevelVO);
                }
                else
                {
                    SendNotification("ENTER_LOGIN_VIEW_N");
                    SendNotification(NO_NEXT_LEVEL_N);
                }


            }
        }
    }
}
