/*
 * Settings window with money, back, music, guys and test buttons. Start sets the music toggle from
 * SoundManager, so only a music volume of exactly 1 counts as on. It then wires the buttons: some
 * only report their name through onBtnClickEvent, while others act directly on sound, windows or
 * saved preferences.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingWindow : NormalWindow {
	
	private const string PATH = "UI/Level/Window/Setting/";
	private const string NAME = "SettingWindow";
	
	public static string PB_PATH = PATH + NAME;
	
	public delegate void OnBtnClickDelegate (string btnName);
	public event OnBtnClickDelegate onBtnClickEvent;
	
	public Button MoneyBtn;
	public Button BackBtn;
	public Button MusicBtn;
	public Button GuysBtn;
	public Button TestBtn;

	private bool isOpen = true;


	void Start () {
		base.Init ();
		// Any volume other than exactly 1, such as 0.5, shows the toggle as off.
		isOpen = SoundManager.instance.musicVolume == 1;
		UpdateMusicBtn (isOpen);
		
		MoneyBtn.onClick.AddListener (() => {
			onBtnClickEvent("MoneyBtn");
		});
		BackBtn.onClick.AddListener (() => {
			onBtnClickEvent("BackBtn");
			Dispose();
		});
		
		// The toggle sets music and sound volume together to 1 or 0, then updates both selection
		// images before reporting "MusicBtn".
		MusicBtn.onClick.AddListener (() => {
			isOpen = !isOpen;
			if(isOpen){
				SoundManager.instance.SetMusicVolume(1);
				SoundManager.instance.SetSoundVolume(1);
			}else{
				SoundManager.instance.SetMusicVolume(0);
				SoundManager.instance.SetSoundVolume(0);
			}
			UpdateMusicBtn(isOpen);
			onBtnClickEvent("MusicBtn");
		});
		
		GuysBtn.onClick.AddListener (() => {
			BaseWindow.Open<GuysWindow>(GuysWindow.PB_PATH);
		});
		
		TestBtn.onClick.AddListener (() => {
			PlayerPrefs.DeleteAll();
		});
		
		// TestBtn is hidden at start, so its DeleteAll listener only runs if the button is shown
		// elsewhere.
		TestBtn.gameObject.SetActive (false);
	}
	private void UpdateMusicBtn(bool isOpen){
		MusicBtn.transform.FindChild ("Open").transform.FindChild ("SelectImage").gameObject.SetActive (isOpen);
		MusicBtn.transform.FindChild ("Close").transform.FindChild ("SelectImage").gameObject.SetActive (!isOpen);
	}
	
	public SettingWindow(){
		
	}
	
}
