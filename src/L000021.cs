/*
 * Runs a two-stage level. It builds StageA and StageB objects from its own GameObject and forwards
 * clicks and item drags to whichever stage is current. It also gives those stages helpers for
 * dialogs, delayed callbacks, failure endings and short animations. On StageA a coroutine keeps
 * showing the thought bubble until WeiYao stops it. Every ending goes through LevelFinish, which
 * gives the base class a fixed delay and shows the result window after its own delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LevelLogic;

/// <summary>
///　初恋，女侠与你邂逅
/// </summary>
public class L000021 : BaseLogic 
{
	public bool NvHaiIsThink = true;		//女孩是否在想主意
	public delegate void DelayFun ();

	L000021Stage.StageA m_StageA;
	L000021Stage.StageB m_StageB;

	string m_curStageName;
	public string curStageName
	{
		get { return m_curStageName; }
		set 
		{ 
			m_curStageName = value;
			// Exactly one stage object is active after each assignment; any name other than
			// StageA, null included, turns on StageB.
			if (value == "StageA") {
				m_StageA.gameObject.SetActive (true);
				m_StageB.gameObject.SetActive (false);
			} else {
				m_StageA.gameObject.SetActive (false);
				m_StageB.gameObject.SetActive (true);
			}
		}
	}

	IStage curStage
	{
		get
		{
			// Only the exact text StageA selects StageA; any other value, including the unset
			// null, falls through to StageB.
			if (m_curStageName == "StageA") {
				return m_StageA;
			}
			return m_StageB;
		}
	}

	private void Start () 
	{
		base.Init();

		m_StageA=new L000021Stage.StageA(this.gameObject);
		m_StageB=new L000021Stage.StageB(this.gameObject);

		// Assigns the field rather than the property, so neither stage object is shown or hidden
		// here and the scene's existing active states stay as they are.
		this.m_curStageName = "StageA";
			
		StartCoroutine (NvHaiThink());
	}

	protected override void OnPointerClick(GameObject target)
	{
		base.OnPointerClick(target);
		this.curStage.OnPointerClick(target);
	}

	public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
	{
		return this.curStage.OnItemDragEnded(colliderList, dragTarget);
	}

	public override void OnItemReward(ItemVO itemVO)
	{
		base.OnItemReward(itemVO);
		if (itemVO.itemId == "B021004") {
			// The extra item is granted only when StageA's list holds exactly three entries; any
			// other count leaves the reward alone.
			if (m_StageA.PutToWanList.Count == 3) {
			
				SoundManager.instance.PlaySound ("sfx/Sound/L000021/获得药水", false);
				OnItemClickCallback (new ItemVO (this.levelData.allItemDic ["B021003"], 1), null);

			}
		}
	}

	IEnumerator GetYao(string yaoId)
	{
		SoundManager.instance.PlaySound ("sfx/Sound/L000021/获得药水", false);
		OnItemClickCallback (new ItemVO (this.levelData.allItemDic [yaoId], 1), null);

		yield return null;
	}

	public void IStageShowDialog(bool value ,  string content = "")
	{
		ShowDialog (value, content);
	}

	IEnumerator NvHaiThink(){
		yield return null;
		// Checked once, one frame after Start; if the level isn't playing or StageA isn't current
		// at that moment, the bubble loop never starts.
		if (this.levelState == LevelState.Playing && m_curStageName == "StageA")
		{
			while (NvHaiIsThink) {
				// The bubble shows for 4 seconds at a time; clearing NvHaiIsThink ends the loop at
				// its next check, after any 4-second show already running finishes.
				if (!m_StageA.QiPao.gameObject.activeInHierarchy) {
					m_StageA.QiPao.gameObject.SetActive (true);
					yield return new WaitForSeconds (4);
					m_StageA.QiPao.gameObject.SetActive (false);
				}
				yield return null;
			}
		}
	}

	/// <summary>
	/// 女孩：女孩摸你脸是在么嘛，扫兴。
	/// </summary>
	public void NeverTouchGirl()
	{
		SoundManager.instance.PlaySound ("sfx/Sound/L000021/耳光", false);
		LevelFinish (false,"乘人之危，并非侠士所为！",1f);
	}

	/// <summary>
	/// 触碰到不能碰的地方，女孩生气
	/// </summary>
	public void LuanFangDongXi(string content)
	{
		// Fails with no delay before the result window.
		LevelFinish (false,content,0);
	}

	/// <summary>
	/// 玩家动画
	/// </summary>
	public void PlayerDaoJiuAnim()
	{
		StartCoroutine (DoPlayerDaoJiu ());
	}

	IEnumerator DoPlayerDaoJiu()
	{
		m_StageA.Player.SetActive (false);
		m_StageA.Player_DaoJiu.transform.position=new Vector3(-6.52f,1.33f,-5);
		m_StageA.Player_DaoJiu .GetComponent<SpriteRenderer>().flipX=false;
		m_StageA.Player_DaoJiu.SetActive (true);
		yield return new WaitForSeconds (1);
		m_StageA.Player.SetActive (true);
		m_StageA.Player_DaoJiu.SetActive (false);
	}

	#region 延时工具
	public void DelayToExecute(float waitTime, DelayFun callBack = null)
	{
		StartCoroutine(WaitAndExecute(waitTime, callBack));
	}

	IEnumerator WaitAndExecute(float t, DelayFun callBack = null)
	{
		yield return new WaitForSeconds(t);
		if (callBack != null) {
			callBack();
		}
	}
	#endregion

	#region 玩家　与女侠对攻
	public void WeiYao(bool kill)
	{
		// Stops the bubble loop before the feeding animation plays.
		NvHaiIsThink = false;
		StartCoroutine(WeiYaoResult(kill));
	}

	IEnumerator WeiYaoResult(bool kill)
	{
		m_StageA.Player.SetActive (false);
		m_StageA.NvXia.SetActive (false);

		SoundManager.instance.PlaySound ("sfx/Sound/L000021/喝水", false);
		yield return new WaitForSeconds(0.3f);
		m_StageA.WeiYao.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		m_StageA.WeiYao.SetActive (false);
		if (kill) {
			SoundManager.instance.PlaySound ("sfx/Sound/L000021/女侠死亡", false);
			m_StageA.WeiYao_Die.SetActive (true);
			LevelFinish (false, "水国蒹葭夜有霜，月寒山色共苍苍，换我心，为你心，始知相忆深。", 1.5f);
		} else {
			m_StageA.WeiYao_Live.SetActive (true);
			LevelFinish (true, "你救活了女侠，从此你们成了好朋友！", 1.5f);
		}
	}
	#endregion

	#region 关卡结束
	//关卡结束
	public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		// The base always gets an empty text and 1.5 seconds; the caller's delay only sets when
		// ShowResultWindow shows the given text.
		base.LevelFinish (value, string.Empty, 1.5f);
		StartCoroutine(OnLevelFinish(value, dialog, delay));
	}
	IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		yield return new WaitForSeconds(delay);
		ShowResultWindow(value, dialog);
	}
	#endregion
}
