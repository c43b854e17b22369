// Stand-in for PureMVC (not served): the model (proxies), view (mediators and observers) and
// controller (commands) that the Facade delegates to.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
    /// <summary>
    /// Only registering and retrieving proxies exist here, while PureMVC's Model can also remove a
    /// proxy, which calls its OnRemove, and can tell whether a name is registered.
    /// </summary>
    internal class Model
    {
        private readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();

        internal void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        internal IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            proxies.TryGetValue(proxyName, out proxy);
            return proxy;
        }
    }

    /// <summary>
    /// PureMVC's View can also retrieve a registered mediator by name; this stub can only register,
    /// remove and check mediators.
    /// </summary>
    internal class View
    {
        private readonly Dictionary<string, List<Observer>> observers = new Dictionary<string, List<Observer>>();
        private readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();

        internal void RegisterObserver(string notificationName, Observer observer)
        {
            List<Observer> list;
            if (!observers.TryGetValue(notificationName, out list))
            {
                list = new List<Observer>();
                observers[notificationName] = list;
            }
            list.Add(observer);
        }

        internal void RemoveObserver(string notificationName, object context)
        {
            List<Observer> list;
            if (!observers.TryGetValue(notificationName, out list))
            {
                return;
            }
            int index = list.FindIndex(o => o.context == context);
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            if (list.Count == 0)
            {
                observers.Remove(notificationName);
            }
        }

        // Observers run in registration order from a copy, so they may register and remove
        // observers while the notification goes round.
        internal void NotifyObservers(INotification notification)
        {
            List<Observer> list;
            if (!observers.TryGetValue(notification.Name, out list))
            {
                return;
            }
            foreach (Observer observer in list.ToArray())
            {
                observer.notify(notification);
            }
        }

        internal void RegisterMediator(IMediator mediator)
        {
            if (mediators.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            mediators[mediator.MediatorName] = mediator;
            foreach (string interest in mediator.ListNotificationInterests())
            {
                RegisterObserver(interest, new Observer(mediator.HandleNotification, mediator));
            }
            mediator.OnRegister();
        }

        internal IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!mediators.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            foreach (string interest in mediator.ListNotificationInterests())
            {
                RemoveObserver(interest, mediator);
            }
            mediators.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }

        internal bool HasMediator(string mediatorName)
        {
            return mediators.ContainsKey(mediatorName);
        }
    }

    /// <summary>
    /// Unlike PureMVC's Controller, there is no way here to ask whether a command is registered for
    /// a name.
    /// </summary>
    internal class Controller
    {
        private readonly View view;
        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        internal Controller(View view)
        {
            this.view = view;
        }

        // A new command object for every notification.
        private void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!commands.TryGetValue(notification.Name, out commandType))
            {
                return;
            }
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(notification);
        }

        internal void RegisterCommand(string notificationName, Type commandType)
        {
            if (!commands.ContainsKey(notificationName))
            {
                view.RegisterObserver(notificationName, new Observer(ExecuteCommand, this));
            }
            commands[notificationName] = commandType;
        }

        internal void RemoveCommand(string notificationName)
        {
            if (commands.Remove(notificationName))
            {
                view.RemoveObserver(notificationName, this);
            }
        }
    }
}
