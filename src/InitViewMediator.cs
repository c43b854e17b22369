/*
 * Attaches an InitView to the scene's "GameManager" object. When that view reports that every
 * manager has started, it runs the SDK version check and sends EXIT_INIT_VIEW_N.
 */
using UnityEngine;
using PureMVC.Patterns;

public class InitViewMediator : Mediator
{
    public const string M_NAME = "InitViewMediator";

    public InitViewMediator() : base(M_NAME)
    {
        view = GameObject.Find("GameManager").AddComponent<InitView>();

    }
    InitView view
    {
        get { return (ViewComponent as InitView); }
        set { ViewComponent = value; }
    }
    public override void OnRegister()
    {
        view.onInitEvent += OnInitEvent;
    }

    public override void OnRemove()
    {

        // Only the InitView component is destroyed; the GameManager object and the managers added
        // to it stay.
        GameObject.Destroy(view);

    }
    void OnInitEvent()
    {
        SDKManager.instance.VersionCheck();
        Facade.SendNotification(InitCommand.EXIT_INIT_VIEW_N);
    }

}
