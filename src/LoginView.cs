/*
 * Title screen behaviour. Start finds its child objects by path, plays the background music and
 * wires the buttons. The start and tutorial buttons raise startGameEvent and xinShouEvent for an
 * outside listener. Clicking a scene character sets an animator integer to 1. Update moves two
 * looping mountain layers and resets each integer to 0 once its animation state has finished, so
 * the same click can replay it. ShowXinShou controls the tutorial button together with its
 * rotating glow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using PureMVC.Core;

public class LoginView : MonoBehaviour {
	public delegate void StartGameDelegate();
	public event StartGameDelegate startGameEvent;
	
	public delegate void XinShouDelegate();
	public event XinShouDelegate xinShouEvent;
	
	private Transform m_Mountain_1;
	private Transform m_Mountain_2;

	private Transform m_Tips;

	private Transform m_Xsd;
	private Transform m_Player;
	private Transform m_SF;
	private Transform m_PangZi;

	private Animator m_HuaChuanAnimator;
	private Animator m_ShiFuAnimator;
	private Animator m_PangZiAnimator;
	private bool m_IsShiFuCurveMove;

	private Button m_XinShouBtn;
	private Transform m_Guang;

	private Button ClearSaveBtn;
	private Button m_StartGameBtn;
	
	public XinShouWindow xinShouWindow;
	
	public bool isXinShouCanRecharge;

	void Start () {
		SoundManager.instance.PlayBGM ("sfx/Music/bgm1",true);
		m_Xsd = transform.FindChild ("HuaChuan/Ship/XiaoShiDi/XiaoShiDi");
		m_Player = transform.FindChild ("HuaChuan/Ship/Player");
		m_SF = transform.FindChild ("ShiFu");
		m_PangZi = transform.FindChild ("PangZi");
		
		m_Mountain_1 = transform.FindChild ("Mountain_1");
		m_Mountain_2 = transform.FindChild ("Mountain_2");

		m_Tips = transform.FindChild ("Tips");
		
		m_Guang = transform.FindChild ("Guang");
		
		m_XinShouBtn = transform.FindChild ("XinShouBtn").GetComponent<Button> ();
		m_StartGameBtn = transform.FindChild ("StartGame").GetComponent<Button> ();
		// startGameEvent and xinShouEvent are raised directly, so a listener must subscribe before
		// the buttons are clicked.
		m_StartGameBtn.onClick.AddListener (()=>{
			startGameEvent();
		});
		
		ClearSaveBtn = transform.FindChild ("ClearSaveBtn").GetComponent<Button> ();
		ClearSaveBtn.onClick.AddListener (() => {
			PlayerPrefs.DeleteAll();
		});
		ClearSaveBtn.gameObject.SetActive (false);

		m_HuaChuanAnimator = transform.FindChild ("HuaChuan").GetComponent<Animator>();
		m_ShiFuAnimator = m_SF.GetComponent<Animator> ();
		m_PangZiAnimator = m_PangZi.GetComponent<Animator> ();

		m_Xsd.GetComponent<Button> ().onClick.AddListener (() => {
			m_HuaChuanAnimator.SetInteger ("PaiZhao", 1);
		});
		m_Player.GetComponent<Button> ().onClick.AddListener (() => {
			m_HuaChuanAnimator.SetInteger ("HuaChuan", 1);
		});
		m_SF.GetComponent<Button> ().onClick.AddListener (() => {
			m_ShiFuAnimator.SetInteger ("FlyStep", 1);
		});
		m_PangZi.GetComponent<Button> ().onClick.AddListener (() => {
			m_PangZiAnimator.SetInteger ("FlyStep",1);
		});
		
		m_XinShouBtn.onClick.AddListener (()=>{
			xinShouEvent ();
		});
		
		// The start button fades to full opacity over 1.5 seconds after a 1 second delay, and is
		// made active when the tween starts.
		m_StartGameBtn.GetComponent<Image>().DOFade (1, 1.5f).SetDelay(1).OnStart (()=>{
			m_StartGameBtn.gameObject.SetActive (true);
		});
		
		// A 3 second full turn looped forever; FastBeyond360 lets the 360 degree target rotate a
		// whole turn.
		m_Guang.DOLocalRotate (new Vector3(0, 0, 360), 3, RotateMode.FastBeyond360).SetLoops (-1);
		
		// Uses whatever value isXinShouCanRecharge holds when Start runs; later changes need a
		// call to ShowXinShou.
		ShowXinShou (isXinShouCanRecharge);
		
		gameObject.transform.FindChild ("VersionLb").GetComponent<Text> ().text = "v0.3.4.19";
		SDKManager.instance.ShowVersionView ();
	}

	public void OnTrigger(EventTriggerListener.OnTriggerType triggerType, PointerEventData eventData) {
		if (triggerType == EventTriggerListener.OnTriggerType.OnPointerClick) {
		
		}
	}


	private float m_MountainMoveSpeed = 0.5f;

	/// <summary>
	/// Each mountain moves left by 0.5 units per second. When its x reaches -2100 it jumps to 2100,
	/// so a mountain at -2100.2 reappears at 2100 and the two alternate in an endless scroll.
	/// </summary>
	void MountainMove() {
		m_Mountain_1.Translate(Vector3.left * Time.deltaTime * m_MountainMoveSpeed);
		if (m_Mountain_1.transform.position.x <= -2100) {
			m_Mountain_1.transform.position = new Vector3(2100, m_Mountain_1.transform.position.y, m_Mountain_1.transform.position.z);
		}
		m_Mountain_2.Translate (Vector3.left * Time.deltaTime * m_MountainMoveSpeed);
		if (m_Mountain_2.transform.position.x <= -2100) {
			m_Mountain_2.transform.position = new Vector3(2100,m_Mountain_2.transform.position.y,m_Mountain_2.transform.position.z);
		}
	}
	
	public void ShowXinShou(bool value){
		m_XinShouBtn.gameObject.SetActive (value);
		m_Guang.gameObject.SetActive (value);
	}

	void Update () {
		MountainMove ();
		
		// Layer 1 of the boat animator is read for the player row and layer 2 for the other boat
		// figure; the other two animators use layer 0.
		AnimatorStateInfo m_HCCurrent = m_HuaChuanAnimator.GetCurrentAnimatorStateInfo (1);
		AnimatorStateInfo m_SFCurrent = m_ShiFuAnimator.GetCurrentAnimatorStateInfo (0);
		AnimatorStateInfo m_HCXSDCurrent = m_HuaChuanAnimator.GetCurrentAnimatorStateInfo(2);
		AnimatorStateInfo m_HCPZCurrent = m_PangZiAnimator.GetCurrentAnimatorStateInfo (0);
		// The full state name and normalizedTime >= 1 together mean the clicked clip has played
		// once. Resetting the integer to 0 lets the next click set it to 1 again.
		if (m_HCCurrent.normalizedTime >= 1.0f && m_HCCurrent.IsName ("Player.PlayerHuaChuanKuai")) {
			m_HuaChuanAnimator.SetInteger ("HuaChuan", 0);
		}
		if (m_SFCurrent.normalizedTime >= 1.0f && m_SFCurrent.IsName ("Base.ShiFu_Fly_3")) {
			m_ShiFuAnimator.SetInteger("FlyStep", 0);
		}
		if (m_HCXSDCurrent.normalizedTime >= 1.0f && m_HCXSDCurrent.IsName ("XiaoShiDi.PaiZhao")) {
			m_HuaChuanAnimator.SetInteger("PaiZhao",0);
		}
		if (m_HCPZCurrent.normalizedTime >= 1.0f && m_HCPZCurrent.IsName ("Base.PangZi_Fly_2")) {
			m_PangZiAnimator.SetInteger("FlyStep",0);
		}
	}
}
