/*
 * Hint window for a level with three hint tabs and a message panel that shows either the selected
 * hint's text or its unlock buttons. Tab state comes from levelVO.hintArr, where 0 means the hint
 * is locked. Start wires the tab and button listeners and then calls UpdateView. UpdateView
 * refreshes all three tabs and the panel for the remembered tab index. MoneyBtn and HelpBtn do not
 * unlock anything here; they raise onBtnClickEvent with the button name and current tab so a
 * listener can handle the unlock and then call UpdateView again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PureMVC.Core;

public class LevelHintWindow : NormalWindow {
	
	private const string PATH	    = "UI/Level/Window/LevelHint/";
	private const string NAME	    = "LevelHintWindow";
	
	public static string PB_PATH    = PATH + NAME;

	public LevelVO levelVO;
	
	public delegate void OnBtnClickDelegate(string btnName,int index);
	public event OnBtnClickDelegate onBtnClickEvent;
	
	public Transform TiShi1;
	public Transform TiShi2;
	public Transform TiShi3;
	
	public Transform MsgPanel;
	public Button MoneyBtn;
	public Button	HelpBtn;
	public Text	HintLb;
	
	private int	 curIndex = 0;
	/// <summary>
	/// Cost sprite paths for tabs 0, 1 and 2, loaded relative to PATH, so tab 1 loads
	/// "UI/Level/Window/LevelHint/Texture/20".
	/// </summary>
	private string[] costImageArr = {"Texture/5","Texture/20","Texture/50"};

	private void Start () {
		base.Init ();
		
		MoneyBtn.onClick.AddListener(()=>{
			onBtnClickEvent (MoneyBtn.name,curIndex);
		});
		
		HelpBtn.onClick.AddListener(()=>{
			onBtnClickEvent (HelpBtn.name,curIndex);
		});
		
		TiShi1.GetComponent<Button> ().onClick.AddListener (() => {
			OnTiShiBtnClick(TiShi1,0);
		});
		
		TiShi2.GetComponent<Button> ().onClick.AddListener (() => {
			OnTiShiBtnClick(TiShi2,1);
		});
		
		TiShi3.GetComponent<Button> ().onClick.AddListener (() => {
			OnTiShiBtnClick(TiShi3,2);
		});
		
		UpdateView(levelVO);
	}
	
	private void UpdateTiShiTab(Transform tiShi,int value){
		tiShi.FindChild ("tishi").gameObject.SetActive (value != 0);
		tiShi.FindChild ("num").gameObject.SetActive (value != 0);
		tiShi.FindChild ("Lock").gameObject.SetActive (value == 0);
	}
	
	private void OnTiShiBtnClick(Transform tiShi,int index){
		// Hints unlock in order: tab 1 needs hint 0 unlocked and tab 2 needs hint 1. With hintArr
		// {1,0,0}, clicking tab 2 shows the alert and curIndex stays where it was.
		if ((index == 1 && levelVO.hintArr [0] == 0) || (index == 2 && levelVO.hintArr [1] == 0)) {
			AlertWindow.Open("小伙子，请先解锁提示"+index, null, null);
			return;
		}
		
		curIndex = index;
		UpdateMsgPanel (curIndex);
	}
	
	private void UpdateMsgPanel(int index){
		// A locked hint shows the two unlock buttons and hides the text; an unlocked one does the
		// reverse. The text and cost image are still set while hidden, so they are ready when the
		// state flips.
		bool locked = levelVO.hintArr [index] == 0;
		MoneyBtn.gameObject.SetActive (locked);
		HelpBtn.gameObject.SetActive (locked);
		HintLb.gameObject.SetActive (!locked);
		
		HintLb.text = levelVO.levelData.hintTexts[index];
		MoneyBtn.transform.FindChild ("Gold").GetComponent<Image> ().sprite = Resources.Load<Sprite> (PATH + costImageArr[index]);
		MoneyBtn.transform.FindChild ("Gold").GetComponent<Image> ().SetNativeSize();
	}
	
	public void UpdateView(LevelVO levelVO){
		this.levelVO = levelVO;
		UpdateTiShiTab (TiShi1,levelVO.hintArr [0]);
		UpdateTiShiTab (TiShi2,levelVO.hintArr [1]);
		UpdateTiShiTab (TiShi3,levelVO.hintArr [2]);
		UpdateMsgPanel (curIndex);
	}
}
