/*
 * End-of-level result screen that shows a win or lose layout. The caller sets result, content and
 * levelData before Unity calls Start. Start hides every optional button, then enables the set for
 * the outcome and swaps the return button, title and background sprites. Next, return and retry
 * are reported to the owner through OnBtnClickEvent as "next", "return" or "retry". Help and share
 * go straight to SDKManager, and the level data is passed only for the help share.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelResultWindow : NormalWindow {

	private const string PATH	    = "UI/Level/Window/LevelResult/";
	private const string NAME	    = "LevelResultWindow";
	public static string PB_PATH    = PATH + NAME;
	
	public delegate void OnBtnClickHDelegate(string status);
	public event OnBtnClickHDelegate OnBtnClickEvent;

	/// <summary>
	/// These are read once in Start, so changing them after the window has started does not redraw
	/// it.
	/// </summary>
	public bool result;
	public string content;
	public LevelData levelData;
	
	private Button NextBtn;
	private Button ReturnBtn;
	private Button RetryBtn;
	private Button HelpBtn;
	private Button ShareBtn;

	private GameObject Lose;
	private GameObject Win;

	private void Start () {
		base.Init ();
		gameObject.transform.FindChild ("ResultLb").GetComponent<Text> ().text = content;
		Lose = gameObject.transform.FindChild ("Lose").gameObject;
		Win = gameObject.transform.FindChild ("Win").gameObject;

		Lose.SetActive (false);
		Win.SetActive (false);
		ReturnBtn = gameObject.transform.FindChild ("BtnPanel/ReturnBtn").GetComponent<Button> ();
		NextBtn = gameObject.transform.FindChild ("BtnPanel/NextBtn").GetComponent<Button> ();
		RetryBtn = gameObject.transform.FindChild ("BtnPanel/RetryBtn").GetComponent<Button> ();
		HelpBtn = gameObject.transform.FindChild ("BtnPanel/HelpBtn").GetComponent<Button> ();
		ShareBtn = gameObject.transform.FindChild ("BtnPanel/ShareBtn").GetComponent<Button> ();

		// ReturnBtn is left visible in both outcomes. A win adds next and share, and a loss adds
		// retry and help.
		NextBtn.gameObject.SetActive (false);
		RetryBtn.gameObject.SetActive (false);
		HelpBtn.gameObject.SetActive (false);
		ShareBtn.gameObject.SetActive (false);
		if (result) {
			Win.SetActive(true);
			NextBtn.gameObject.SetActive (true);
			ShareBtn.gameObject.SetActive (true);
			ReturnBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> (PATH + "cgxx1");
			gameObject.transform.FindChild ("TitleImage").GetComponent<Image> ().sprite = Resources.Load<Sprite> (PATH + "cg1");
			gameObject.transform.FindChild ("Bg").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/Common/GridBg/GridBg01");
		}else{
			Lose.SetActive(true);
			RetryBtn.gameObject.SetActive (true);
			HelpBtn.gameObject.SetActive (true);
			ReturnBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> (PATH + "sbxx1");
			gameObject.transform.FindChild ("TitleImage").GetComponent<Image> ().sprite = Resources.Load<Sprite> (PATH + "sb1");
			gameObject.transform.FindChild ("Bg").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/Common/GridBg/GridBg02");
		}
		AddClick (NextBtn);
		AddClick (ReturnBtn);
		AddClick (RetryBtn);
		AddClick (HelpBtn);
		AddClick (ShareBtn);
	}

	/// <summary>
	/// One shared listener per button, which tells buttons apart by comparing references to the
	/// cached fields. It has to run after those fields are assigned in Start, or no comparison
	/// would match.
	/// </summary>
	void AddClick(Button button){
		button.onClick.AddListener (()=>{
			if(button == NextBtn){
				OnBtnClickEvent("next");
			}else if(button == ReturnBtn){
				OnBtnClickEvent("return");
			}else if(button == RetryBtn){
				OnBtnClickEvent("retry");
			}else if(button == HelpBtn){
				SDKManager.instance.Share(SDKManager.ShareType.type1,levelData);
			}else if(button == ShareBtn){
				SDKManager.instance.Share(SDKManager.ShareType.type2,null);
			}
		});
	}
	
	/// <summary>
	/// Only turns the reward object on when value is positive. Zero or negative values leave it in
	/// whatever state the prefab set.
	/// </summary>
	public void ShowReward(int value){
		if (value > 0) {
			gameObject.transform.FindChild ("Reward").gameObject.SetActive (true);
		}
	}
	public LevelResultWindow(){

	}

}
