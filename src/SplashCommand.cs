/*
 * Opens and closes the splash screen. The enter notification registers the exit command and the
 * splash mediator, and the exit notification unregisters both, so the exit command exists only
 * while the splash is up.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 视图所用到的命令。
/// </summary>
public class SplashCommand : SimpleCommand
{
    public const string ENTER_SPLASH_VIEW_N = "ENTER_SPLASH_VIEW_N";
    public const string EXIT_SPLASH_VIEW_N = "EXIT_SPLASH_VIEW_N";

    public SplashCommand() : base(){ }

    public override void Execute(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;

        if (name == ENTER_SPLASH_VIEW_N)
        {
            Facade.RegisterCommand(EXIT_SPLASH_VIEW_N, typeof(SplashCommand));

            Facade.RegisterMediator(new SplashViewMediator());
        }
        else if (name == EXIT_SPLASH_VIEW_N)
        {
            // Removing the mediator triggers its OnRemove, which destroys the splash view.
            Facade.RemoveCommand(EXIT_SPLASH_VIEW_N);

            Facade.RemoveMediator(SplashViewMediator.MEDIATOR_NAME);
        }
    }
}
