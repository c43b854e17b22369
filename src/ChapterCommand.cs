/*
 * Handles entering and leaving the chapter screen. Entering registers the follow-up commands and a
 * ChapterViewMediator built around an optional LevelVO; leaving removes the exit command and the
 * mediator registered under that name.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// 关卡界面
/// </summary>
public class ChapterCommand : SimpleCommand
{

    public const string ENTER_CHAPTER_VIEW_N = "ENTER_CHAPTER_VIEW_N";
    public const string EXIT_CHAPTER_VIEW_N = "EXIT_CHAPTER_VIEW_N";

    public ChapterCommand()
    {

    }

    public override void Execute(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;

        if (name == ENTER_CHAPTER_VIEW_N)
        {

            LevelVO levelVO = null;

            if (body != null)
            {
                // A body that is not a LevelVO leaves levelVO null, the same as having no body.
                levelVO = (body as LevelVO);
            }

            Facade.RegisterCommand("ENTER_LEVEL_VIEW_N", typeof(LevelCommand));
            // This class also handles the exit notification, and handling it unregisters that
            // command again.
            Facade.RegisterCommand(ChapterCommand.EXIT_CHAPTER_VIEW_N, typeof(ChapterCommand));

            ChapterViewMediator chapterViewMediator = new ChapterViewMediator(levelVO);
            Facade.RegisterMediator(chapterViewMediator);
        }
        else if (name == EXIT_CHAPTER_VIEW_N)
        {
            Facade.RemoveCommand(ChapterCommand.EXIT_CHAPTER_VIEW_N);
            Facade.RemoveMediator("ChapterViewMediator");
        }
    }
}
