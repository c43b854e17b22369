/*
 * Stage A: a guard patrols while the player plants frog items to distract him and then jumps to
 * the bridge. The constructor binds the stage's child objects through the owning L000007 and turns
 * the frog and the spawned stones into items. Update moves the guard back and forth while
 * guardState is "walk". A frog drop is judged on what the guard can see and how far away it is,
 * and L000007 plays the resulting sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace L000007Stage
{
	public class StageA : IStage
	{
		//Logic类
		public L000007 l000007;

		//资源类
		public GameObject gameObject;
		public GameObject Bg;
		public GameObject CaoCong;
		public GameObject CaoCong2;
		public GameObject Frog;

		public GameObject Player;
		public Transform Guard;
		public GameObject FrogDropArea;

		/// <summary>
		/// Distance moved on each Update call, not scaled by deltaTime.
		/// </summary>
		const float SPEED = 0.1f;

		//本类数据
		public string name="StageA";
		float m_moveSpeed=SPEED;
		/// <summary>
		/// Values used: "walk" (the only one Update moves), "watchFrog" and "findPlayer".
		/// </summary>
		public string guardState = "walk";
		/// <summary>
		/// "East" or "West", kept in step with the guard's x scale by UpdateGuardDir.
		/// </summary>
		public string guardDir = "East";
		private float m_time;
		/// <summary>
		/// Number of frog drops that distracted the guard; new drops are accepted only while it is
		/// below 3.
		/// </summary>
		public int frogUseCount;
		/// <summary>
		/// Set by L000007 after a successful bridge jump.
		/// </summary>
		public bool isFinish;
		public StageA(GameObject blackBoard){
			gameObject = blackBoard.transform.FindChild ("StageA").gameObject;

			l000007 = blackBoard.GetComponent<L000007> ();

			//由T命名，默认IsVisible=true
			Bg = l000007.CreateTriggerObject (name + "/Bg",false);
			CaoCong = l000007.CreateTriggerObject (name + "/CaoCong");
			CaoCong2 = l000007.CreateTriggerObject (name + "/CaoCong2");
			Frog= l000007.CreateTriggerObject(name + "/Frog",true,new ItemVO(l000007.levelData.allItemDic ["B007001"], 1));
			Player = l000007.CreateTriggerObject (name + "/Player");
			Guard = l000007.CreateTriggerObject (name + "/Guard").transform;
			FrogDropArea = l000007.CreateTriggerObject (name + "/FrogDropArea");

			// Background tiles are loaded by level id and stage name and drawn onto Bg.
			Sprite[] Sprites = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000007.levelData.id+"_"+name);
			l000007.DrawTiledTexture(Sprites,Bg.transform,true);

		}

		public  void OnPointerClick(GameObject target){
			if(target == CaoCong){
				SoundManager.instance.PlaySound ("sfx/Sound/L000007/草丛音效", false);
				// Disabling the collider makes the bush a one-time click, so the frog comes out
				// only once.
				CaoCong.GetComponent<BoxCollider2D> ().enabled = false;
				Frog.transform.DOLocalMove (new Vector3 (-4.8f, -1.99f, -3f), 0.5f);
			}else if( target == Frog){
				
				SoundManager.instance.PlaySound ("sfx/Sound/L000007/蛤蟆叫", false);

			}else if (target == CaoCong2) {
				SoundManager.instance.PlaySound ("sfx/Sound/L000007/草丛音效", false);
				// CaoCong2 keeps its collider, so each click spawns another stone item.
				GameObject AddObj = GameManager.instance.Instantiate(Resources.Load<GameObject>(l000007.resPath+"Stone"),null,true);
				AddObj.transform.SetParent (gameObject.transform);
				AddObj.transform.localPosition = new Vector3 (1.71f, -3.25f, -2.9f);
				AddObj.transform.DOLocalMove (new Vector3 (4.32f, -2.45f, -2.9f), 0.5f);
				l000007.CreateTriggerObject(AddObj,true,new ItemVO (l000007.levelData.allItemDic["B007002"], 1));
			}else if(target == FrogDropArea){
				// After the jump, the drop area becomes the way back to stage B.
				if(isFinish){
					l000007.curStageName = "StageB";
				}else{
					l000007.PlayerJumpToBridge ();
				}
			}
		}
		public  bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget){

			bool isTrigger = false;

			//拖动青蛙放置到FrogDropArea
			if (colliderList.Contains (FrogDropArea) && dragTarget.GetComponent<UIDragItem> ().itemVO.itemId == "B007001" && frogUseCount < 3) {

				Transform NewFrog = new GameObject ("Frog").transform;
				NewFrog.SetParent (gameObject.transform);
				NewFrog.position = new Vector3 (dragTarget.transform.position.x, dragTarget.transform.position.y, -2.1f);
				// The planted frog is a bare sprite at the drop point, z -2.1, with no collider or
				// trigger.
				NewFrog.gameObject.AddComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (dragTarget.GetComponent<UIDragItem> ().itemVO.itemData.imagePath);

				isTrigger = true;

				//如果瘦子能看到放下去的蛙，就触发惊讶，立即离开动作
				bool isWatch=false;
				// Traced: a guard at x 0 facing East sees a frog at x -4 but not one at x 4;
				// facing West it is the reverse.
				if ((guardDir == "East" && ((NewFrog.localPosition.x < Guard.localPosition.x))) ||(guardDir=="West" && ((NewFrog.localPosition.x > Guard.localPosition.x)))) {
					isWatch = true;
				}

				//如果依然没有看到你就失败-.-
				if (Mathf.Abs(NewFrog.localPosition.x - Guard.localPosition.x) >= 3 && isWatch) {
					frogUseCount++;
					l000007.GuardFindFrog (NewFrog);
				} else {
					guardState="findPlayer";
					l000007.GuardFindPlayer("什么？我这等身手都会被发现，他到底是谁？难道是江湖中传闻的东淫西贱南骚北荡？");
				}

			}else{
				//被拖出去的其他东西没啥用啊
			}

			return isTrigger;
		}

		public  void Update(){

			if(guardState == "walk"){
				float deltaTime = Time.deltaTime;

				m_time += deltaTime * 1;
				float newX=Guard.localPosition.x;
				float y=Guard.localPosition.y;
				float z=Guard.localPosition.z;
				// The bounds are tested before stepping, so the guard can pass a bound by up to
				// one step, e.g. from 4.45 to 4.55, before turning.
				if (newX>= 4.5f) {
					m_moveSpeed = -SPEED;
					UpdateGuardDir("West");
				}else if( newX<= -5.5f) {
					m_moveSpeed = SPEED;
					UpdateGuardDir("East");
				}
				newX += m_moveSpeed;
				Guard.localPosition = new Vector3 (newX,y,z);

				//每走6秒冒一次头
				if (m_time >= 6.0f) {
					m_time = 0.0f;
					ToolTip.Instance .ShowToolTip ("T007006", UITPTYPE.THINK, Guard.gameObject, "芽儿哟，出大事了，我怎么感觉自己要翻车。", 0, 2.0f);

				}
			}
		}

		public void UpdateGuardDir(string dir){
			guardDir = dir;
			// Any value other than "East" is stored as given but drawn as west-facing.
			if (dir == "East") {
				Guard.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			} else {
				Guard.transform.localScale = new Vector3 (-1.0f, 1.0f, 1.0f);
			}
		}
	}
}
