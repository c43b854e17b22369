/*
 * Runs a two-stage stealth level by owning a StageA and a StageB object, keeping only the current
 * stage's GameObject active, and forwarding per-frame updates, clicks and item drops to that
 * stage. The stages call back into the public methods here to play scripted sequences as
 * coroutines: being caught, frog distractions, the bridge jump, the frog chase and the escape
 * through the door. Each sequence sets levelState to progress while it plays, and Update ticks a
 * stage only while levelState is normal, so the guard's patrol and timers pause during a sequence.
 * A sequence then either sets levelState back to normal or ends the level through LevelFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using L000007Stage;


public class L000007 : BaseLogic {

	 #region property

	 //游戏的Logic数据
	 private StageA m_StageA;
	 private StageB m_StageB;
	 /// <summary>
	 /// Only the exact text "StageA" selects stage A; any other value, null included, makes stage B
	 /// current in both the setter and curStage.
	 /// </summary>
	 private string m_curStageName;

	//引用
	Coroutine guardCatchUpFrog;

	public string curStageName{
		set{

			m_curStageName=value;
			if(value=="StageA"){
				// Entering stage A empties stage B's Effect node, which holds the hit effects from
				// the frog chase and the stone throws.
				DisplayManager.RemoveAllChildren(m_StageB.gameObject.transform.FindChild("Effect").gameObject);

				m_StageA.gameObject.SetActive(true);
				m_StageB.gameObject.SetActive(false);

			}else{
				m_StageA.gameObject.SetActive(false);
				m_StageB.gameObject.SetActive(true);
			}
		}
		get{
			return m_curStageName;
		}
	}

	/// <summary>
	/// Uses the same string test as the setter, so it returns a built stage only after Start has
	/// created both.
	/// </summary>
	private IStage curStage{
		get{
			if(m_curStageName=="StageA"){
				return m_StageA;
			}else{
				return m_StageB;
			}
		}
	}

	#endregion

	#region overwrite
	void Start () {
		//1.关卡初始化(最好在子类的Start()中，否则asset数据为空)
		Init ();

		//2.添加舞台数据类
		m_StageA = new StageA (this.gameObject);
		// Both stages are built after Init and before curStageName is assigned, because the setter
		// dereferences m_StageA and m_StageB.
		m_StageB = new StageB (this.gameObject);

		//3.初始当前舞台
		curStageName = "StageA";

		//4.初始BGM
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/虫鸣1", true);
	}

	void Update () {
		// Because of this check, the current stage stops being ticked while a sequence holds
		// levelState at progress.
		if (levelState == LevelState.normal) {
			if (curStage == m_StageA) {
				m_StageA.Update ();
			}
			if (curStage == m_StageB) {
				m_StageB.Update ();
			}
		}
	}

	protected override void OnPointerClick (GameObject target){
		// The base handling runs before the current stage reacts to the click.
		base.OnPointerClick (target);

		curStage.OnPointerClick (target);
	}

	public override bool OnItemDragEnded (List<GameObject> colliderList, GameObject dragTarget){
		// The stage's return value tells the caller whether the dropped item was used.
		return curStage.OnItemDragEnded (colliderList, dragTarget);
	}

	public override void LevelFinish (bool value, string dialog = "", float delay = 1.5f) {
		base.LevelFinish (value, dialog, delay);
		// The result window opens after delay seconds. PlayerRunOut passes 0, which still waits at
		// least one frame.
		StartCoroutine (OnLevelFinish (value, dialog, delay));
	}
		
	IEnumerator OnLevelFinish (bool value, string dialog = "", float delay = 1.5f) {
		yield return new WaitForSeconds (delay);
		ShowResultWindow (value, dialog);
	}

	public void GuardFindPlayer (string bubble){
		// Freezes stage updates for the rest of the level, because this path always ends in a
		// failed LevelFinish.
		levelState = LevelState.progress;
		StartCoroutine (DoGuardFindPlayer (bubble));
	}

	IEnumerator DoGuardFindPlayer (string bubble){

		//获取角色类
		Transform guard = m_StageA.Guard;
		Transform player = m_StageA.Player.transform;

		//切换表情
		player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> (resPath + "Texture/StageA/zhujiaohaipa");;

		//1秒后向前移动
		ToolTip.Instance .ShowToolTip ("T007001", UITPTYPE.TALK, "别跑小样，在我眼皮底下偷偷默默的搞小动作，你当我看不到你？", new Vector3(guard.position.x+1.0f,guard.position.y+2.2f,guard.position.z), 0, 1.0f);
		// Scale 1 is the east-facing pose, the same convention UpdateGuardDir uses.
		guard.localScale = new Vector3 (1.0f,1.0f,1.0f);
		yield return new WaitForSeconds (1.0f);
		// The guard moves to half a unit left of the player over 0.5 s. The 0.6 s wait lets the
		// move finish before the hit effect appears.
		guard.DOLocalMoveX (player.localPosition.x - 0.5f, 0.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.6f);

		//镜头抖动一下
		CameraShake();
		GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject> ("Level/Common/Effect/HitBAM"),null,true);
		hitBAM.transform.SetParent(m_StageA.gameObject.transform);
		// The hit effect is parented to stage A, so it is hidden together with the stage, and it
		// sits at the player's x and y with z at -5.
		hitBAM.transform.localPosition = new Vector3(player.localPosition.x,player.localPosition.y,-5f);

		//播放声音
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/打人音效", false);
		// Uses the default 1.5 s delay, so the hit effect and sound play before the failure
		// window.
		LevelFinish (false,bubble);

	}

	public void GuardFindFrog(Transform frog){
		StartCoroutine (DoGuardFindFrog (frog));
	}

	IEnumerator DoGuardFindFrog(Transform frog){

		//播放声音
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/蛤蟆叫", false);
		ToolTip.Instance .ShowToolTip ("T007002", UITPTYPE.TALK, frog.gameObject, "呱呱。。呱呱。。", 0, 1.0f);
		// StageA increments frogUseCount before calling here, so drops one and two take the else
		// branch and the guard looks. On the third drop the count is 3, the frog only croaks and
		// hops away, and the guard keeps walking.
		if(m_StageA.frogUseCount==3){
			yield return new WaitForSeconds (1.0f);
			Vector3 pos = frog.localPosition;
			Vector3[] path = new [] {
				new Vector3(pos.x-0.5f,4.76f,-1.2f),new Vector3(pos.x-1,0.0f,-1f)
			};

			// Catmull-Rom curve through an apex half a unit left at y 4.76, landing one unit left
			// at y 0, over 1.5 s.
			frog.DOLocalPath(path, 1.5f, PathType.CatmullRom, PathMode.Ignore , 5);
		}else{
			// "watchFrog" stops the walk branch of StageA.Update, and progress stops Update from
			// ticking the stage at all.
			m_StageA.guardState="watchFrog";
			levelState = LevelState.progress;

			Transform guard = m_StageA.Guard;

			//转向蛙惊讶
			string dir="East";
			// The guard turns toward the frog: west when the frog lies at a smaller x, east
			// otherwise.
			if(frog.localPosition.x < guard.localPosition.x){
				dir = "West";
			}else{
				dir = "East";
			}
			m_StageA.UpdateGuardDir(dir);
			SoundManager.instance .PlaySound ("sfx/Sound/L000007/瘦子看到青蛙惊讶的声音", false);
			ToolTip.Instance .ShowToolTip ("T007003", UITPTYPE.TALK, guard.gameObject, "什么东西？原来是只可爱的小青蛙。", 0, 1.0f);
			yield return new WaitForSeconds (1.0f);

			Vector3 pos = frog.localPosition;
			Vector3[] path = new [] {
				new Vector3(pos.x-0.5f,4.76f,-1.2f),new Vector3(pos.x-1f,0.0f,-1f)
			};
			frog.DOLocalPath(path, 1.5f, PathType.CatmullRom, PathMode.Ignore , 5);

			levelState = LevelState.normal;
			m_StageA.guardState="walk";
			// After the hop the guard walks on facing away from the frog. For example, a frog to
			// the west leaves the guard facing east.
			if(dir =="East"){
				dir = "West";
			}else{
				dir = "East";
			}
			m_StageA.UpdateGuardDir(dir);
		}
	}

	public void PlayerJumpToBridge(){
		levelState = LevelState.progress;
		StartCoroutine (DoPlayerJumpToBridge ());
	}

	IEnumerator DoPlayerJumpToBridge(){
		Transform player = m_StageA.Player.transform;
		Vector3 pos = player.localPosition;
		//动画
		Vector3[] path = new [] {
			new Vector3(pos.x,1f,-3f),new Vector3(pos.x+1.6f,1.72f,-2f)
		};
		// Arcs the player 1.6 units right onto the bridge over 0.5 s, with the jump sprite shown
		// until the wait ends.
		player.DOLocalPath(path, 0.5f, PathType.CatmullRom, PathMode.Ignore , 5).SetEase(Ease.Linear);

		player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (resPath + "Texture/StageA/zhujiaotiao");
		yield return new WaitForSeconds (0.5f);
		player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (resPath + "Texture/StageA/zhujiao");

		//如果蛙已经被处理了，并且瘦子不在眼前，就跳跃成功
		if(m_StageA.frogUseCount == 3 && m_StageA.guardDir=="West"){

			player.transform.localScale = new Vector3 (-1.0f,1.0f,1.0f);
			player.transform.DOLocalMoveX (11.17f, 0.5f);
			yield return new WaitForSeconds (0.5f);
			// With isFinish set, later clicks on the drop area in stage A go straight to stage B
			// instead of jumping again.
			m_StageA.isFinish = true;//进入B龙王殿
			curStageName = "StageB";
			levelState = LevelState.normal;
		}else{
			GuardFindPlayer("什么？我这等身手都会被发现，他到底是谁？难道是江湖中传闻的东淫西贱南骚北荡？");
		}
	}

	public void StageBGuardFindPlayer(string finishLines){
		
		//如果在追逐青蛙，就停住追逐的动作
		if(guardCatchUpFrog!=null){
			// Stops the chase sequence so its later steps (the guard returning to sleep) cannot
			// run during the capture.
			StopCoroutine (guardCatchUpFrog);
		}

		levelState = LevelState.progress;
		StartCoroutine (DoStageBGuardFindPlayer ( finishLines));
	}

	IEnumerator DoStageBGuardFindPlayer(string finishLines){

		//获取角色类
		Transform guard = m_StageB.Guard;
		Transform player = m_StageB.Player;

		// Kills the guard's running tweens, such as the chase move, before it turns and charges.
		guard.transform.DOKill();
		guard.localScale= new Vector3(-1.0f,1.0f,1.0f);
		//切换表情
		guard.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> (resPath + "Texture/StageB/shouweifawei");

		//1秒后向前移动
		ToolTip.Instance .ShowToolTip ("T007004", UITPTYPE.TALK, m_StageB.Guard.gameObject, "小毛贼，哪里逃！", 0, 1.0f);
		yield return new WaitForSeconds (1.0f);
		// Same timing as the stage A capture: a 0.5 s move, then a 0.6 s wait before the hit.
		guard.DOLocalMoveX (player.localPosition.x - 0.5f, 0.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.6f);

		//镜头抖动一下
		CameraShake();
		GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject> ("Level/Common/Effect/HitBAM"),null,true);
		hitBAM.transform.SetParent(m_StageB.gameObject.transform);
		hitBAM.transform.localPosition = new Vector3(player.localPosition.x,player.localPosition.y,-5f);

		//播放声音
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/打人音效", false);
		LevelFinish (false,finishLines);
	}

	//追蛙行为
	public void GuardCatchUpFrog(){
		levelState = LevelState.progress;
		// The handle is kept so StageBGuardFindPlayer and PlayerRunOut can stop this sequence.
		guardCatchUpFrog = StartCoroutine (DoGuardCatchUpFrog());
	}

	IEnumerator DoGuardCatchUpFrog(){
		Transform guard = m_StageB.Guard;

		//镜头抖动一下
		CameraShake();
		GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject> ("Level/Common/Effect/HitBAM"),null,true);
		hitBAM.transform.SetParent(m_StageB.gameObject.transform.FindChild("Effect"));
		hitBAM.transform.localPosition = new Vector3(guard.localPosition.x,guard.localPosition.y,-5f);

		//播放声音
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/打人音效", false);

		//出现青蛙在黑暗中跳动
		Transform frog = m_StageB.Frog;
		frog.gameObject.SetActive (true);
		// The frog slides 8 units left over 2 s while the guard reacts.
		frog.DOLocalMoveX (frog.localPosition.x - 8f, 2f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.3f);
		ToolTip.Instance .ShowToolTip ("T007005", UITPTYPE.TALK, guard.gameObject, "可爱的小青蛙！！！等等我", 0, 1.0f);
		guard.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (resPath + "Texture/StageB/shouweifaxian");;
		yield return new WaitForSeconds (1.0f);

		//播放声音
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/人物移动的跑步声", false);

		//瘦子追逐青蛙
		guard.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (resPath + "Texture/StageB/shouweizhuaqingwa");
		// The guard drops 0.5 units for the chase pose; the second step after the chase adds the
		// 0.5 back.
		guard.localPosition = new Vector3(guard.localPosition.x,guard.localPosition.y-0.5f,guard.localPosition.z);

		//跑起来啊
		guard.DOLocalMoveX (guard.localPosition.x - 8f, 0.5f).SetEase(Ease.Linear);
		// "out" tells StageB that opening the door now leads to the escape, not to a capture.
		m_StageB.guardState="out";

		// Returns control to the player during the 3 s the guard is away.
		levelState = LevelState.normal;

		//停止跑动，开始睡觉
		yield return new WaitForSeconds (3f);

		//播放声音
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/人物移动的跑步声", false);

		// "stay" is set before the walk back, so from here on a door opened with the key triggers
		// the capture.
		m_StageB.guardState="stay";
		guard.GetComponent<SpriteRenderer> ().sprite =  Resources.Load<Sprite> (resPath + "Texture/StageB/shouweifaxian");
		guard.localScale = new Vector3 (-1.0f,1.0f,1.0f);
		guard.transform.DOLocalMoveX (guard.localPosition.x + 8f, 0.5f).SetEase(Ease.Linear);
		yield return  new WaitForSeconds (0.5f);
		guard.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (resPath + "Texture/StageB/shouweishuijiao");;
		guard.localPosition = new Vector3(guard.localPosition.x,guard.localPosition.y+0.5f,guard.localPosition.z);
		guard.localScale = new Vector3 (1.0f,1.0f,1.0f);

	}

	//角色跑出去获得胜利
	public void PlayerRunOut(){
		levelState = LevelState.progress;

		//如果在追逐青蛙，就停住追逐的动作
		if(guardCatchUpFrog!=null){
			StopCoroutine (guardCatchUpFrog);
		}
		// Its LevelFinish(true) call is the only path here that ends the level as a success.
		StartCoroutine (DoPlayerRunOut());
	}

	IEnumerator DoPlayerRunOut(){

		//播放声音
		SoundManager.instance.PlaySound ("sfx/Sound/L000007/开门声", false);
	


		Transform player = m_StageB.Player;

		player.GetComponent<Animator>().Play("PlayerRun");
		// Runs the player to the doorway at (7.35, 0.6) in 0.5 s, then hides the player before the
		// success result.
		player.DOLocalMove (new Vector3 (7.35f, 0.6f, -3f), 0.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.5f);
		player.gameObject.SetActive (false);
		LevelFinish (true,"too young ,too simple ,some times navie,这些小伙子们还是太年轻了啊！",0);
	}
	#endregion
}
