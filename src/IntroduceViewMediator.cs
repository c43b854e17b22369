/*
 * Mediates the introduce screen and remembers where it was opened from. "FromChapter" hides the
 * thank-you page and returns to the chapter screen on start. Any other origin shows that page and
 * goes to the login screen.
 */
using UnityEngine;
using PureMVC.Patterns;

public class IntroduceViewMediator : Mediator
{
    /// <summary>
    /// Mediator's NAME
    /// </summary>
    public const string MEDIATOR_NAME = "IntroduceViewMediator";

    public string from;

    public IntroduceViewMediator(string from = "") : base(MEDIATOR_NAME)
    {
        this.from = from;
        Debug.Log(from);
        view = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Introduce/IntroduceView"), DisplayManager.canvas.transform,true).AddComponent<IntroduceView>();
        // Only the exact string "FromChapter" counts; null or an empty string both take the
        // thank-you path.
        if (this.from == "FromChapter")
        {
            view.ShowThankYou = false;
        }
        else
        {
            view.ShowThankYou = true;
        }
    }


    void StartGameEvent()
    {
        // The exit notification is sent first so this mediator and its view are removed before the
        // next screen is entered.
        SendNotification("EXIT_INTRODUCE_VIEW_N");
        if (from == "FromChapter")
        {
            SendNotification("ENTER_CHAPTER_VIEW_N");
        }
        else
        {
            SendNotification("ENTER_LOGIN_VIEW_N");
        }
     

    }

    public override void OnRegister()
    {

        // Subscription happens in OnRegister because the view already exists from the constructor.
        view.startGameEvent += StartGameEvent;
    }
    public override void OnRemove()
    {
        Object.Destroy(view.gameObject);
    }

    IntroduceView view
    {
        get { return (ViewComponent as IntroduceView); }
        set { ViewComponent = value; }
    }

}
