/*
 * Drives a tutorial overlay that plays an Animator-based guide and then offers two choices. Start
 * finds the buttons, arrow, gold tip and cover, hides both buttons and routes their clicks to
 * OnClick. ShowBtn reveals the choice screen, and StartNewGuideAnim hides it again and clears the
 * Animator's ReStart flag. Choosing ReViewBtn sets ReStart so the animation replays, and TryBtn is
 * passed out through onBtnClickEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewGuide : MonoBehaviour
{
    Button m_tryBtn;
    Button m_reViewBtn;
    GameObject m_Arrow;
    GameObject m_GoldTip;
    GameObject m_Cover;

    public delegate void OnBtnClickDelegate(GameObject go);
    public OnBtnClickDelegate onBtnClickEvent;
    private Animator m_NewGuideAnimator;

    public delegate void OnEventHandler(GameObject go);
    public event OnEventHandler onClickHandler;

    AnimatorStateInfo currentGuideStage;
    void Start()
    {
        m_tryBtn = transform.FindChild("TryBtn").GetComponent<Button>();
        m_reViewBtn = transform.FindChild("ReViewBtn").GetComponent<Button>();



        m_Cover = transform.FindChild("Cover").gameObject;
        m_Arrow = transform.FindChild("Arrow2").gameObject;
        m_GoldTip = transform.FindChild("GoldTip2").gameObject;

        m_NewGuideAnimator = transform.GetComponent<Animator>();

        m_tryBtn.gameObject.SetActive(false);
        m_reViewBtn.gameObject.SetActive(false);
        m_reViewBtn.onClick.AddListener(() =>
        {
            OnClick(m_reViewBtn.gameObject);
        });

        
        m_tryBtn.onClick.AddListener(() =>
        {
            OnClick(m_tryBtn.gameObject);
        });
    }

    /// <summary>
    /// Both this and StartNewGuideAnim rely on fields assigned in Start, so they must not be called
    /// before Start has run.
    /// </summary>
    public void ShowBtn()
    {
        m_Arrow.SetActive(true);
        m_GoldTip.SetActive(true);
        m_tryBtn.gameObject.SetActive(true);
        m_reViewBtn.gameObject.SetActive(true);
        m_Cover.SetActive(true);
    }

    public void StartNewGuideAnim()
    {
        m_tryBtn.gameObject.SetActive(false);
        m_reViewBtn.gameObject.SetActive(false);
        m_Cover.SetActive(false);
        m_Arrow.SetActive(false);
        m_GoldTip.SetActive(false);
        // Clearing ReStart lets a later ReViewBtn click set it to true again.
        m_NewGuideAnimator.SetBool("ReStart", false);
    }

    void OnClick(GameObject sender)
    {
        // Dispatch depends on the GameObject names matching these literals exactly; any other name
        // does nothing.
        switch (sender.name)
        {
            case "ReViewBtn":
                m_NewGuideAnimator.SetBool("ReStart", true);
                break;
            case "TryBtn":
                onBtnClickEvent(m_tryBtn.gameObject);
                break;
        }

       
    }


    void Update()
    {

    }
}
