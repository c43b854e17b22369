/*
 * Handles the backpack open and close notifications: opening registers a BackpackViewMediator on
 * the RectTransform carried in the body and registers this command for closing; closing removes
 * both and empties the BackpackProxy.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BackpackCommand : SimpleCommand
{
	public const string OPEN_BACKPACK_VIEW_N = "OPEN_BACKPACK_VIEW_N";

	public const string CLOSE_BACKPACK_VIEW_N = "CLOSE_BACKPACK_VIEW_N";

	public override void Execute (INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;

		if (name == OPEN_BACKPACK_VIEW_N) {

			this.Facade.RegisterCommand (CLOSE_BACKPACK_VIEW_N, typeof(BackpackCommand));
			this.Facade.RegisterMediator (new BackpackViewMediator (body as RectTransform));

			return;
		}

		if (name == CLOSE_BACKPACK_VIEW_N) {

			this.Facade.RemoveCommand (CLOSE_BACKPACK_VIEW_N);
			// Removal is by name, so this string must match the name the mediator registered
			// under.
			this.Facade.RemoveMediator ("BackpackViewMediator");

			var backpackProxy = this.Facade.RetrieveProxy (BackpackProxy.PROXY_NAME) as BackpackProxy;
			backpackProxy.Clear ();
		}
	}
}
