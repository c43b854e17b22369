/*
 * Handles both login notifications. Enter tells StorageProxy to enter login, then registers this
 * same class for the exit notification and adds LoginViewMediator. Exit undoes those two
 * registrations by name.
 */
using PureMVC.Core;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// A simple <c>Command</c> for entering and leaving the login view.
/// </summary>
public class LoginCommand: SimpleCommand, ICommand
{
	public const string ENTER_LOGIN_VIEW_N = "ENTER_LOGIN_VIEW_N";
	public const string EXIT_LOGIN_VIEW_N = "EXIT_LOGIN_VIEW_N";
	
	
	override public void Execute(INotification notification)
	{
		var name = notification.Name;
		var body = notification.Body;
		
		if (name == ENTER_LOGIN_VIEW_N) {
			var storageProxy = Facade.RetrieveProxy ("StorageProxy") as StorageProxy;
			storageProxy.EnterLogin ();
			
			// The exit command is registered only while the login view is up, so EXIT_LOGIN_VIEW_N
			// does nothing before an enter notification has been handled.
			Facade.RegisterCommand (EXIT_LOGIN_VIEW_N,typeof(LoginCommand));
			Facade.RegisterMediator (new LoginViewMediator ());
		} else if (name == EXIT_LOGIN_VIEW_N) {
			Facade.RemoveCommand (EXIT_LOGIN_VIEW_N);
			Facade.RemoveMediator ("LoginViewMediator");
		}
	}
}
