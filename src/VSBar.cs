/*
 * Versus bar with a left and a right panel, each showing a name, a head image, an hp bar and an nq
 * bar. The HpData and NqData fields must be filled before Start. Start caches the child Image and
 * Text components, sets the fixed labels and calls all four update methods once. After changing hp
 * or nq values, callers must call the matching Update method, because nothing refreshes in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSBar : MonoBehaviour {
	/// <summary>
	/// Applied to localScale in Start and multiplied into sizeWidth and sizeHeight, so those report
	/// the scaled size of the RectTransform.
	/// </summary>
	public float scale = 1;
	public float sizeWidth{
		get{
			return (gameObject.transform as RectTransform).sizeDelta.x * scale;
		}
	}
	public float sizeHeight{
		get{
			return (gameObject.transform as RectTransform).sizeDelta.y * scale;
		}
	}
	public HpData LHpData;
	public HpData RHpData;
	public NqData LNqData;
	public NqData RNqData;
	private Transform m_LBar;
	private Image m_LBar_HpBarProgress;
	private Image m_LBar_NqBarProgress;
	private Text m_LBar_NameLb;
	private Text m_LBar_HpNameLb;
	private Text m_LBar_HpLb;
	private Text m_LBar_NqNameLb;
	private Text m_LBar_NqLb;

	private Transform m_RBar;
	private Image m_RBar_HpBarProgress;
	private Image m_RBar_NqBarProgress;
	private Text m_RBar_NameLb;
	private Text m_RBar_HpNameLb;
	private Text m_RBar_HpLb;
	private Text m_RBar_NqNameLb;
	private Text m_RBar_NqLb;

	void Start () {
		// The scale is applied once, so changing scale later changes sizeWidth and sizeHeight but
		// not the drawn size.
		gameObject.transform.localScale = new Vector3 (scale,scale,scale);
		m_LBar = transform.FindChild ("LBar");
		m_RBar = transform.FindChild ("RBar");
		m_LBar_HpBarProgress = m_LBar.FindChild ("HpProgress").GetComponent<Image> ();
		m_LBar_NqBarProgress = m_LBar.FindChild ("NqProgress").GetComponent<Image> ();
		m_LBar_NameLb = m_LBar.FindChild ("NameLb").GetComponent<Text> ();
		m_LBar_HpNameLb = m_LBar.FindChild ("HpNameLb").GetComponent<Text> ();
		m_LBar_HpLb = m_LBar.FindChild ("HpLb").GetComponent<Text> ();
		m_LBar_NqNameLb = m_LBar.FindChild ("NqNameLb").GetComponent<Text> ();
		m_LBar_NqLb = m_LBar.FindChild ("NqLb").GetComponent<Text> ();

		m_LBar_NameLb.text = LHpData.name;
		// The head image uses overrideSprite and is then resized to the sprite's native size.
		m_LBar.FindChild ("HeadPic").GetComponent<Image>().overrideSprite = Resources.Load <Sprite>(LHpData.headImagePath);
		m_LBar.FindChild ("HeadPic").GetComponent<Image>().SetNativeSize();
		m_LBar_HpNameLb.text = LHpData.hpName;
		m_LBar_NqNameLb.text = LNqData.nqName;

		m_RBar_HpBarProgress = m_RBar.FindChild ("HpProgress").GetComponent<Image> ();
		m_RBar_NqBarProgress = m_RBar.FindChild ("NqProgress").GetComponent<Image> ();
		m_RBar_NameLb = m_RBar.FindChild ("NameLb").GetComponent<Text> ();
		m_RBar_HpNameLb = m_RBar.FindChild ("HpNameLb").GetComponent<Text> ();
		m_RBar_HpLb = m_RBar.FindChild ("HpLb").GetComponent<Text> ();
		m_RBar_NqNameLb = m_RBar.FindChild ("NqNameLb").GetComponent<Text> ();
		m_RBar_NqLb = m_RBar.FindChild ("NqLb").GetComponent<Text> ();

		m_RBar_NameLb.text = RHpData.name;
		m_RBar.FindChild ("HeadPic").GetComponent<Image>().overrideSprite = Resources.Load <Sprite>(RHpData.headImagePath);
		m_RBar.FindChild ("HeadPic").GetComponent<Image>().SetNativeSize();
		m_RBar_HpNameLb.text = RHpData.hpName;
		m_RBar_NqNameLb.text = RNqData.nqName;

		UpdateLBarHpView ();
		UpdateRBarHpView ();
		UpdateLBarNqView ();
		UpdateRBarNqView ();
	}

	public void UpdateLBarHpView(){
		// Negative hp is clamped to 0 in the data itself before drawing, so the label never shows
		// a value below zero and the caller's object is changed too.
		if (LHpData.hp <= 0) {
			LHpData.hp = 0;
		}
		// The fill is hp divided by hpMax, and the label reads hp/hpMax, for example "30/100".
		float progress = LHpData.hp / LHpData.hpMax;
		m_LBar_HpBarProgress.fillAmount = progress;
		m_LBar_HpLb.text = LHpData.hp + "/" + LHpData.hpMax;
		
	}
	public void UpdateRBarHpView(){
		if (RHpData.hp <= 0) {
			RHpData.hp = 0;
		}
		float progress = RHpData.hp / RHpData.hpMax;
		m_RBar_HpBarProgress.fillAmount = progress;
		m_RBar_HpLb.text = RHpData.hp + "/" + RHpData.hpMax;
	}

	/// <summary>
	/// Unlike the hp methods, there is no clamp here, so nq is drawn as given.
	/// </summary>
	public void UpdateLBarNqView(){
		float progress = LNqData.nq / LNqData.nqMax;
		m_LBar_NqBarProgress.fillAmount = progress;
		m_LBar_NqLb.text = LNqData.nq + "/" + LNqData.nqMax;
	}

	/// <summary>
	/// The right nq bar mirrors the left: the fill is nq over nqMax and the label is "nq/nqMax".
	/// </summary>
	public void UpdateRBarNqView(){
		float progress = RNqData.nq / RNqData.nqMax;
		m_RBar_NqBarProgress.fillAmount = progress;
		m_RBar_NqLb.text = RNqData.nq + "/" + RNqData.nqMax;
	}

	void Update () {
	
	}
}
