/*
 * Handles entering and leaving the init stage. Entering registers this command for the exit
 * notification and creates the InitViewMediator. Exiting unregisters both notifications, removes
 * the mediator, registers StorageProxy and moves on to the splash screen.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class InitCommand : SimpleCommand
{
    public const string ENTER_INIT_VIEW_N = "ENTER_INIT_VIEW_N";

    public const string EXIT_INIT_VIEW_N = "EXIT_INIT_VIEW_N";

    public override void Execute(INotification notification)
    {
        string type = notification.Name;
        object body = notification.Body;
        if (type == ENTER_INIT_VIEW_N)
        {
            // The exit notification is registered here, so EXIT_INIT_VIEW_N reaches this command
            // only after ENTER_INIT_VIEW_N has run.
            Facade.RegisterCommand(EXIT_INIT_VIEW_N, typeof(InitCommand));
            Facade.RegisterMediator(new InitViewMediator());


        }
        else if (type == EXIT_INIT_VIEW_N)
        {
            Facade.RemoveCommand(ENTER_INIT_VIEW_N);
            Facade.RemoveCommand(EXIT_INIT_VIEW_N);
            Facade.RemoveMediator(InitViewMediator.M_NAME);

            Facade.RegisterProxy(new StorageProxy());


            SendNotification("ENTER_SPLASH_VIEW_N");
        }
    }
}
