/*
 * Runs a turn-based duel. Each skill bar button picks the player's move, and the boss picks a
 * random move it has the rage for. ComparisonSkill decides the exchange and schedules rage
 * changes, then PlayFight animates it and applies damage when the dash lands. HP and rage live in
 * the VSBar data and are redrawn after each change. Clicking either onlooker makes both throw
 * stones at the player, and only the first stone's hit costs HP. Boss HP at 50 or less ends in a
 * win staged by the onlookers; player HP at 0 or less ends in a loss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LevelLogic;

public class L000020 : BaseLogic {

	VSBar vsBar;
	SkillBar skillBar;
	GameObject m_Player;
	GameObject m_BaiPiaoPiao;
	GameObject m_Luren_1;
	GameObject m_Luren_2;
	GameObject m_HuiCheng;
	/// <summary>
	/// m_IsFighting blocks new moves during an exchange, m_moTouInjured and m_isPlayerLose mark the
	/// end of the duel, and m_IsLurenThrow allows one throw at a time.
	/// </summary>
	bool m_IsFighting = false;
	bool m_playerInjured = false;
	bool m_moTouInjured = false;
	bool m_isPlayerLose = false;
	bool m_IsLurenThrow = false;

	AudioSource tempHitBoss;

	/// <summary>
	/// Damage for a normal hit by each side, then for a finisher that meets a normal move.
	/// </summary>
	float playerAttack = 5f;
	float moTouAttack = 10f;
	float playerBiSha = 10f;
	float motouBiSha = 15f;

	/// <summary>
	/// Taken from player HP on each stone hit handled by StoneFlyOverA.
	/// </summary>
	float m_StoneAttack = 100f;

	private void Start () 
	{
		base.Init ();
		GameObject bg = CreateTriggerObject ("Bg");
		Sprite[] bgTextures = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_"+this.levelData.id);
		DrawTiledTexture(bgTextures, bg.transform, false);

		m_Player = CreateTriggerObject("Player");
		m_BaiPiaoPiao = CreateTriggerObject ("BaiPiaoPiao");
		m_Luren_1 = CreateTriggerObject ("lurenxiaohuo", true);
		m_Luren_2 = CreateTriggerObject ("xiaoshidi", true);
		m_HuiCheng = CreateTriggerObject ("huicheng_3");

		vsBar = GameManager.instance.Instantiate(Resources.Load<GameObject> ("UI/Level/MainUI/VSBar"), m_mainUI.transform, true).GetComponent<VSBar> ();
		// Placed at the top of the UI, half its height plus the top bar's height below the top
		// edge.
		vsBar.transform.localPosition = new Vector3 (0, DisplayManager.cy - vsBar.sizeHeight / 2 - m_mainUI.topBar.sizeDelta.y, 0);
		vsBar.LHpData = new HpData ();
		vsBar.LHpData.name = "张有忌";
		vsBar.LHpData.headImagePath = "UI/Level/HpBar/hp_bar_icon";
		vsBar.RHpData = new HpData ();
		vsBar.RHpData.name = "大魔头白飘飘";
		vsBar.RHpData.headImagePath = "UI/Level/HpBar/damowang";
		vsBar.LNqData = new NqData ();
		vsBar.RNqData = new NqData ();

		skillBar = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/SkillBar"), m_mainUI.transform, true).GetComponent<SkillBar>();
		// Mirrored at the bottom, sitting above the advertisement strip.
		skillBar.transform.localPosition = new Vector3(0, -(DisplayManager.cy - skillBar.sizeHeight * 0.5f - m_mainUI.bottomBar.transform.FindChild ("Advertisement").GetComponent<RectTransform> ().sizeDelta.y), 0);
		// Each skill button click reaches OnClick with the pressed button, whose name selects the
		// move.
		skillBar.onClickHandler = new SkillBar.OnClickBtn (OnClick);
	}

	void OnClick(GameObject go)
	{
		// Input is ignored while an exchange is animating, once the boss is injured or once the
		// player has lost; a click after the boss is injured also stops the boss's running tweens.
		if (m_IsFighting) {
			return;
		}

		if (m_moTouInjured) {
			m_BaiPiaoPiao.transform.DOKill ();
			return;
		}

		if (m_isPlayerLose) {
			return;
		}

		// Blocking needs 1 rage and a finisher 3, so each is refused with a hint until the player
		// has that much.
		if (vsBar.LNqData.nq < 1 && go.name == "gedang") {
			ToolTip.Instance.ShowToolTip ("T020001", UITPTYPE.TALK, m_Player, "还差点怒气");
			return;
		}

		if (vsBar.LNqData.nq < 3 && go.name == "bisha") {
			ToolTip.Instance.ShowToolTip ("T020002", UITPTYPE.TALK, m_Player, "怒气攒到3点就能放必杀了");
			return;
		}

		

		int pSkill = SkillNameToInt (go.name);
		int moTouSkillid = MoTouRandomSkill ();

		if (m_isPlayerLose == false) {
			int whowin = ComparisonSkill (pSkill, moTouSkillid);
			StartCoroutine (PlayFight (pSkill, moTouSkillid, whowin));
		}
	}

	protected override void OnPointerClick(GameObject target)
	{
		base.OnPointerClick(target);

		if (target == m_Luren_1 || target == m_Luren_2) {
			// Only one throw runs at a time, and none after the boss is injured; StoneFlyOverA
			// clears the flag if the player survives.
			if (m_IsLurenThrow == false && m_moTouInjured == false) {
				m_IsLurenThrow = true;
				StartCoroutine (LuRenHitPlayer (target));
			}
		}
	}

	IEnumerator LuRenHitPlayer(GameObject lurenGo)
	{
		// Both onlookers switch to their throwing pose for 0.3 seconds, and each launches a stone
		// from its stone child toward the player.
		yield return new WaitForSeconds (0.4f);

		SoundManager.instance.PlaySound ("sfx/Sound/L000020/投掷声", false);
		m_Luren_1.transform.FindChild ("lurenxiaohuo").gameObject.SetActive (false);
		m_Luren_1.transform.FindChild ("lurenxiaohuo_ren").gameObject.SetActive (true);

		m_Luren_2.transform.FindChild ("xiaoshidi").gameObject.SetActive (false);
		m_Luren_2.transform.FindChild ("xiaoshidi_ren").gameObject.SetActive (true);

		GameObject stone_1 = GameManager.instance.Instantiate (Resources.Load<GameObject> ("Level/" + this.levelData.id + "/stone"), m_Luren_1.transform, true);
		stone_1.name = "Stone_1";
		stone_1.AddComponent<L000020Stone> ();
		stone_1.GetComponent<L000020Stone> ().Pos = m_Luren_1.transform.FindChild ("stone").position;
		stone_1.GetComponent<L000020Stone> ().Target = m_Player;
		stone_1.GetComponent<L000020Stone>().parentTran = this.gameObject.transform.FindChild("Effect").transform;
		// Only the first stone deals damage; the second stone's handler just draws a hit effect.
		stone_1.GetComponent<L000020Stone> ().onStoneFlyEvent += StoneFlyOverA;

		GameObject stone_2 = GameManager.instance.Instantiate (Resources.Load<GameObject> ("Level/" + this.levelData.id + "/stone"), m_Luren_2.transform, true);
		stone_2.name = "Stone_2";
		stone_2.AddComponent<L000020Stone> ();
		stone_2.GetComponent<L000020Stone> ().Pos = m_Luren_2.transform.FindChild ("stone").position;
		stone_2.GetComponent<L000020Stone> ().Target = m_Player;
		stone_2.GetComponent<L000020Stone>().parentTran = this.gameObject.transform.FindChild("Effect").transform;
		stone_2.GetComponent<L000020Stone> ().onStoneFlyEvent += StoneFlyOverB;

		stone_1.SetActive (true);
		stone_2.SetActive (true);

		yield return new WaitForSeconds (0.3f);

		m_Luren_1.transform.FindChild ("lurenxiaohuo").gameObject.SetActive (true);
		m_Luren_1.transform.FindChild ("lurenxiaohuo_ren").gameObject.SetActive (false);

		m_Luren_2.transform.FindChild ("xiaoshidi").gameObject.SetActive (true);
		m_Luren_2.transform.FindChild ("xiaoshidi_ren").gameObject.SetActive (false);
	}

	void StoneFlyOverA(GameObject other)
	{
		GameObject effect_hit = GameManager.instance.Instantiate (Resources.Load<GameObject> ("Level/Common/" + "Effect/SmallHitPOW"), null, true);
		effect_hit.transform.localPosition = new Vector3 (other.transform.position.x, other.transform.position.y);
		effect_hit.transform.SetParent (this.gameObject.transform.FindChild ("Effect"));

		SoundManager.instance.PlaySound ("sfx/Sound/L000020/命中音效", false);

		vsBar.LHpData.hp -= m_StoneAttack;
		vsBar.UpdateLBarHpView ();

		// At 0 HP or below the player shows the lose pose and the level fails once; while HP stays
		// above 0 a new throw is allowed.
		if (vsBar.LHpData.hp <= 0f && m_isPlayerLose == false) {
			m_Player.transform.FindChild ("zhujiao").gameObject.SetActive (false);
			m_Player.transform.FindChild ("Player_lose").gameObject.SetActive (true);
			m_isPlayerLose = true;
			LevelFinish (false, "你看我，让你看我，你再看我，我就拿更大的石头砸你，哼哼知道吃瓜群众的厉害了吧。", 1.5f);
		} else if(vsBar.LHpData.hp>0){
			m_IsLurenThrow = false;
		}
	}

	void StoneFlyOverB(GameObject other)
	{
		GameObject effect_hit = GameManager.instance.Instantiate (Resources.Load<GameObject> ("Level/Common/" + "Effect/SmallHitPOW"), null, true);
		effect_hit.transform.localPosition = new Vector3 (other.transform.position.x, other.transform.position.y);
		effect_hit.transform.SetParent (this.gameObject.transform.FindChild ("Effect"));
	}

	int MoTouRandomSkill()
	{
		// The boss always has the three normal moves. The block joins at 1 rage and the finisher
		// at 3. Random.Range with int bounds excludes the upper bound, so each listed move is
		// equally likely: at rage 2, four moves each have a chance of 1/4.
		List<string> arrSkill = new List<string> (){"cijian","pijian","liaojian"};

		if (vsBar.RNqData.nq >= 1) {
			arrSkill.Add ("gedang");
		} else if (vsBar.RNqData.nq < 1 && arrSkill.Contains ("gedang")) {
			arrSkill.Remove ("gedang");
		}

		if (vsBar.RNqData.nq >= 3) {
			arrSkill.Add ("bisha");
		} else if (vsBar.RNqData.nq < 3 && arrSkill.Contains ("bisha")) {
			arrSkill.Remove ("bisha");
		}

		string skillName = arrSkill [Random.Range (0, arrSkill.Count)];
		return SkillNameToInt (skillName);
	}

	IEnumerator PlayFight(int ps,int ms,int whowin)
	{
		// Set here and cleared when the boss's forward tween completes, about 0.9 seconds later,
		// which reopens OnClick.
		m_IsFighting = true;
		string pSkillName = IntToSkillName (ps);
		string mSkillName = IntToSkillName (ms);

		yield return new WaitForSeconds (0.2f);

		m_Player.transform.FindChild ("Player_"+pSkillName).gameObject.SetActive (true);
		m_Player.transform.FindChild ("zhujiao").gameObject.SetActive (false);

		m_BaiPiaoPiao.transform.FindChild ("dmw_"+mSkillName).gameObject.SetActive (true);
		m_BaiPiaoPiao.transform.FindChild ("damowang").gameObject.SetActive (false);

		yield return new WaitForSeconds (0.3f);

		// Fixed return positions, so the sprites come back to these x values wherever they
		// started.
		float oldPlayerPosX = -3.69f;
		float oldMtPosX = 4.37f;

		if (ps == 4) {
			SoundManager.instance.PlaySound ("sfx/Sound/L000020/必杀声效", false);
		}
		AudioSource tempMove= SoundManager.instance.PlaySound ("sfx/Sound/L000020/人物移动的跑步声", true);
		SoundManager.instance.PlaySound ("sfx/Sound/L000020/刀剑挥舞声", false);
		// Sounds and damage follow the landing of the player's dash, 0.4 seconds in: outcome 1 is
		// a tie with no damage, 2 hurts the boss and 3 hurts the player.
		m_Player.transform.DOLocalMoveX (-1.28f, 0.4f).OnComplete (() => {
			CameraShake();

			GameObject hitBam = GameManager.instance.Instantiate (Resources.Load<GameObject> ("Level/Common/" + "Effect/HitBAM"), null, true);
			hitBam.transform.SetParent (this.gameObject.transform.FindChild ("Effect"));
			hitBam.transform.localPosition = new Vector3 (0.9f, 0, -5);

			m_Player.transform.DOLocalMoveX (oldPlayerPosX, 0.4f).OnComplete (() => {
				SoundManager.instance.RemoveSound (tempMove);
			});

			m_Player.transform.FindChild ("Player_"+pSkillName).gameObject.SetActive (false);
			if (whowin == 1) {
				SoundManager.instance.PlaySound ("sfx/Sound/L000020/武器碰撞声", false);
				SoundManager.instance.PlaySound ("sfx/Sound/L000020/刺中敌人", false);
				m_Player.transform.FindChild ("zhujiao").gameObject.SetActive (true);
			}else if (whowin == 2) {
				SoundManager.instance.PlaySound ("sfx/Sound/L000020/白飘飘被打音效", false);
				if (ps == 4 && ms != 5) {
					SoundManager.instance.PlaySound ("sfx/Sound/L000020/命中音效", false);
				}
				m_Player.transform.FindChild ("zhujiao").gameObject.SetActive (true);
				StartCoroutine (MoTouLossHp (ps, ms));
			}else if (whowin == 3) {
				SoundManager.instance.PlaySound ("sfx/Sound/L000020/张无忌被命中", false);
				m_Player.transform.FindChild ("zhujiao").gameObject.SetActive (true);
				StartCoroutine (PlayerLossHp (ps, ms));
			}
		});

		// This tween's completion restores the boss pose and ends the fight lock while both return
		// tweens are still running.
		m_BaiPiaoPiao.transform.DOLocalMoveX (2.0f, 0.4f).OnComplete (() => {
			m_BaiPiaoPiao.transform.DOLocalMoveX (oldMtPosX, 0.4f);
			m_BaiPiaoPiao.transform.FindChild ("dmw_"+mSkillName).gameObject.SetActive (false);
			m_BaiPiaoPiao.transform.FindChild ("damowang").gameObject.SetActive (true);
			m_IsFighting = false;
		});
	}

	int ComparisonSkill(int pSkill,int mSkill)
	{
		// pSkill and mSkill are value copies, so the recasting below leaves the raw ids that
		// PlayFight received unchanged.
		int whowin = 0;
		// When only one side uses a special, the normal move is recast as 3 and the special side
		// pays its rage cost. Examples: finisher 4 vs normal 3 is a difference of 1, so the
		// finisher wins. Block 5 vs normal 3 is a difference of 2, so the blocking side loses the
		// exchange. When both use specials, both pay.
		if (pSkill > 2 || mSkill > 2) {
			if (pSkill <= 2) {
				pSkill = 3;
				StartCoroutine(MoTouNQChange (false, mSkill));
			}
			if (mSkill <= 2) {
				mSkill = 3;
				StartCoroutine(PlayerNQChange (false, pSkill));
			}
			if (pSkill > 3 && mSkill > 3) {
				StartCoroutine(MoTouNQChange (false, mSkill));
				StartCoroutine(PlayerNQChange (false, pSkill));
			}
		}
			
		// Outcome codes are 1 for a tie, 2 for a player win and 3 for a boss win. Normal moves
		// form a cycle: 1 against 0 gives a difference of 1, a player win, and 0 against 2 gives
		// -2, also a player win.
		if (pSkill - mSkill == 0) {
			whowin = 1;
			Debug.Log ("玩家出:" + IntToSkillZhName (pSkill) + ",魔头出：" + IntToSkillZhName (mSkill) + " ==== 平局");
		}
		if (pSkill - mSkill == 1 || pSkill - mSkill == -2) {
			whowin = 2;

			// The winner gains 1 rage 0.2 seconds later, on top of any cost scheduled above. For
			// example, a finisher that beats a normal move at rage 4 ends at 4 - 3 + 1 = 2.
			StartCoroutine(PlayerNQChange (true, pSkill));

			Debug.Log ("玩家出:" + IntToSkillZhName (pSkill) + ",魔头出：" + IntToSkillZhName (mSkill) + " ==== 玩家赢");
		}
		if (pSkill - mSkill == -1 || pSkill - mSkill == 2) {
			whowin = 3;

			StartCoroutine (MoTouNQChange (true, mSkill));

			Debug.Log ("玩家出:" + IntToSkillZhName (pSkill) + ",魔头出：" + IntToSkillZhName (mSkill) + " ==== 玩家输");
		}
		return whowin;
	}

	IEnumerator PlayerLossHp(int ps,int ms)
	{
		yield return null;
		//白飘飘先出 
		float attack = moTouAttack;
		if (m_playerInjured) {
			attack = moTouAttack;
		}
		if (ms == 4 && ps < 3) {
			attack = motouBiSha;
		}
		if (ms == 4 && ps == 5) {
			attack = 0f;
		}
		if (ms == 3 && ps == 4) {
			attack = moTouAttack*0.5f;
		}
		vsBar.LHpData.hp -= attack;

		// At 50 HP or less the player is marked injured. Only the first drop to 0 or below starts
		// PlayerLose, because m_isPlayerLose guards it.
		if (vsBar.LHpData.hp <= 50) {
			m_playerInjured = true;
		}

		if (vsBar.LHpData.hp <= 0f && m_isPlayerLose == false) {
			vsBar.LHpData.hp = 0f;
			m_isPlayerLose = true;
			StartCoroutine (PlayerLose());
		}

		vsBar.UpdateLBarHpView ();
	}

	IEnumerator MoTouLossHp(int ps,int ms)
	{
		yield return null;
		//我先出 
		float attack = playerAttack;
		if (ps == 4 && ms < 3) {
			attack = playerBiSha;
		}
		if (ps == 4 && ms == 5) {
			attack = 0f;
		}
		if (ps == 3 && ms == 4) {
			attack = playerAttack*0.5f;
		}
		vsBar.RHpData.hp -= attack;
		if(vsBar.RHpData.hp <= 0f){

			vsBar.RHpData.hp = 0f;
		}
		// The duel ends at 50 HP or less, not at 0, and PlayerWin sets HP to 0 itself; for
		// example, a boss at 55 HP hit for 5 drops to 50 and the win starts.
		if (vsBar.RHpData.hp <= 50) {
			m_moTouInjured = true;
			StartCoroutine (PlayerWin ());
		}

		vsBar.UpdateRBarHpView ();
	}

	IEnumerator PlayerWin()
	{
		yield return new WaitForSeconds (0.5f);

		// Hiding the skill bar stops further moves; the onlookers then move in over 0.5 seconds,
		// and their looping sound starts when they arrive.
		skillBar.gameObject.SetActive (false);

		m_Luren_1.transform.DOLocalMove (new Vector3 (5.59f, -0.83f, -1f), 0.5f).OnStart(()=>{
			m_Luren_2.transform.DOLocalMove (new Vector3 (5.31f, -1.83f, -1f), 0.5f);
		}).OnComplete (()=>{
			tempHitBoss=SoundManager.instance.PlaySound ("sfx/Sound/L000020/小孩子打boss", true);
			m_HuiCheng.SetActive(true);
		});

		yield return new WaitForSeconds (1f);
		// The 1-second wait outlasts the 0.5-second move, so the tween's completion has already
		// assigned tempHitBoss before it is removed here.
		SoundManager.instance.RemoveSound (tempHitBoss);

		m_BaiPiaoPiao.transform.FindChild ("damowang").gameObject.SetActive (false);
		m_BaiPiaoPiao.transform.FindChild ("dmw_lose").gameObject.SetActive (true);
		vsBar.RHpData.hp = 0;
		vsBar.UpdateRBarHpView ();
		m_HuiCheng.SetActive (false);

		LevelFinish (true, "了不得，了不得，居然还有这种操作，吃瓜群众抢人头啊！", 1f);
	}

	IEnumerator PlayerLose()
	{
		yield return new WaitForSeconds (0.2f);

		m_Player.transform.FindChild ("zhujiao").gameObject.SetActive (false);
		m_Player.transform.FindChild ("Player_lose").gameObject.SetActive (true);

		LevelFinish (false, "张有忌用尽了最后一点内力，仍旧不敌白飘飘。", 1.5f);
	}

	IEnumerator PlayerNQChange(bool use,int skillid=0)
	{
		// After 0.2 seconds a win adds 1, a block costs 1 and a finisher costs 3. Any other id
		// with use false changes nothing. The result is clamped to 0..5, so 5 + 1 stays at 5.
		yield return new WaitForSeconds (0.2f);
		if (use) {
			vsBar.LNqData.nq++;
		} else {
			if (skillid == 5) {
				vsBar.LNqData.nq--;
			}
			if (skillid == 4) {
				vsBar.LNqData.nq -= 3;
			}
		}

		if (vsBar.LNqData.nq <= 0) {
			vsBar.LNqData.nq = 0;
		}
		if (vsBar.LNqData.nq >= 5) {
			vsBar.LNqData.nq = 5;
		}
		vsBar.UpdateLBarNqView ();
	}

	IEnumerator MoTouNQChange(bool use,int skillid=0)
	{
		// Applies the same rules to the boss's rage and redraws the right bar.
		yield return new WaitForSeconds (0.2f);
		if (use) {
			vsBar.RNqData.nq++;
		} else {
			if (skillid == 5) {
				vsBar.RNqData.nq--;
			}
			if (skillid == 4) {
				vsBar.RNqData.nq -= 3;
			}
		}

		if (vsBar.RNqData.nq <= 0) {
			vsBar.RNqData.nq = 0;
		}
		if (vsBar.RNqData.nq >= 5) {
			vsBar.RNqData.nq = 5;
		}
		vsBar.UpdateRBarNqView ();
	}

	int SkillNameToInt(string str)
	{
		// Normal moves get 0 to 2, the finisher 4 and the block 5. Id 3 has no name;
		// ComparisonSkill uses it for a normal move facing a special. Unknown names fall back to
		// 0.
		int skillid = 0;
		switch (str) {
		case "cijian":
			skillid = 0;
			break;
		case "pijian":
			skillid = 1;
			break;
		case "liaojian":
			skillid = 2;
			break;
		case "bisha":
			skillid = 4;
			break;
		case "gedang":
			skillid = 5;
			break;
		default:
			break;
		} 

		return skillid;
	}

	string IntToSkillZhName(int skillid)
	{
		// Display names for debug logs; any id without a case, 3 included, gives an empty string.
		string skillName = string.Empty;
		switch (skillid) {
		case 0:
			skillName = "刺剑";
			break;
		case 1:
			skillName = "劈剑";
			break;
		case 2:
			skillName = "撩剑";
			break;
		case 4:
			skillName = "必杀";
			break;
		case 5:
			skillName = "格挡";
			break;
		default:
			break;
		} 

		return skillName;
	}

	string IntToSkillName(int skillid)
	{
		// Reverse of SkillNameToInt; PlayFight appends the result to child object names to find
		// the pose for each move.
		string skillName = string.Empty;
		switch (skillid) {
		case 0:
			skillName = "cijian";
			break;
		case 1:
			skillName = "pijian";
			break;
		case 2:
			skillName = "liaojian";
			break;
		case 4:
			skillName = "bisha";
			break;
		case 5:
			skillName = "gedang";
			break;
		default:
			break;
		} 

		return skillName;
	}


	public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		// As with the other levels, the base gets a fixed 1.5 seconds and empty text; only the
		// result window uses the caller's delay and text.
		base.LevelFinish (value, string.Empty, 1.5f);
		StartCoroutine(OnLevelFinish(value, dialog, delay));
	}

	IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		yield return new WaitForSeconds(delay);
		ShowResultWindow(value, dialog);
	}
}

namespace LevelLogic{
	/// <summary>
	/// Moves a stone in an arc from Pos toward Target. Horizontal speed stays at Speed, while
	/// vertical speed starts at G times half the flight time and falls by G each second, so the
	/// stone rises for the first half and falls for the second.
	/// </summary>
	public class L000020Stone : MonoBehaviour 
	{
		public const float G = 9.8f;
		private Vector3 m_pos = Vector3.zero;
		public GameObject Target;

		public Transform parentTran;

		public Vector3 Pos
		{
			get{ return this.m_pos; }
			// Setting Pos moves the object at once, so the launch point is fixed before Start
			// measures the distance.
			set{ this.m_pos = value; this.transform.position = this.m_pos;}
		}

		public float Speed=10.0f;
		public float VerticalSpeed;
		private float time = 0;

		public delegate void StoneFlyDelegate(GameObject other);
		public StoneFlyDelegate onStoneFlyEvent;

		// Use this for initialization
		private void Start () 
		{
			// SetParent keeps the world position here, so only the hierarchy changes.
			this.transform.SetParent(parentTran);

			float distance = Vector3.Distance (this.transform.position, Target.transform.position);
			// For example, 10 units to the target at Speed 10 gives a 1-second flight and a
			// starting vertical speed of 9.8 * 0.5 = 4.9, which reaches zero at 0.5 seconds.
			float stoneFlyTime = distance / Speed;

			float flyTime1 = stoneFlyTime * 0.5f;

			VerticalSpeed = G * flyTime1;
		}
		
		// Update is called once per frame
		void Update () 
		{
			time += Time.deltaTime;
			// time counts from the first Update, so vertical speed falls linearly and turns
			// negative after the halfway point.
			float currentVerticalSpeed = VerticalSpeed - G *time;

			// Moves along the stone's negative x-axis at a constant Speed.
			this.transform.Translate (-1 * this.transform.right * Speed * Time.deltaTime, Space.Self);
			this.transform.Translate (this.transform.up * currentVerticalSpeed * Time.deltaTime, Space.Self);
		}

		void OnTriggerEnter2D (Collider2D other)
		{
			// Only a collider tagged Collision on an object named Player counts; the subscribed
			// handler runs, then the stone is destroyed.
			if (other.transform.tag == "Collision" && other.gameObject.name == "Player") {
				onStoneFlyEvent (other.gameObject);

				Destroy (this.gameObject);
			}
		}

	}

}
