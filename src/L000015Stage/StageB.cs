/*
 * Builds stage B's fighters and the NewDay overlay and handles its input. Dropping a skill item on
 * the player starts the fight, and clicking NewDay returns early to stage A.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace L000015Stage
{
	public class StageB : IStage
	{
		public L000015 l000015;
		public GameObject gameObject;
		public string name = "StageB";

		public GameObject Bg;
		public GameObject Door;
		public GameObject Player;
		public GameObject ShiFu;
		public GameObject Player_Idle;
		public GameObject Player_Attack;
		public GameObject ShiFu_Idle;
		public GameObject ShiFu_Attack;
		public GameObject NewDay;

		/// <summary>
		/// Player_Idle and Player_Attack sit under Player, and the ShiFu pair under ShiFu, so
		/// positioning the parents moves both poses.
		/// </summary>
		public StageB(GameObject blackBoard)
		{
			gameObject = blackBoard.transform.FindChild ("StageB").gameObject;
			l000015 = blackBoard.GetComponent<L000015> ();

			Bg = l000015.CreateTriggerObject (name + "/Bg", false);
			Sprite[] bgSp = Resources.LoadAll<Sprite> ("Level/Common/Texture/Bg_" + l000015.levelData.id + "_" + name);
			l000015.DrawTiledTexture (bgSp, Bg.transform, false);
			Door = l000015.CreateTriggerObject (name + "/Door" , true);
			Player = l000015.CreateTriggerObject (name + "/Player" , true);
			ShiFu = l000015.CreateTriggerObject (name + "/ShiFu", true);
			Player_Idle = l000015.CreateTriggerObject (name + "/Player/zhujiao", false);
			Player_Attack = l000015.CreateTriggerObject (name + "/Player/zhujiao2", false);
			ShiFu_Idle = l000015.CreateTriggerObject (name + "/ShiFu/shifu" , false);
			ShiFu_Attack = l000015.CreateTriggerObject (name + "/ShiFu/shifu2" , false);
			NewDay = l000015.CreateTriggerObject (name + "/NewDay" , true);
		}

		public void OnPointerClick(GameObject target)
		{
			// Repeats StartNewDay's reset without waiting, then switches to stage A and sets
			// IsNewDay so the pending fade callback no longer switches stages.
			if (target == NewDay)
			{
				NewDay.transform.DOKill ();
				NewDay.SetActive (false);

				ShiFu_Attack.transform.localPosition = new Vector3 (-0.19f, 0, 0);
				Player_Attack.transform.localPosition = new Vector3 (-0.06f, 0, 0);
				Player.transform.position = new Vector3 (5.8f ,-0.64f ,-3f);
				ShiFu.transform.position = new Vector3 (-5.4f, -0.64f, -3f);
				ShiFu_Idle.SetActive (true);
				ShiFu_Attack.SetActive (false);
				Player_Attack.SetActive (false);
				Player_Idle.SetActive (true);
				l000015.IsGetSkill = false;
				l000015.PlayerGetZhao = "";
				l000015.vsBar.RHpData.hp = 100;
				l000015.vsBar.UpdateRBarHpView ();
				l000015.vsBar.LHpData.hp = 100;
				l000015.vsBar.UpdateLBarHpView ();
				l000015.ChangeStage(delegate{
                    l000015.curStageName = "StageA";
                    l000015.IsNewDay = true;
                });
			}
		}

		public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
		{
			bool isAccept = false;
			// The drop is accepted only onto Player and only for the three skill item ids. The
			// attack child shown is picked from PlayerGetZhao, not from the dropped item's id.
			if (colliderList.Contains (Player)) {
				if (dragTarget.GetComponent<UIDragItem> ().itemVO.itemId == "B015001" || dragTarget.GetComponent<UIDragItem> ().itemVO.itemId == "B015002" || dragTarget.GetComponent<UIDragItem> ().itemVO.itemId == "B015003") 
				{
                    
					l000015.EquipWeapon ();
					isAccept = true;
				}
			}

			return isAccept;
		}
	}
}
