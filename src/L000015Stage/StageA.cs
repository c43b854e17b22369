/*
 * Builds stage A's objects and handles its clicks: picking a skill, talking to the player or
 * skull, and leaving through the door. It writes the chosen skill to the shared L000015 state,
 * which the duel and stage B read later.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace L000015Stage
{
	public class StageA : IStage
	{
		public L000015 l000015;
		public GameObject gameObject;
		public string name = "StageA";

		public GameObject Bg;
		public GameObject Player;
		public GameObject SkillJian;
		public GameObject SkillDao;
		public GameObject SkillZhang;
		public GameObject QiaoMen;
		public GameObject Door;
		public GameObject KuLou;

		private bool IsGetSkillJian;
		private bool IsGetSkillDao;
		private bool IsGetSkillZhang;
	

		/// <summary>
		/// blackBoard is the level root; it needs a StageA child and an L000015 component.
		/// Background sprites load from a path built from the level id and this stage's name and
		/// are tiled under Bg.
		/// </summary>
		public StageA(GameObject blackBoard)
		{
			gameObject = blackBoard.transform.FindChild ("StageA").gameObject;
			l000015 = blackBoard.GetComponent<L000015> ();

			Bg = l000015.CreateTriggerObject (name + "/Bg", false);
			Sprite[] bgSp = Resources.LoadAll<Sprite> ("Level/Common/Texture/Bg_" + l000015.levelData.id + "_" + name);
			l000015.DrawTiledTexture (bgSp, Bg.transform, false);

			Player = l000015.CreateTriggerObject (name + "/zhujiao" , true);
			SkillJian = l000015.CreateTriggerObject (name + "/skill_jian", true);
			SkillDao = l000015.CreateTriggerObject (name + "/skill_dao", true);
			SkillZhang = l000015.CreateTriggerObject (name + "/skill_zhang", true);
			QiaoMen = l000015.CreateTriggerObject (name + "/QiaoMen", false);
			Door = l000015.CreateTriggerObject (name + "/Door", true);
			KuLou = l000015.CreateTriggerObject (name + "/KuLou", true);

		}

		public void OnPointerClick(GameObject target)
		{
			// Leaving without a skill fails at once. Otherwise the duel is rolled before the stage
			// change, so ShifuWeaponIndex and IsPlayerNowLose are set before stage B plays the
			// fight. The callback switches stages through the curStageName setter.
			if (target == Door) 
			{
				if (!l000015.IsGetSkill) 
				{
					l000015.DoLevelFinish (false, "赤手空拳出去也是输，下回记得学好招式再出门。",0);
					return;
				}
				l000015.JudgmentDuiJue ();
				l000015.ChangeStage (delegate {
					l000015.curStageName = "StageB";
                    SoundManager.instance.PlaySound("sfx/Sound/L000015/开门声");
                    
                });
			}
			else if (target == Player) 
			{
				// The tooltip id and text depend on whether a skill has been picked.
				if (l000015.IsGetSkill)
				{
					ToolTip.Instance.ShowToolTip ("T015001", UITPTYPE.THINK , "师傅，你等着，我已经想好破解你的招式了！", new Vector3 (Player.transform.position.x + 1.2f, Player.transform.position.y + 2.2f));
				} 
				else
				{
					ToolTip.Instance.ShowToolTip ("T015002", UITPTYPE.THINK , "师傅马上就来了，我得赶紧想用什么招式了！", new Vector3 (Player.transform.position.x + 1.2f, Player.transform.position.y + 2.2f));
				}
			}
			else if (target == KuLou) 
			{
                SoundManager.instance.PlaySound("sfx/Sound/L000015/骷髅");
                ToolTip.Instance.ShowToolTip ("T015003", UITPTYPE.THINK , "老子必胜绝学都在墙上，就看有缘人来！", new Vector3 (KuLou.transform.position.x + 1.2f, KuLou.transform.position.y + 1.2f));
			}
			else if (target == SkillJian) 
			{
				// A different skill already chosen fails the level. A first pick grants item
				// B015001 and records the choice, and clicking the same skill again does nothing.
				// The other two skill branches follow this pattern with B015002 and B015003.
				if (l000015.PlayerGetZhao != "" && l000015.PlayerGetZhao != "skill_jian") 
				{
					l000015.DoLevelFinish (false, "你要对自己的选择负责，三心二意只能一事无成。", 0);
					return;
				}
				if (l000015.PlayerGetZhao == "" && !l000015.IsGetSkill)
				{
                    SoundManager.instance.PlaySound("sfx/Sound/L000015/获得技能");
                    l000015.OnItemClickCallback (new ItemVO (l000015.levelData.allItemDic ["B015001"]));
					l000015.IsGetSkill = true;
					l000015.PlayerGetZhao = "skill_jian";
				}
				
			}
			else if (target == SkillDao) 
			{
				if (l000015.PlayerGetZhao != "" && l000015.PlayerGetZhao != "skill_dao") 
				{
					l000015.DoLevelFinish (false, "你要对自己的选择负责，三心二意只能一事无成。", 0);
					return;
				}
				if (l000015.PlayerGetZhao == "" && !l000015.IsGetSkill)
				{
                    SoundManager.instance.PlaySound("sfx/Sound/L000015/获得技能");
                    l000015.OnItemClickCallback (new ItemVO (l000015.levelData.allItemDic ["B015002"]));
					l000015.IsGetSkill = true;
					l000015.PlayerGetZhao = "skill_dao";
				}
				
			}
			else if (target == SkillZhang) 
			{
				if (l000015.PlayerGetZhao != "" && l000015.PlayerGetZhao != "skill_zhang") 
				{
					l000015.DoLevelFinish (false, "你要对自己的选择负责，三心二意只能一事无成。", 0);
					return;
				}
				if (l000015.PlayerGetZhao == "" && !l000015.IsGetSkill)
				{
                    SoundManager.instance.PlaySound("sfx/Sound/L000015/获得技能");
                    l000015.OnItemClickCallback (new ItemVO (l000015.levelData.allItemDic ["B015003"]));
					l000015.IsGetSkill = true;
					l000015.PlayerGetZhao = "skill_zhang";
				}
				
			}
		}

		/// <summary>
		/// Stage A accepts no drops; every drag returns false.
		/// </summary>
		public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
		{
			bool isAccept = false;

			return isAccept;
		}
	}

}
