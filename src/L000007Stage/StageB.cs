/*
 * Stage B: a sleeping guard, a key and a locked door. The constructor binds the stage's objects,
 * makes the key item B007003 and hides the frog until a chase starts. Dropping the key on the door
 * leads to the escape when guardState is "out" and to a capture otherwise. Dropping a frog item on
 * the guard starts L000007's chase, which sets that state for a few seconds. Stones thrown at the
 * guard are counted, and the sixth hit wakes him and the player is caught.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace L000007Stage
{
	public class StageB : IStage
	{
		//Logic类
		public L000007 l000007;

		//资源类
		public GameObject gameObject;
		public GameObject Bg;
		public Transform Player;
		public Transform Guard;
		public Transform Door;
		public Transform YaoShi;
		public Transform Frog;
		public GameObject HuaPing;
		public GameObject FoXiang;
		public GameObject BiHua;

		//本类数据
		public string name="StageB";
		/// <summary>
		/// "stay" means asleep at the post; L000007 sets "out" during the frog chase and "stay"
		/// again when the guard returns.
		/// </summary>
		public string guardState = "stay";

		public bool isDoorOpen = false;
		/// <summary>
		/// Counts stones dropped on the guard; only the drop that brings it to exactly 6 starts the
		/// capture.
		/// </summary>
		public int stoneHitGuardCount;
		private float m_time;
		public StageB(GameObject blackBoard){

			gameObject = blackBoard.transform.FindChild ("StageB").gameObject;

			l000007 = blackBoard.GetComponent<L000007> ();

			//由T命名，默认IsVisible=true
			Bg = l000007.CreateTriggerObject (name + "/Bg",false);
			Player = l000007.CreateTriggerObject (name + "/Player").transform;
			Guard = l000007.CreateTriggerObject (name + "/Guard").transform;
			Door = l000007.CreateTriggerObject (name + "/Door").transform;
			YaoShi = l000007.CreateTriggerObject (name + "/YaoShi",true,new ItemVO (l000007.levelData.allItemDic ["B007003"], 1)).transform;
			Frog= l000007.CreateTriggerObject (name + "/Frog",false).transform;
			HuaPing = l000007.CreateTriggerObject (name + "/HuaPing");
			FoXiang = l000007.CreateTriggerObject (name + "/FoXiang");
			BiHua = l000007.CreateTriggerObject (name + "/BiHua");

			// Hidden until GuardCatchUpFrog shows it.
			Frog.gameObject.SetActive (false);
			Sprite[] Sprites = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000007.levelData.id+"_"+name);
			l000007.DrawTiledTexture(Sprites,Bg.transform,false);

		}

		public  void OnPointerClick(GameObject target){

			if (target == Player.gameObject) {
				
				// Clicking the player switches back to stage A.
				l000007.curStageName = "StageA";

			}else if(target == HuaPing){
				SoundManager.instance.PlaySound ("sfx/Sound/L000007/敲击声", false);
				ToolTip.Instance .ShowToolTip ("T007007", UITPTYPE.TALK, HuaPing, "这花瓶看上去非常的古怪，仿佛身后隐藏着秘密。",0,1.5f);
			}else if(target == FoXiang){
				SoundManager.instance.PlaySound ("sfx/Sound/L000007/敲击声", false);
				ToolTip.Instance .ShowToolTip ("T007008", UITPTYPE.TALK, FoXiang, "这个佛像惟妙惟肖，非常令人惊奇",0,1.5f);
			}else if(target == BiHua){
				SoundManager.instance.PlaySound ("sfx/Sound/L000007/查看猛虎下山图音效", false);
				ToolTip.Instance .ShowToolTip ("T007009", UITPTYPE.TALK, BiHua, "这只咪咪哦不，这只老虎仿佛要从画里跳了出来，深藏玄机。",0,1.5f);
			}else if(target == YaoShi.gameObject){
				SoundManager.instance.PlaySound ("sfx/Sound/L000007/获得钥匙", false);
			}
		}
		public  bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget){
			bool IsDrag = false;

			//钥匙
			if (colliderList.Contains (Door.gameObject)) {
				if(dragTarget.GetComponent<UIDragItem> ().itemVO.itemId =="B007003"){
					IsDrag = true;
					isDoorOpen = true;
					SoundManager.instance.PlaySound ("sfx/Sound/L000007/开门声", false);
					Door.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (l000007.resPath + "Texture/StageB/menkai");
					// Swaps in the open-door sprite and lowers the door 0.36 units to fit it.
					Door.localPosition = new Vector3 (Door.localPosition.x, Door.localPosition.y-0.36f, Door.localPosition.z);
					// Escape works only while the chase has the guard "out"; a sleeping guard
					// wakes and catches the player.
					if(guardState=="stay"){
						l000007.StageBGuardFindPlayer ("哇，好毒，你居然假寐，良心不会痛吗，看来你的良心是石头做的噜。");
					}else{
						l000007.PlayerRunOut ();
					}
				}

			//青蛙在黑暗中跳动
			}else if(colliderList.Contains (Guard.gameObject)){
				if(dragTarget.GetComponent<UIDragItem> ().itemVO.itemId =="B007001"){

					SoundManager.instance.PlaySound ("sfx/Sound/L000007/蛤蟆叫", false);

					IsDrag = true;
					// Each frog dropped on the guard starts a new chase; no count limits it here.
					l000007.GuardCatchUpFrog ();
					
				}else if(dragTarget.GetComponent<UIDragItem> ().itemVO.itemId =="B007002"){
					

					stoneHitGuardCount++;

					IsDrag = true;
					SoundManager.instance.PlaySound ("sfx/Sound/L000007/扔石头", false);

					//镜头抖动一下
					l000007.CameraShake();
					GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject> ("Level/Common/Effect/HitBAM"),null,true);
					// The hit effect goes under the Effect node, which L000007 clears when stage A
					// is entered.
					hitBAM.transform.SetParent(gameObject.transform.FindChild("Effect"));
					hitBAM.transform.localPosition = new Vector3(Guard.localPosition.x,Guard.localPosition.y,-5f);

					if (stoneHitGuardCount == 6) {
						l000007.StageBGuardFindPlayer ("臭小子，敢打扰大爷我的好梦，你不知道我在梦里吃了多少个杜十娘做的美味红烧鸡腿啊，太可恶了！");
					}
				}
			}
			return IsDrag;
		}

		public  void Update(){

			// Sleep talk plays only while the guard is at the post. L000007 also skips this Update
			// while a sequence holds levelState at progress.
			if(guardState == "stay"){
				float deltaTime = Time.deltaTime;
				m_time += deltaTime * 1;
				//每停5秒说一次梦话
				if (m_time >= 5.0f) {
					m_time = 0.0f;
					ToolTip.Instance .ShowToolTip ("T007010", UITPTYPE.TALK, Guard.gameObject, "一只鸡腿，两只鸡腿，三只鸡腿...", 0, 2.0f);

				}
			}
		}
	}
}
