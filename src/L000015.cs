/*
 * Runs a two-stage duel level. In stage A the player picks one of three skills while a door knock
 * plays every four seconds. Clicking the door rolls the opponent's weapon and switches to stage B,
 * where dropping the skill item on the player plays the fight. The chosen skill, the win and loss
 * counts and the current round's outcome live here, and both stage objects read and write them;
 * clicks and drops reach those objects through curStage. A lost round ends the level, two won
 * rounds win it, and otherwise StartNewDay resets stage B and returns to stage A for another pick.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class L000015 : BaseLogic
{
	private L000015Stage.StageA m_StageA;
	private L000015Stage.StageB m_StageB;
	public GameObject Effect;
	private string m_curStageName;
	/// <summary>
	/// Only the exact value "StageA" shows stage A and hides the VS bar. Any other value shows
	/// stage B and the bar, and stops the last knock coroutine if one was started.
	/// </summary>
	public string curStageName {
		set 
		{
			m_curStageName = value;
			if (value == "StageA") 
			{
				m_StageA.gameObject.SetActive (true);
				m_StageB.gameObject.SetActive (false);
				vsBar.gameObject.SetActive (false);
			}
			else 
			{
				m_StageA.gameObject.SetActive (false);
				m_StageB.gameObject.SetActive (true);
				vsBar.gameObject.SetActive (true);
				if (m_KnockDoor != null) {
					StopCoroutine (m_KnockDoor);
				}
			}
		}
		get {
			return m_curStageName; 
		}
	}
	/// <summary>
	/// Seconds spent in stage A toward the next knock, scaled by m_timeSpeed and reset to 0 each
	/// time it reaches 4.
	/// </summary>
	private float m_time;
	private int m_timeSpeed = 1;
	public bool IsGetSkill;
  

	public int ShifuWeaponIndex;
	/// <summary>
	/// Chosen skill, matching the stage A object names; empty means nothing is picked yet.
	/// EquipWeapon also uses it as the name of the attack child to show.
	/// </summary>
	public string PlayerGetZhao ="";

	public int PlayerLoseNum;
	public int PlayerWinNum;
	public bool IsPlayerNowLose;

	public bool IsNewDay;

	public VSBar vsBar;

	private Coroutine m_KnockDoor;

	void Start () 
	{
		Init ();
		m_StageA = new L000015Stage.StageA (gameObject);
		m_StageB = new L000015Stage.StageB (gameObject);
		// This sets the field, not the setter, so Start does not toggle the stage objects or the
		// bar here.
		m_curStageName = "StageA";

		Effect = CreateTriggerObject ("Effect", false);

		GameObject vsBarPrefab = Resources.Load<GameObject> ("UI/Level/MainUI/VSBar");
		GameObject barGO = GameManager.instance.Instantiate (vsBarPrefab, mainUI.transform,true);
		vsBar = barGO.GetComponent<VSBar> ();
		// Places the bar below the top bar: from DisplayManager.cy down by half the bar height,
		// the top bar height and a further 50 units.
		vsBar.transform.localPosition = new Vector3 (0, DisplayManager.cy - vsBar.sizeHeight / 2 - mainUI.topBar.sizeDelta.y - 50, 0);

		vsBar.LHpData = new HpData ();
		vsBar.LHpData.name = "师傅";
		vsBar.LHpData.hp = 100;
		vsBar.LHpData.headImagePath = "UI/Level/HpBar/shifu";
		vsBar.RHpData = new HpData ();
		vsBar.RHpData.name = "张有忌";
		vsBar.RHpData.hp = 100;
		vsBar.RHpData.headImagePath = "UI/Level/HpBar/hp_bar_icon";
		vsBar.LNqData = new NqData ();
		vsBar.RNqData = new NqData ();

		vsBar.gameObject.SetActive (false);
	}

	protected override void OnPointerClick(GameObject target)
	{
		base.OnPointerClick (target);
		
		curStage.OnPointerClick (target);
	}

	public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
	{
		return curStage.OnItemDragEnded(colliderList, dragTarget);
	}

	/// <summary>
	/// The base call always gets an empty dialog and a 1.5 s delay; the caller's dialog and delay
	/// reach only ShowResultWindow.
	/// </summary>
	public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		base.LevelFinish(value, "", 1.5f);
		
		StartCoroutine(OnLevelFinish(value, dialog, delay));
	}

	IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		yield return new WaitForSeconds(delay);

		ShowResultWindow(value, dialog);
	}
	
	private IStage curStage
	{
		get 
		{
			if (m_curStageName == "StageA") 
			{
				return m_StageA; 
			}
			return m_StageB;
		} 
	}

	/// <summary>
	/// Same sequence as LevelFinish, callable from the stage classes; stage A passes delay 0.
	/// </summary>
	public void DoLevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		base.LevelFinish(value, "", 1.5f);
		
		StartCoroutine(OnLevelFinish(value, dialog, delay));
	}

	IEnumerator ShiFuKnockDoor()
	{
		m_StageA.QiaoMen.SetActive (true);
        SoundManager.instance.PlaySound("sfx/Sound/L000015/敲门声");
        yield return new WaitForSeconds (1);
		m_StageA.QiaoMen.SetActive (false);
	}


	/// <summary>
	/// With int bounds Random.Range excludes 4, so the index is 1, 2 or 3. The player wins only on
	/// a match (jian 1, dao 2, zhang 3), so skill_dao against 3 counts a loss. With no skill or an
	/// unknown one, no counter or flag changes.
	/// </summary>
	public void JudgmentDuiJue()
	{
		ShifuWeaponIndex = UnityEngine.Random.Range (1, 4);
		switch (PlayerGetZhao) 
		{
		case "skill_jian":
			if (ShifuWeaponIndex != 1)
			{
				IsPlayerNowLose = true;
				PlayerLoseNum++;
			}
			else
			{
				IsPlayerNowLose = false;
				PlayerWinNum++;
			}
			break;
		case "skill_dao" :
			if (ShifuWeaponIndex != 2)
			{
				IsPlayerNowLose = true;
				PlayerLoseNum++;
			}
			else
			{
				IsPlayerNowLose = false;
				PlayerWinNum++;
			}
			break;
		case "skill_zhang" :
			if (ShifuWeaponIndex != 3)
			{
				IsPlayerNowLose = true;
				PlayerLoseNum++;
			}
			else
			{
				IsPlayerNowLose = false;
				PlayerWinNum++;
			}
			break;
		}
	}

	void Update () 
	{
		// Knocks run only while the level is READY and stage A is shown.
		if (levelState == LevelState.READY) 
		{
			if (m_curStageName == "StageA") 
			{
				m_time += Time.deltaTime * m_timeSpeed; 
				if (m_time >= 4) 
				{
					m_time = 0;
					m_KnockDoor = StartCoroutine (ShiFuKnockDoor ());
				}
			}
		}


	}


	/// <summary>
	/// The opponent's weapon follows ShifuWeaponIndex: 1 shows sword, 2 shows broadsword, and any
	/// other value leaves all its children hidden. Both idle objects are then swapped for attack
	/// objects.
	/// </summary>
	public void EquipWeapon()
	{
		foreach (Transform child in m_StageB.Player_Attack.transform)
		{
			child.gameObject.SetActive (false);
			if (child.name == PlayerGetZhao) 
			{
				child.gameObject.SetActive (true);
			}
		}
		m_StageB.Player_Idle.SetActive (false);
		m_StageB.Player_Attack.SetActive (true);
		foreach (Transform child in m_StageB.ShiFu_Attack.transform)
		{
			child.gameObject.SetActive (false);
		}
		switch (ShifuWeaponIndex)
		{
		case 1 :
			m_StageB.ShiFu_Attack.transform.FindChild ("sword").gameObject.SetActive (true);
			break;
		case 2 :
			m_StageB.ShiFu_Attack.transform.FindChild ("broadsword").gameObject.SetActive (true);
			break;
		}
		m_StageB.ShiFu_Idle.SetActive (false);
		m_StageB.ShiFu_Attack.SetActive (true);
		StartCoroutine(DoAttack());
	}

	IEnumerator DoAttack()
	{
		m_StageB.Player_Attack.transform.DOMove (new Vector3 (0.96f, -0.64f, -3f), 0.8f).SetEase(Ease.InBack);
		m_StageB.ShiFu_Attack.transform.DOMove (new Vector3 (-1f, -0.64f, -3f), 0.8f).SetEase(Ease.InBack);
        SoundManager.instance.PlaySound("sfx/Sound/L000015/使用技能时的声音");
        // This wait matches the 0.8 s approach tweens, so the shake and hit effect land as the
        // fighters meet.
        yield return new WaitForSeconds (0.8f);
		CameraShake ();
		GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject> ("Level/Common/Effect/HitBAM"),null, true);
		hitBAM.transform.SetParent (Effect.transform);
		// The loser's bar side drops to 0 HP and the loser flies off screen along a Catmull-Rom
		// path: the player to the right, the opponent to the left.
		if (IsPlayerNowLose)
		{
            SoundManager.instance.PlaySound("sfx/Sound/L000015/被击飞音效");
            vsBar.RHpData.hp = 0;
			vsBar.UpdateRBarHpView ();
			Vector3[] path = new Vector3[2];
			path[0] = new Vector3 (5, 1.66f, -3);
			path[1] = new Vector3 (11.5f, 3.26f, -3);
			m_StageB.Player_Attack.transform.DOPath (path, 0.8f ,PathType.CatmullRom, PathMode.Ignore,5).OnStart(delegate{
                SoundManager.instance.PlaySound("sfx/Sound/L000015/被击飞后张有忌的惨叫");
            });
            yield return new WaitForSeconds (0.8f);
			LevelFinish (false , "一分靠努力，9分靠运气，你的运气不行！");
		}
		else 
		{
			vsBar.LHpData.hp = 0;
			vsBar.UpdateLBarHpView ();
            SoundManager.instance.PlaySound("sfx/Sound/L000015/击飞师傅音效");
            Vector3[] path = new Vector3[2];
			path[0] = new Vector3 (-5.65f, 2.26f, -3);
			path[1] = new Vector3 (-12.5f, 3.26f, -3);
            m_StageB.ShiFu_Attack.transform.DOPath (path, 0.8f ,PathType.CatmullRom, PathMode.Ignore,5);
			yield return new WaitForSeconds (0.8f);
			// Two wins end the level; fewer wins with fewer than two losses start another day one
			// second later.
			if (PlayerWinNum == 2) 
			{
				LevelFinish (true , "孺子可教，想不到小小年纪居然有如此身手，师门后继有望，老夫倍感欣慰。");
			} 
			else if (PlayerWinNum < 2 && PlayerLoseNum < 2)
			{
				yield return new WaitForSeconds (1f);
				StartNewDay ();
			}


		}
	}
		
	public  void StartNewDay()
	{
		m_StageB.ShiFu_Attack.transform.localPosition = new Vector3 (-0.19f, 0, 0);
		m_StageB.Player_Attack.transform.localPosition = new Vector3 (-0.06f, 0, 0);
		m_StageB.Player.transform.position = new Vector3 (5.8f ,-0.64f ,-3f);
		m_StageB.ShiFu.transform.position = new Vector3 (-5.4f, -0.64f, -3f);
		m_StageB.ShiFu_Idle.SetActive (true);
		m_StageB.ShiFu_Attack.SetActive (false);
		m_StageB.Player_Attack.SetActive (false);
		m_StageB.Player_Idle.SetActive (true);
		IsGetSkill = false;
		vsBar.RHpData.hp = 100;
		vsBar.UpdateRBarHpView ();
		vsBar.LHpData.hp = 100;
		vsBar.UpdateLBarHpView ();
		IsGetSkill = false;
		PlayerGetZhao = "";
		// From() animates alpha from 1 back to the sprite's current value over 0.5 s, then a fade
		// to 0 runs after 2 s. Only after that, if still in stage B and IsNewDay is false, does it
		// return to stage A. A NewDay click sets IsNewDay, which turns this callback into a no-op.
		m_StageB.NewDay.GetComponent<SpriteRenderer> ().DOFade (1, 0.5f).From().OnStart (delegate
		{
			m_StageB.NewDay.SetActive(true);
		}).OnComplete(delegate {
			m_StageB.NewDay.GetComponent<SpriteRenderer> ().DOFade (0, 0.5f).SetDelay(2f).OnComplete(delegate{
				if (!IsNewDay && m_curStageName == "StageB")
				{
					m_StageB.NewDay.SetActive (false);
					curStageName = "StageA";
					IsNewDay = true;
				}
			});
		});
	}
}
