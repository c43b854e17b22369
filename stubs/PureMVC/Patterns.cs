// Stand-in for PureMVC (not served): the Facade singleton and the notifier, mediator, proxy and
// command bases the scripts derive from. The Facade hands its work to PureMVC.Core.
using System;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    /// <summary>
    /// PureMVC's Facade also removes and checks proxies, retrieves mediators, checks commands and
    /// exposes NotifyObservers; only the members below exist here.
    /// </summary>
    public class Facade : IFacade
    {
        private static Facade instance;

        private readonly Model model = new Model();
        private readonly View view = new View();
        private readonly Controller controller;

        private Facade()
        {
            controller = new Controller(view);
        }

        public static IFacade Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Facade();
                }
                return instance;
            }
        }

        // Engine hook: the next access makes a fresh facade.
        internal static void Reset()
        {
            instance = null;
        }

        public void RegisterProxy(IProxy proxy)
        {
            model.RegisterProxy(proxy);
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            return model.RetrieveProxy(proxyName);
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            controller.RegisterCommand(notificationName, commandType);
        }

        public void RemoveCommand(string notificationName)
        {
            controller.RemoveCommand(notificationName);
        }

        public void RegisterMediator(IMediator mediator)
        {
            view.RegisterMediator(mediator);
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            return view.RemoveMediator(mediatorName);
        }

        public bool HasMediator(string mediatorName)
        {
            return view.HasMediator(mediatorName);
        }

        public void SendNotification(string name, object body = null, string type = null)
        {
            view.NotifyObservers(new Notification(name, body, type));
        }
    }

    internal sealed class Notification : INotification
    {
        public Notification(string name, object body, string type)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; }
        public object Body { get; }
        public string Type { get; }
    }

    // One listener of a notification name; context tells whose it is, for removal.
    internal sealed class Observer
    {
        internal readonly Action<INotification> notify;
        internal readonly object context;

        internal Observer(Action<INotification> notify, object context)
        {
            this.notify = notify;
            this.context = context;
        }
    }

    public class Notifier : INotifier
    {
        public IFacade Facade
        {
            get { return global::PureMVC.Patterns.Facade.Instance; }
        }

        public void SendNotification(string name, object body = null, string type = null)
        {
            Facade.SendNotification(name, body, type);
        }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }

    public class Mediator : Notifier, IMediator
    {
        public Mediator(string mediatorName, object viewComponent = null)
        {
            MediatorName = mediatorName;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; }

        public object ViewComponent { get; set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class Proxy : Notifier, IProxy
    {
        /// <summary>
        /// The data is kept but never exposed, unlike PureMVC's Proxy, which offers it through a
        /// settable Data property.
        /// </summary>
        private object data;

        public Proxy(string proxyName, object data = null)
        {
            ProxyName = proxyName;
            this.data = data;
        }

        public string ProxyName { get; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
