/*
 * Runs one level in which a single tap on the player drops a money bag. The bully then walks to
 * the bag, pockets it and walks back, which takes about 2.8 seconds (0.5 + 1 + 0.3 + 1), and
 * m_FindWeakness stays true for that whole coroutine. Dragging one of three weapon items onto the
 * player makes the player dash at the bully, and if the flag is still true when the 0.8-second
 * dash ends, the bully is knocked away and the level is won. Outside that window, tapping the
 * bully or the crowd area ends the level at once with a punch, while a failed attack costs 100 HP
 * and ends the level only once HP reaches 0. Tapping a bystander only shows a three-second speech
 * tooltip, and every ending goes through the LevelFinish override, which shows the result window
 * from its own delayed coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class L000004 : BaseLogic
{
	/// <summary>
	/// 主角
	/// </summary>
	GameObject m_Player;

	/// <summary>
	/// 主角武器
	/// </summary>
	Transform m_PlayerWeapon;

	/// <summary>
	/// 大人
	/// </summary>
	GameObject m_Enemy;

	/// <summary>
	/// 主角武器1
	/// </summary>
	GameObject m_Weapon1;

	/// <summary>
	/// 主角武器2
	/// </summary>
	GameObject m_Weapon2;

	/// <summary>
	/// 主角武器3
	/// </summary>
	GameObject m_Weapon3;

	/// <summary>
	/// 钱袋
	/// </summary>
	GameObject m_QianDai;

	/// <summary>
	/// 血条
	/// </summary>
	HpBar hpBar;

	/// <summary>
	/// 大人是否捡钱或主角是否扔钱
	/// </summary>
	bool m_FindWeakness;

	/// <summary>
	/// 钱袋是否被扔出
	/// </summary>
	bool isQianDaiDrop;

	/// <summary>
	/// 大人捡钱协程
	/// </summary>
	Coroutine enemyPickUpMoney;

	/// <summary>
	/// 群众触发区域
	/// </summary>
	GameObject QunZhongArea;

	/// <summary>
	/// 汁肉男
	/// </summary>
	GameObject m_JiRouNan;

	/// <summary>
	/// 麻子女
	/// </summary>
	GameObject m_MaWeiNv;

	/// <summary>
	/// 夏子
	/// </summary>
	GameObject m_XiaZi;

	/// <summary>
	/// 无烟女
	/// </summary>
	GameObject m_WuYanNv;

	/// <summary>
	/// 蚊香娃
	/// </summary>
	GameObject m_WenXiangWa;

	/// <summary>
	/// 小次郎
	/// </summary>
	GameObject m_XiaoCiLang;

	/// <summary>
	/// 胖阿姨
	/// </summary>
	GameObject m_PangAYi;

	/// <summary>
	/// 经压男
	/// </summary>
	GameObject m_JingYaNan;

	/// <summary>
	/// 画齿男
	/// </summary>
	GameObject m_HuaChiNan;

	/// <summary>
	/// 凹脚男
	/// </summary>
	GameObject m_AoJiaoNan;

	/// <summary>
	/// 跑鸭男
	/// </summary>
	GameObject m_PaoYaNan;

	/// <summary>
	/// 胖虎
	/// </summary>
	GameObject m_PangHu;

	/// <summary>
	/// Maps each weapon item id to the pose the equipped weapon sprite takes under the player:
	/// local x, y and z, then z rotation in degrees. EquipWeapon indexes it directly, and
	/// OnItemDragEnded only passes the three ids filled in Start.
	/// </summary>
	Dictionary<string, float[]> weaponPosDic = new Dictionary<string, float[]>();


	/// <summary>
	/// Builds the scene once: the background, the player, the bully, three draggable weapon items,
	/// the hidden money bag, the crowd area and twelve bystanders, and then the HP bar and an
	/// opening tooltip on the player.
	/// </summary>
	void Start()
	{
        base.Init();

        var bg = CreateTriggerObject("Bg", false).transform;
        // Background sprites are looked up by the level id, so each level's Bg_ folder supplies
        // its own tiles.
        Sprite[] bgSpriteArr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(bgSpriteArr, bg);

        m_Player = CreateTriggerObject("Player");
		// The weapon child stays hidden until EquipWeapon shows it. A failed attack reparents it
		// to the level object, and the next equip moves it back under the player.
		m_PlayerWeapon = m_Player.transform.FindChild("Weapon");
		m_PlayerWeapon.gameObject.SetActive(false);
		m_Enemy = CreateTriggerObject("Enemy");
		// The "bigeye" child is shown only while the bully walks to the dropped bag in
		// EnemyPickUpMoney.
		m_Enemy.transform.FindChild("bigeye").gameObject.SetActive(false);
		// Each weapon carries an ItemVO built from the level's item table, and these three ids are
		// the only ones OnItemDragEnded accepts.
		m_Weapon1 = CreateTriggerObject("Weapon1", true, new ItemVO(levelData.allItemDic["B004001"]));
		m_Weapon2 = CreateTriggerObject("Weapon2", true, new ItemVO(levelData.allItemDic["B004002"]));
		m_Weapon3 = CreateTriggerObject("Weapon3", true, new ItemVO(levelData.allItemDic["B004003"]));
		m_QianDai = CreateTriggerObject("QianDai");

		QunZhongArea = CreateTriggerObject("QunZhongArea");//群众触发区域

		m_JiRouNan = CreateTriggerObject("JiRouNan");
		m_MaWeiNv = CreateTriggerObject("MaWeiNv");
		m_XiaZi = CreateTriggerObject("XiaZi");
		m_WuYanNv = CreateTriggerObject("WuYanNv");
		m_WenXiangWa = CreateTriggerObject("WenXiangWa");
		m_XiaoCiLang = CreateTriggerObject("XiaoCiLang");
		m_PangAYi = CreateTriggerObject("PangAYi");
		m_JingYaNan = CreateTriggerObject("JingYaNan");
		m_HuaChiNan = CreateTriggerObject("HuaChiNan");
		m_AoJiaoNan = CreateTriggerObject("AoJiaoNan");
		m_PaoYaNan = CreateTriggerObject("PaoYaNan");
		m_PangHu = CreateTriggerObject("PangHu");

		// The bag stays hidden until the first tap on the player.
		m_QianDai.SetActive(false);

		weaponPosDic["B004001"] = new float[] { 2.09f, 0.5f, -0.1f, 0 };
		weaponPosDic["B004002"] = new float[] { 0.85f, -1, -0.1f, -112 };
		weaponPosDic["B004003"] = new float[] { -1.06f, 0.82f, -0.1f, 0 };

		hpBar = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/HpBar"), m_mainUI.transform).GetComponent<HpBar>();
		// Anchors the bar to the top left. From the left edge (-cx) it moves right by half its
		// width plus 100, and from the top edge (cy) it moves down by half its height plus the top
		// bar's height.
		hpBar.transform.localPosition = new Vector3(-DisplayManager.cx + hpBar.sizeWidth / 2 + 100, DisplayManager.cy - hpBar.sizeHeight / 2 - m_mainUI.topBar.sizeDelta.y, 0);
		hpBar.scale = 0.8f;
		hpBar.hpData = new HpData();
		hpBar.hpData.name = "张有忌";
		hpBar.hpData.hpName = "生命";
        // float.MaxValue keeps this tooltip up until the first tap on the player disposes it by
        // the same id.
        ToolTip.Instance.ShowToolTip("T004101", UITPTYPE.TALK, m_Player, "天下武功，为裤腰袋不破！", 0, float.MaxValue);
	}

	protected override void OnPointerClick(GameObject target)
	{
		base.OnPointerClick(target);
		//单击主角-扔钱袋
		if (target.Equals(m_Player))
		{
			// isQianDaiDrop is never reset, so the bag can be thrown only once per level and the
			// weakness window opens only once.
			if (!isQianDaiDrop)
			{
                ToolTip.Instance.DisposeToolTip("T004101", 0, 0);
                SoundManager.instance.PlaySound("sfx/Sound/L000004/扔钱", false);
				isQianDaiDrop = true;
				m_QianDai.SetActive(true);
				// The coroutine handle is kept so that DoAttack's winning branch can stop it.
				enemyPickUpMoney = StartCoroutine(EnemyPickUpMoney());
			}
		}
		//单击群众--开始打架
		else if (target == QunZhongArea)
		{
			// While the bully is busy with the bag these taps do nothing, so they cannot end the
			// level during the window.
			if (!m_FindWeakness)
			{
				StartCoroutine(DoEnemyHitPlayer("在打架时，切记不得分心，更不得东张西望，你瞧，又东张西望，该打！"));
			}
		}
		//单击大人--开始打架
		else if (target == m_Enemy)
		{
			if (!m_FindWeakness)
			{
				// Only the losing message depends on whether the bag was already thrown.
				if (isQianDaiDrop)
				{
					StartCoroutine(DoEnemyHitPlayer("贪心不足蛇吞象，你看这回人财两空了吧，辛辛苦苦存下来的结婚钱就这么被恶霸抢走了。"));
				}
				else
				{
					StartCoroutine(DoEnemyHitPlayer("败在秘籍：【宇宙超级无敌张三丰神功之黄浦江无极象拔蚌铁拳】之下是你的荣幸！"));
				}
			}
		} //单击主角武器
		else if (target == m_Weapon1 || target == m_Weapon2 || target == m_Weapon3)
		{
			// Tapping a weapon only plays a sound; equipping happens by dragging it onto the
			// player.
			SoundManager.instance.PlaySound("sfx/Sound/L000004/获得武器", false);
		}
		else if (target == m_JiRouNan)
		{
			QunZhongTalk("T004001", m_JiRouNan, "讨厌，不要这么盯着伦家拉，伦家也是会害羞的。");
		}
		else if (target == m_MaWeiNv)
		{
			QunZhongTalk("T004002", m_MaWeiNv, "你为什么要盯着我看？我脸上有麻子？");
		}
		else if (target == m_XiaZi)
		{
			QunZhongTalk("T004003", m_XiaZi, "我白天打球，晚上拯救世界，没错我就是忍者神龟。");
		}
		else if (target == m_WuYanNv)
		{
			QunZhongTalk("T004004", m_WuYanNv, "居然被你发现了我没有眼睛这个事实。");
		}
		else if (target == m_WenXiangWa)
		{
			QunZhongTalk("T004005", m_WenXiangWa, "呱呱呱，拿衣服。");
		}
		else if (target == m_XiaoCiLang)
		{
			QunZhongTalk("T004006", m_XiaoCiLang, "你这个瓜皮。");
		}
		else if (target == m_PangAYi)
		{
			QunZhongTalk("T004007", m_PangAYi, "很nice 很舒服，不要停。");
		}
		else if (target == m_JingYaNan)
		{
			QunZhongTalk("T004008", m_JingYaNan, "哇，居然还有这种操作");
		}
		else if (target == m_HuaChiNan)
		{
			QunZhongTalk("T004009", m_HuaChiNan, "楼上的胖子小哥哥好帅气。");
		}
		else if (target == m_AoJiaoNan)
		{
			QunZhongTalk("T004010", m_AoJiaoNan, "看什么看？没讲过长这么帅的？");
		}
		else if (target == m_PaoYaNan)
		{
			QunZhongTalk("T004011", m_PaoYaNan, "撒子哟！");
		}
		else if (target == m_PangHu)
		{
			QunZhongTalk("T004012", m_PangHu, "我的天");
		}
	}

	/// <summary>
	/// 除了大人之外的人说话时的触发效果
	/// </summary>
	/// <param name="tipsid">必须和群众的id一致</param>
	void QunZhongTalk(string tipsid, GameObject qunzhong, string talk)
	{
		SoundManager.instance.PlaySound("sfx/Sound/L000004/街市上嘈杂的人群声", false);
		// Shows the tooltip for 3 seconds under the given tipsid.
		ToolTip.Instance.ShowToolTip(tipsid, UITPTYPE.TALK, qunzhong, talk, 0, 3);
	}

	/// <summary>
	/// 发现弱点时大人开始捡钱
	/// </summary>
	IEnumerator EnemyPickUpMoney()
	{
		// The flag is set before any yield, so the whole 2.8-second sequence counts as the window.
		// DoAttack reads it only after its dash.
		m_FindWeakness = true;
		m_QianDai.SetActive(true);
		// The bag tweens for 0.5 s, the same time the coroutine waits, so the bully starts walking
		// only after the bag lands.
		m_QianDai.transform.DOLocalMove(new Vector3(0.73f, -2.15f, -4), 0.5f);
		yield return new WaitForSeconds(0.5f);
		m_Enemy.transform.FindChild("bigeye").gameObject.SetActive(true);
		Vector3 enemyPos = m_Enemy.transform.localPosition;
		// The bully stops 2.37 units right of the bag; with the bag at x 0.73, the target x is
		// 3.10. His starting position is kept in enemyPos for the walk back.
		m_Enemy.transform.DOLocalMove(new Vector3(m_QianDai.transform.localPosition.x + 2.37f, enemyPos.y, enemyPos.z), 1f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1f);
		m_Enemy.transform.FindChild("bigeye").gameObject.SetActive(false);
		m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Enemy/xiaopangjianqian");
		SoundManager.instance.PlaySound("sfx/Sound/L000004/拾钱", false);
		// Parenting the bag to the bully makes it travel with him on the walk back.
		m_QianDai.transform.SetParent(m_Enemy.transform);
		yield return new WaitForSeconds(0.3f);
		m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Enemy/xiaopang");
		m_QianDai.transform.localPosition = new Vector2(-0.52f, 0.6f);
		// An x scale of -1 turns the bully around for the walk back, and it is set back to 1 on
		// arrival.
		m_Enemy.transform.localScale = new Vector3(-1, 1, 1);
		m_Enemy.transform.DOLocalMove(enemyPos, 1f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1f);
		m_Enemy.transform.localScale = new Vector3(1, 1, 1);
		m_QianDai.SetActive(false);
		// Clearing the flag closes the window, so any attack whose dash ends after this point
		// takes the losing branch.
		m_FindWeakness = false;
	}

	/// <summary>
	/// 大人袭击主角
	/// </summary>
	IEnumerator DoEnemyHitPlayer(string content)
	{
		// This method never sets levelState back, because it always ends the level, whatever HP is
		// left.
		levelState = LevelState.progress;
		Vector3 posPlayer = m_Player.transform.localPosition;
		SoundManager.instance.PlaySound("sfx/Sound/L000004/快速移动的声音", false);
		// The bully dashes to x -2.7 in 0.5 s, and the punch frame, shake, effect and HP loss all
		// wait until that dash is done.
		m_Enemy.transform.DOLocalMoveX(-2.7f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Enemy/xiaopangquanji");
		CameraShake();
		var hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "HitBAM"));
		hitBAM.transform.SetParent(gameObject.transform);
		hitBAM.transform.localPosition = new Vector3(-4.7f, 1.88f, 0);
		SoundManager.instance.PlaySound("sfx/Sound/L000004/击飞音效", false);
		hpBar.hpData.hp -= 100;
		hpBar.UpdateView();
		m_Player.transform.DOLocalMove(new Vector3(-14.5f, 6, posPlayer.z), 0.5f);
		yield return new WaitForSeconds(0.8f);
		m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Enemy/xiaopang");
		// A delay of 0 reaches only this class's own result coroutine; the base call still
		// receives 1.5.
		LevelFinish(false, content, 0);
	}


	public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
	{
		bool ret = false;
		// Returns true only when the item is dropped on the player and is one of the three
		// weapons. Any other drop returns false and equips nothing.
		if (colliderList.Contains(m_Player))
		{
			if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B004001" || dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B004002"
				|| dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B004003")
			{
				ret = true;
				SoundManager.instance.PlaySound("sfx/Sound/L000004/拔剑", false);
				EquipWeapon(dragTarget.GetComponent<UIDragItem>().itemVO);
			}
		}
		return ret;
	}

	/// <summary>
	/// 装备武器
	/// </summary>
	void EquipWeapon(ItemVO itemVO)
	{
		// For B004002, the weapon sits at (0.85, -1, -0.1) and is rotated -112 degrees about z.
		float[] cfgVec = weaponPosDic[itemVO.itemId];
		// Reparenting is needed because a failed attack leaves the weapon under the level object.
		m_PlayerWeapon.SetParent(m_Player.transform);
		m_PlayerWeapon.gameObject.SetActive(true);
		m_PlayerWeapon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(itemVO.itemData.imagePath);
		m_PlayerWeapon.localPosition = new Vector3(cfgVec[0], cfgVec[1], cfgVec[2]);
		m_PlayerWeapon.localRotation = Quaternion.Euler(new Vector3(0, 0, cfgVec[3]));
		// Each equip starts an attack at once, so dropping a weapon on the player is the attack.
		StartCoroutine(DoAttack());
	}
	/// <summary>
	/// 主角攻击
	/// </summary>
	IEnumerator DoAttack()
	{
		levelState = LevelState.progress;
		Vector3 posPlayer = m_Player.transform.localPosition;
		SoundManager.instance.PlaySound("sfx/Sound/L000004/快速移动的声音", false);
		// The dash targets the bully's x at the moment it starts and takes 0.8 s with an InBack
		// ease, which pulls back slightly before moving.
		m_Player.transform.DOLocalMove(new Vector3(m_Enemy.transform.localPosition.x, posPlayer.y, posPlayer.z), 0.8f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(0.8f);
		//大人弱点没有被发现 主角被打飞
		if (!m_FindWeakness)
		{
			// With no weakness the bully punches. 100 HP is taken, and the weapon is detached to
			// the level object so it can fly off on its own.
			m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Enemy/xiaopangquanji");
			CameraShake();
			var hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "HitBAM"));
			hitBAM.transform.SetParent(gameObject.transform);
			hitBAM.transform.localPosition = new Vector3(3.22f, 0.88f, 0);
			SoundManager.instance.PlaySound("sfx/Sound/L000004/击飞音效", false);
			hpBar.hpData.hp -= 100;
			hpBar.UpdateView();
			m_PlayerWeapon.SetParent(gameObject.transform);
			Vector3 pos = m_PlayerWeapon.localPosition;
			// The spin loops forever (-1) and is ended only by the DOKill after the 0.8 s wait.
			m_PlayerWeapon.DOLocalRotate(new Vector3(0, 0, 360), 0.3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
			m_PlayerWeapon.DOLocalMove(new Vector3(-13, pos.y, pos.z), 0.8f).SetEase(Ease.Linear);
			Vector3[] path = new Vector3[] {
			new Vector3(pos.x-2,pos.y+4,pos.z),
			new Vector3(pos.x-20,pos.y+5,pos.z),
			};
			m_PlayerWeapon.DOLocalPath(path, 0.8f, PathType.CatmullRom).SetEase(Ease.Linear);

			path = new Vector3[] {
			new Vector3(-2.65f,posPlayer.y+3,pos.z),
			new Vector3(-6.58f,posPlayer.y,posPlayer.z),
			};
			// At 0 HP or less, the player's path ends off screen at x -15 instead of landing back
			// at x -6.58.
			if (hpBar.hpData.hp <= 0)
			{
				path[1] = new Vector3(-15, posPlayer.y + 5, posPlayer.z);
			}
			m_Player.transform.DOLocalPath(path, 0.8f, PathType.CatmullRom);
			yield return new WaitForSeconds(0.8f);
			// DOKill stops the endless spin before the weapon is hidden, and a later equip shows
			// it again.
			m_PlayerWeapon.DOKill();
			m_PlayerWeapon.gameObject.SetActive(false);
			m_Enemy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Enemy/xiaopang");
			//hp没有变为0
			if (hpBar.hpData.hp > 0)
			{
				// With HP left, the level returns to normal and the player may drag a weapon
				// again.
				levelState = LevelState.normal;
				ShowDialog(true, "好强的拳头！！！！");
			}
			else
			{
				if (isQianDaiDrop)
				{
					LevelFinish(false, "贪心不足蛇吞象，你看这回人财两空了吧，辛辛苦苦存下来的结婚钱就这么被恶霸抢走了", 0);
				}
				else
				{
					LevelFinish(false, "什么？我的神兵都被他一拳头打飞？难道，难道？他就是传说中的北斗神拳？", 0);
				}
			}
		}
		//大人弱点被发现
		else
		{
			// Cancels the bully's pick-up walk tween so it cannot fight the knock-back move below.
			m_Enemy.transform.DOKill();
			// Only the win branch stops the pick-up coroutine; otherwise it would carry on, move
			// the bully back and clear m_FindWeakness after the win.
			StopCoroutine(enemyPickUpMoney);
			CameraShake();
			var hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "HitBAM"));
			hitBAM.transform.SetParent(gameObject.transform);
			hitBAM.transform.localPosition = new Vector3(m_Enemy.transform.localPosition.x, 0.88f, 0);
			SoundManager.instance.PlaySound("sfx/Sound/L000004/击飞音效", false);
			//大人被打飞
			var pos = m_Enemy.transform.localPosition;
			// The bully flies 10 units right and 5 up in 0.3 s, and the winning result follows
			// with a 0.5 s delay.
			m_Enemy.transform.DOLocalMove(new Vector3(pos.x + 10, pos.y + 5, pos.z), 0.3f).SetEase(Ease.Linear);
			yield return new WaitForSeconds(0.3f);
			m_PlayerWeapon.gameObject.SetActive(false);
			m_Player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Player/zhujiaoyaogaoshi");
			LevelFinish(true, "我张有忌从裤裆中扔出来的血汗钱，是你敢随便拿的？谁给你的勇气？谁给你的自信？嗯？", 0.5f);
		}
	}


	/// <summary>
	/// Passes an empty dialog and a fixed 1.5 delay to the base, then shows the result window
	/// itself, using the caller's dialog after the caller's delay.
	/// </summary>
	public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		base.LevelFinish(value, "", 1.5f);
		StartCoroutine(OnLevelFinish(value, dialog, delay));
	}

	IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
	{
		// A delay of 0, as on the losing paths, still yields once before the window is shown.
		yield return new WaitForSeconds(delay);
		ShowResultWindow(value, dialog);
	}
}
