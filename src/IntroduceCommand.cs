/*
 * Handles entering and leaving the introduce screen. The enter notification's body string is
 * passed on as the mediator's origin, and the exit notification is registered only while the
 * screen is open.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class IntroduceCommand : SimpleCommand
{
    /// <summary>
    /// Notifications：ENTER_INTRODUCE_VIEW_N
    /// </summary>
    public const string ENTER_INTRODUCE_VIEW_N = "ENTER_INTRODUCE_VIEW_N";
    /// <summary>
    /// Notifications：EXIT_INTRODUCE_VIEW_N
    /// </summary>
    public const string EXIT_INTRODUCE_VIEW_N = "EXIT_INTRODUCE_VIEW_N";
    public override void Execute(INotification notification)
    {
        string type = notification.Name;
        object body = notification.Body;
        if (type == ENTER_INTRODUCE_VIEW_N)
        {
            Facade.RegisterCommand(EXIT_INTRODUCE_VIEW_N, typeof(IntroduceCommand));
            // A non-string body becomes null here, so the mediator treats it as not "FromChapter".
            Facade.RegisterMediator(new IntroduceViewMediator(body as string));
         
        }
        else if (type == EXIT_INTRODUCE_VIEW_N)
        {
            // Only the exit command is removed; ENTER_INTRODUCE_VIEW_N stays registered so the
            // screen can be opened again.
            Facade.RemoveCommand(EXIT_INTRODUCE_VIEW_N);
            Facade.RemoveMediator(IntroduceViewMediator.MEDIATOR_NAME);
        }
    }
}
