/*
 * Runs a level with two scenes: StageA and StageB are built on this same game object, curStageName
 * chooses which one is shown, and clicks and item drags go to that stage. One work cycle moves the
 * player along DOTween waypoint paths. DoPlayerToGetCaiInfo walks to StageB.
 * DoGetCaiDanFromZhangGui picks CaiIndex and returns to StageA. PlayerSendCai walks back to
 * StageB. DoGiveCaiToZhangGui adds 2 to CastNum and passes item B019004. When OnItemReward
 * receives that item, PlayerFinishWorkAndGoToBack clears CaiIndex, PlayerWork and IsStartToWork.
 * The drink and dart methods run timed coroutines that can end the level through LevelFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class L000019 : BaseLogic
{
	private L000019Stage.StageA m_StageA;

	private L000019Stage.StageB m_StageB;

	/// <summary>
	/// The exact value "StageA" selects m_StageA in both curStage and the setter; any other string
	/// selects m_StageB.
	/// </summary>
	private string m_curStageName;

	public int JiuPrice = 2;

	public int CastNum;

	public int DrunkNum = 3;

	public int HasBeenPaidCastNum;

	public int QingNianDrinkNum;

	public bool IsGetFeiBiao;

	public bool IsLaoRenGetFeiBiao;

	/// <summary>
	/// Counts B019004 rewards. It is set back to 0 as soon as it reaches 1, so every such reward
	/// starts the walk back.
	/// </summary>
	private int GetCastByOnce;

	public int CaiIndex;

	public int PlayerWork;

	public bool IsStartToWork;

	public bool IsZhangGuiGetCai;

	/// <summary>
	/// While this is true, QingNianMiss keeps the bubble cycle running. The flag is only checked
	/// before each show.
	/// </summary>
	public bool m_IsMissing = true;

	/// <summary>
	/// The stages are built before the coroutine starts, so the coroutine's first frame can reach
	/// m_StageA. The field is set directly, so the setter's SetActive calls do not run here.
	/// </summary>
	private void Start()
	{
		Init();
		m_StageA = new L000019Stage.StageA(base.gameObject);
		m_StageB = new L000019Stage.StageB(base.gameObject);
		m_curStageName = "StageA";
		StartCoroutine(QingNianMiss());
		SoundManager.instance.PlaySound("sfx/Sound/L000019/饭馆内的嘈杂声", true);
	}

	public string curStageName
	{
		get
		{
			return m_curStageName;
		}
		// Setting the name also switches which stage object is active, so change scenes through
		// this property, not through the field.
		set
		{
			m_curStageName = value;
			if (value == "StageA")
			{
				m_StageA.gameObject.SetActive(true);
				m_StageB.gameObject.SetActive(false);
			}
			else
			{
				m_StageA.gameObject.SetActive(false);
				m_StageB.gameObject.SetActive(true);
			}
		}
	}

	private IEnumerator QingNianMiss()
	{
		yield return null;
		Transform qingNianMissQiPao = m_StageA.QingNian.transform.FindChild("qipao");
		// Nothing waits after the bubble is hidden, so it is shown again in the same frame. After
		// m_IsMissing turns false, the loop ends once the current 4 s wait is over and leaves the
		// bubble hidden.
		while (true)
		{
			if (!m_IsMissing)
			{
				break;
			}
			qingNianMissQiPao.gameObject.SetActive(true);
			yield return new WaitForSeconds(4f);
			qingNianMissQiPao.gameObject.SetActive(false);
		}
	}

	protected override void OnPointerClick(GameObject target)
	{
		base.OnPointerClick(target);
		curStage.OnPointerClick(target);
	}

	public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
	{
		return curStage.OnItemDragEnded(colliderList, dragTarget);
	}

	/// <summary>
	/// The base call always gets an empty dialog and 1.5 s. The caller's dialog and delay only
	/// reach ShowResultWindow, which runs after delay seconds.
	/// </summary>
	public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		base.LevelFinish(value, string.Empty, 1.5f);
		StartCoroutine(OnLevelFinish(value, dialog, delay));
	}

	public override void OnItemReward(ItemVO itemVO)
	{
		// The matching item id is built from CaiIndex: CaiIndex 2 gives "B019002". CaiIndex only
		// holds 0 to 3, so this id never equals "B019004".
		if (string.Equals(itemVO.itemId, "B01900" + CaiIndex))
		{
			PlayerSendCai();
			m_StageA.isGetCai = true;
		}
		else if (string.Equals(itemVO.itemId, "B019004"))
		{
			GetCastByOnce++;
			if (GetCastByOnce == 1)
			{
				ChangeStage(delegate
				{
					curStageName = "StageA";
					PlayerFinishWorkAndGoToBack();
				});
				GetCastByOnce = 0;
			}
		}
	}

	private IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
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
	/// Starts a new cycle. CaiIndex 0 plus IsStartToWork true is the exact state
	/// GetCaiDanFromZhangGui needs before it picks a dish.
	/// </summary>
	public void PlayerToGetCaiInfo()
	{
		PlayerWork = 1;
		CaiIndex = 0;
		IsStartToWork = true;
		IsZhangGuiGetCai = false;
		StartCoroutine(DoPlayerToGetCaiInfo());
	}

	private IEnumerator DoPlayerToGetCaiInfo()
	{
		yield return null;
		AudioSource tempRunAudio = SoundManager.instance.PlaySound("sfx/Sound/L000019/上下楼梯快速经过脚步的声音", true);
		// The 3 s path starts after 0.5 s. The looping footstep sound is removed only when the
		// path finishes, so it keeps playing if the tween is killed.
		m_StageA.Player.transform.DOPath(m_StageA.m_WayPoints, 3f).SetDelay(0.5f).OnStart(delegate
		{
			m_StageA.Player.GetComponent<Animator>().SetBool("Walk", true);
		})
			.OnComplete(delegate
			{
				m_StageA.Player.GetComponent<Animator>().SetBool("Walk", false);
				SoundManager.instance.RemoveSound(tempRunAudio);
				ChangeStage(delegate
				{
					curStageName = "StageB";
					PlayerTobyCai();
				});
			});
	}

	/// <summary>
	/// Hides every child of the StageB player first. A dish is shown only while one is held, so on
	/// the first arrival (CaiIndex 0) the player shows nothing.
	/// </summary>
	public void PlayerTobyCai()
	{
		for (int i = 0; i < m_StageB.Player.transform.childCount; i++)
		{
			m_StageB.Player.transform.GetChild(i).gameObject.SetActive(false);
		}
		if (IsStartToWork && CaiIndex > 0)
		{
			m_StageB.Player.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(true);
			m_StageB.Cai.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(true);
			m_StageB.Cai.SetActive(true);
		}
	}

	public void PlayerGoToXiaoEr()
	{
		AudioSource tempRunAudio = SoundManager.instance.PlaySound("sfx/Sound/L000019/上下楼梯快速经过脚步的声音", true);
		PlayerWork = 1;
		m_StageA.IsGetToPlace = false;
		IsStartToWork = true;
		m_StageA.Player.transform.DOPath(m_StageA.m_WayPoints_2, 3f).SetDelay(0.5f).OnStart(delegate
		{
			m_StageA.Player.GetComponent<Animator>().SetBool("Walk", true);
		})
			.OnComplete(delegate
			{
				m_StageA.Player.GetComponent<Animator>().SetBool("Walk", false);
				SoundManager.instance.RemoveSound(tempRunAudio);
				m_StageA.IsGetToPlace = true;
			});
	}

	public void PlayerSendCai()
	{
		StartCoroutine(DoPlayerSendCai());
	}

	/// <summary>
	/// IsGetToPlace stays false for the whole walk and turns true on arrival. StageA logic can
	/// check it to block actions while the player is moving.
	/// </summary>
	private IEnumerator DoPlayerSendCai()
	{
		m_StageA.IsGetToPlace = false;
		yield return null;
		AudioSource tempRunAudio = SoundManager.instance.PlaySound("sfx/Sound/L000019/上下楼梯快速经过脚步的声音", true);
		m_StageA.Player.transform.DOPath(m_StageA.m_WayPoints_3, 3f).SetDelay(0.4f).OnStart(delegate
		{
			m_StageA.Player.GetComponent<Animator>().SetBool("Walk", true);
			m_StageA.Player.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(true);
		})
			.OnComplete(delegate
			{
				m_StageA.Player.GetComponent<Animator>().SetBool("Walk", false);
				SoundManager.instance.RemoveSound(tempRunAudio);
				m_StageA.IsGetToPlace = true;
				ChangeStage(delegate
				{
					curStageName = "StageB";
					PlayerTobyCai();
				});
			});
	}

	public void PlayerFinishWorkAndGoToBack()
	{
		AudioSource tempRunAudio = SoundManager.instance.PlaySound("sfx/Sound/L000019/上下楼梯快速经过脚步的声音", true);
		// While walking back, the held dish for CaiIndex is swapped for KongPan. Both are hidden
		// on arrival.
		m_StageA.Player.transform.DOPath(m_StageA.m_WayPoints_1, 3f).SetDelay(0.4f).OnStart(delegate
		{
			m_StageA.Player.GetComponent<Animator>().SetBool("Walk", true);
			m_StageA.Player.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(false);
			m_StageA.Player.transform.FindChild("KongPan").gameObject.SetActive(true);
		})
			.OnComplete(delegate
			{
				m_StageA.Player.GetComponent<Animator>().SetBool("Walk", false);
				SoundManager.instance.RemoveSound(tempRunAudio);
				m_StageA.Player.transform.FindChild("KongPan").gameObject.SetActive(false);
				m_StageA.IsGetToPlace = true;
				// These resets let the next PlayerToGetCaiInfo start from a clean state and let
				// the reward match on CaiIndex again.
				PlayerWork = 0;
				CaiIndex = 0;
				m_StageA.isGetCai = false;
				IsStartToWork = false;
			});
	}

	public void GeiLaoRenFeiBiaoResult(bool result)
	{
		SoundManager.instance.PlaySound("sfx/Sound/L000019/飞镖", false);
		StartCoroutine(StoryResult(result));
	}

	/// <summary>
	/// Only a true result moves the story on. A false result plays the dart sound and nothing else.
	/// </summary>
	private IEnumerator StoryResult(bool result)
	{
		if (result)
		{
			yield return new WaitForSeconds(1f);
			ToolTip.Instance.ShowToolTip("T019001", UITPTYPE.TALK, m_StageA.LaoRen, "这把刀老夫认得，年轻人，虽老夫一同走吧！", 0.3f, 3f);
			yield return new WaitForSeconds(1f);
			m_StageA.LaoRen.SetActive(false);
			m_StageA.NvHai.SetActive(false);
			m_StageA.QingNian.SetActive(false);
			m_StageA.AllLeave.SetActive(true);
			// The first tooltip is removed before the next one appears over AllLeave.
			ToolTip.Instance.DisposeOneUnit("T019001");
			ToolTip.Instance.ShowToolTip("T019002", UITPTYPE.TALK, m_StageA.AllLeave, "嫁出去的女儿，仍出去的飞镖，飞镖换女儿，公平！", 0.3f, 3f);
			yield return new WaitForSeconds(2f);
			AudioSource tempMove = SoundManager.instance.PlaySound("sfx/Sound/L000019/人物移动的跑步声", true);
			m_StageA.AllLeave.transform.DOLocalMoveX(12f, 2f).OnStart(delegate
			{
			}).OnComplete(delegate
			{
				SoundManager.instance.RemoveSound(tempMove);
				LevelFinish(true, "青年与老人走了，从此和女孩过起了没羞没臊的生活！");
			});
		}
	}

	public void NianQingRenLostFeiBiao()
	{
		StartCoroutine(NianQingRenLeave());
	}

	/// <summary>
	/// There is a 10 s window. If IsLaoRenGetFeiBiao becomes true within it, nothing happens;
	/// otherwise the leave animation plays and the level is lost after 2 s.
	/// </summary>
	private IEnumerator NianQingRenLeave()
	{
		yield return new WaitForSeconds(10f);
		if (!IsLaoRenGetFeiBiao)
		{
			m_StageA.QingNian.SetActive(false);
			m_StageA.QingNianLeave.transform.DOLocalMoveX(10.8f, 2f).OnStart(delegate
			{
				m_StageA.QingNianLeave.SetActive(true);
			});
			yield return new WaitForSeconds(2f);
			LevelFinish(false, "女人如衣服，飞镖如兄弟，衣服和兄弟都没了，唉！");
		}
	}

	public void XiaoErDrink()
	{
		SoundManager.instance.PlaySound("sfx/Sound/L000019/倒酒", false);
		StartCoroutine(DoXiaoErDrink());
	}

	private IEnumerator DoXiaoErDrink()
	{
		// The two children are swapped for 1.2 s to show the drinking pose, then swapped back.
		// Unlike the other drink routines, this one never ends the level.
		m_StageA.XiaoEr.transform.FindChild("xiaoer").gameObject.SetActive(false);
		m_StageA.XiaoEr.transform.FindChild("xiaoerhejiu").gameObject.SetActive(true);
		ToolTip.Instance.ShowToolTip("T019003", UITPTYPE.TALK, m_StageA.XiaoEr, "酒逢知己千杯少，少侠再赐一杯!", 0.3f, 3f);
		yield return new WaitForSeconds(1.2f);
		SoundManager.instance.PlaySound("sfx/Sound/L000019/喝酒", false);
		m_StageA.XiaoEr.transform.FindChild("xiaoer").gameObject.SetActive(true);
		m_StageA.XiaoEr.transform.FindChild("xiaoerhejiu").gameObject.SetActive(false);
	}

	public void NvHaiDrink()
	{
		SoundManager.instance.PlaySound("sfx/Sound/L000019/倒酒", false);
		StartCoroutine(DoNvHaiDrink());
	}

	private IEnumerator DoNvHaiDrink()
	{
		// After the pour, a 4 s wait and then a 1.5 s pose, the level always ends as lost.
		yield return new WaitForSeconds(4f);
		SoundManager.instance.PlaySound("sfx/Sound/L000019/喝酒", false);
		m_StageA.NvHai.transform.FindChild("nvhai").gameObject.SetActive(false);
		m_StageA.NvHai.transform.FindChild("meizihezui").gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		SoundManager.instance.PlaySound("sfx/Sound/L000019/跪地", false);
		LevelFinish(false, "小女子我不胜酒力，并且心中已有心爱之人，这位大侠你还是找别人吧。");
	}

	public void LaoRenDrink()
	{
		SoundManager.instance.PlaySound("sfx/Sound/L000019/倒酒", false);
		StartCoroutine(DoLaoRenDrink());
	}

	private IEnumerator DoLaoRenDrink()
	{
		// Same timing as DoNvHaiDrink: 4 s, the drunk pose, 1.5 s, then the level is lost.
		yield return new WaitForSeconds(4f);
		SoundManager.instance.PlaySound("sfx/Sound/L000019/喝酒", false);
		m_StageA.LaoRen.transform.FindChild("LaoRen_0").gameObject.SetActive(false);
		m_StageA.LaoRen.transform.FindChild("laotouzuile").gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		SoundManager.instance.PlaySound("sfx/Sound/L000019/跪地", false);
		LevelFinish(false, "那么大岁数还要我喝酒，你这是要害死老汉啊……");
	}

	public void BirdFly()
	{
		StartCoroutine(DoBirdFly());
	}

	private IEnumerator DoBirdFly()
	{
		ToolTip.Instance.ShowToolTip("T019004", UITPTYPE.TALK, m_StageA.Bird, "天气预报说的雨转多云。", 0.3f, 2f);
		yield return new WaitForSeconds(2.3f);
		m_StageA.Bird.transform.FindChild("xiaoniao").gameObject.SetActive(false);
		m_StageA.Bird.transform.FindChild("xiaoniaofei").gameObject.SetActive(true);
		// World positions for the flight. DOPath moves through all three points in 2 s.
		Vector3[] birdflyWays = new Vector3[3]
		{
			new Vector3(5.34f, 4.65f, -1f),
			new Vector3(7.84f, 4.28f, -1f),
			new Vector3(11f, 5.48f, -1f)
		};
		m_StageA.Bird.transform.DOPath(birdflyWays, 2f);
	}

	public void QingNianDrink()
	{
		SoundManager.instance.PlaySound("sfx/Sound/L000019/倒酒", false);
		StartCoroutine(DoQingNianDrink());
	}

	private IEnumerator DoQingNianDrink()
	{
		yield return new WaitForSeconds(4f);
		m_StageA.QingNian.transform.FindChild("qipao").gameObject.SetActive(false);
		m_StageA.QingNian.GetComponent<Animator>().SetInteger("HeJiu", 1);
		QingNianDrinkNum++;
		ToolTip.Instance.ShowToolTip("T019005", UITPTYPE.TALK, m_StageA.QingNian, "好酒，再来，再来!", 0.3f, 2f);
		SoundManager.instance.PlaySound("sfx/Sound/L000019/喝酒", false);
		// HeJiu becomes 2 only on the call where the count equals DrunkNum exactly (the default is
		// the third drink). Later calls set it back to 1 and never reach 2 again.
		if (QingNianDrinkNum == DrunkNum)
		{
			yield return new WaitForSeconds(2f);
			SoundManager.instance.PlaySound("sfx/Sound/L000019/跪地", false);
			m_StageA.QingNian.GetComponent<Animator>().SetInteger("HeJiu", 2);
		}
	}

	public void GetCaiDanFromZhangGui()
	{
		// Lets a dish be picked only once per cycle: after the pick, CaiIndex is 1 to 3 and the
		// guard fails.
		if (IsStartToWork && CaiIndex == 0)
		{
			StartCoroutine(DoGetCaiDanFromZhangGui());
		}
	}

	private IEnumerator DoGetCaiDanFromZhangGui()
	{
		// The chosen dish is shown for 0.5 s and hidden, then after 0.5 s the scene switches to
		// StageA. After another 0.5 s the walk starts, which is enough time for StageA to be
		// active.
		yield return null;
		CaiIndex = RandomGetCai();
		m_StageB.Cai.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(true);
		m_StageB.Cai.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		m_StageB.Cai.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(false);
		m_StageB.Cai.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ChangeStage(delegate
		{
			curStageName = "StageA";
		});
		yield return new WaitForSeconds(0.5f);
		PlayerGoToXiaoEr();
	}

	public int RandomGetCai()
	{
		int[] array = new int[3] { 1, 2, 3 };
		// Range with int arguments excludes the upper bound, so the index is 0 to 2 and the result
		// is 1, 2 or 3.
		return array[UnityEngine.Random.Range(0, 3)];
	}

	public void GiveCaiToZhangGui()
	{
		SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与交出任务道具", false);
		StartCoroutine(DoGiveCaiToZhangGui());
	}

	private IEnumerator DoGiveCaiToZhangGui()
	{
		m_StageB.Player.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(false);
		m_StageB.Cai.transform.FindChild("Cai_" + CaiIndex).gameObject.SetActive(false);
		m_StageB.Cai.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		// Each delivered dish adds 2 to CastNum, and item B019004 is handed over with a count of
		// 2.
		CastNum += 2;
		SoundManager.instance.PlaySound("sfx/Sound/L000019/付钱与收钱音效", false);
		OnItemClickCallback(new ItemVO(levelData.allItemDic["B019004"], 2), null);
	}
}
