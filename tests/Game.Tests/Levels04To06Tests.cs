/*
 * Plays levels L000004 to L000006 through Play scripts. Each test enters a level, loses it, then
 * calls EnterLevel again so the winning run starts from scratch, and checks the save file of that
 * second run. A last test checks that leaving a level during two overlapping camera shakes puts
 * the camera back where it was.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels L000004 to L000006 entered from the map: one lose path, then the win path, through the player.
    /// </summary>
    public class Levels04To06Tests
    {
        const string Result = "LevelResultWindow(Clone)/ResultLb";
        const string Slot1 = "itemSlot1/ItemContainer(Clone)";
        const string Slot2 = "itemSlot2/ItemContainer(Clone)";
        /// <summary>
        /// A whole command rather than a path, so it can sit directly in a Play.Do list to close
        /// the reward window.
        /// </summary>
        const string Reward = "click RewardWindow(Clone)";

        [Fact]
        public void L000004_TappingTheBullyLoses_AWeaponWhileHePicksUpThePurseWins()
        {
            // This first run is only used for its loss. Its directory is not kept.
            Play.EnterLevel(4);
            Play.Do("click Enemy", "wait 1.4");
            Assert.Equal("败在秘籍：【宇宙超级无敌张三丰神功之黄浦江无极象拔蚌铁拳】之下是你的荣幸！", Play.Text(Result));
            Assert.Empty(Engine.errors);

            string dir = Play.EnterLevel(4);
            // The weapon is dragged onto Player one second after clicking him. The test name ties
            // the win to this timing, while he picks up the purse.
            Play.Do("click Weapon1", "wait 0.1", Reward, "wait 1", "click L000004(Clone)/Player", "wait 1",
                "drag " + Slot1 + " L000004(Clone)/Player", "wait 1.7");
            Assert.Equal("我张有忌从裤裆中扔出来的血汗钱，是你敢随便拿的？谁给你的勇气？谁给你的自信？嗯？", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[4].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000005_TappingTheBullyLoses_TheAxeUnderTheCloudWins()
        {
            Play.EnterLevel(5);
            Play.Do("click Enemy", "wait 1.4");
            Assert.Equal("过关重点不是我啊，亲！", Play.Text(Result));
            Assert.Empty(Engine.errors);

            string dir = Play.EnterLevel(5);
            // The 3.7-second wait covers the animation before the result window appears.
            Play.Do("click Weapon3", "wait 0.1", Reward, "wait 1", "drag " + Slot1 + " L000005(Clone)/Player", "wait 3.7");
            Assert.Equal("雷雨天还用铁棍？当你自己是避雷针那？哈哈哈哈哈哈……", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[5].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000006_StaringAtTheGuardLoses_PurseKnifeAndBoneGetIntoTheHouse()
        {
            Play.EnterLevel(6);
            Play.Do("click StageA/Enemy1", "wait 1.2");
            Assert.Equal("你当我是阿炳吗？那么大个人这么直勾勾的盯着我看？二泉映月？", Play.Text(Result));
            Assert.Empty(Engine.errors);

            string dir = Play.EnterLevel(6);
            // ShuCongLeft is clicked twice with waits in between. The stone's local position is
            // then checked exactly.
            Play.Do("click ShuCongLeft", "wait 0.4", "click ShuCongLeft", "wait 0.45");
            Assert.Equal(new Vector3(-6.27f, -3.2f, -2), Play.Find("StageA/Stone").transform.localPosition);
            // This sequence takes the bone, then the purse, and drags the purse from slot 2 onto
            // the guard. It then takes the knife and clicks QianBaoDrop, and each reward window is
            // clicked away before the next step.
            Play.Do("click Bird", "wait 2", "click StageA/Bone", "wait 0.1", Reward, "wait 1",
                "click ShuCongRight", "wait 0.6", "click QianBao", "wait 0.1", Reward, "wait 1",
                "drag " + Slot2 + " StageA/Enemy1", "wait 2", "click Knife", "wait 0.1", Reward, "wait 1",
                "click QianBaoDrop", "wait 0.3");
            // After QianBaoDrop, no HitBAM object may be left in the scene.
            Assert.Null(Play.Find("HitBAM(Clone)"));
            // Slot 2 goes to the guard and slot 1 to the bone area. Together they win after 2.6
            // seconds.
            Play.Do("drag " + Slot2 + " StageB/ShouWei", "drag " + Slot1 + " StageB/BoneArea", "wait 2.6");
            Assert.Equal("哈哈，小爷我略施小计，就把这些人耍的团团转，连我都佩服我自己！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[6].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void LeavingALevelDuringTwoOverlappingCameraShakes_PutsTheCameraBack()
        {
            Play.EnterLevel(4);
            // The camera's start position is recorded before any shake.
            Transform camera = Play.Find("MainCamera").transform;
            Vector3 origin = camera.position;
            // Enemy and QunZhongArea are clicked 0.1 seconds apart so their shakes overlap. The
            // settings open while the camera is still moved.
            Play.Do("click Enemy", "wait 0.1", "click QunZhongArea", "wait 0.3", "click SettingBtn", "wait 0.4");
            Assert.NotEqual(origin, camera.position);

            // After BackBtn the camera must be exactly at its start position.
            Play.Do("click SettingWindow(Clone)/BackBtn", "wait 0.5");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Equal(origin, camera.position);
            Assert.Empty(Engine.errors);
        }
    }
}
