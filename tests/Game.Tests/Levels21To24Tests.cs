using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels L000021 to L000024 entered from the chapter map: a lose path, then the win path, each ending in
    /// its result window.
    /// </summary>
    public class Levels21To24Tests
    {
        const string Result = "LevelResultWindow(Clone)/ResultLb";
        const string Reward = "click RewardWindow(Clone)";

        [Fact]
        public void L000021_TouchingTheHeroineLoses_TheSoupOfWaterAndGroundHerbsWins()
        {
            string dir = Play.EnterLevel(21);
            Play.Do("click StageA/nvxia", "wait 1.1");
            Assert.Equal("乘人之危，并非侠士所为！", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[21].isFinish);

            Play.Do("click RetryBtn", "wait 0.1", "click StageA/guo", Reward, "wait 1", "click StageA/Export", "wait 0.3",
                "click yeguo", Reward, "wait 1", "click herb", Reward, "wait 1", "click tu", "click renshen", Reward, "wait 1",
                "click Entrance", "wait 0.3");
            // Water, fruit, herb and ginseng lie in slots 1 to 4; the mortar grinds the last three into powder.
            Play.Do("drag itemSlot4/ItemContainer(Clone) yaodao", "drag itemSlot3/ItemContainer(Clone) yaodao",
                "drag itemSlot2/ItemContainer(Clone) yaodao", "wait 1.1", Reward, "wait 1",
                "drag itemSlot1/ItemContainer(Clone) wan", "drag itemSlot2/ItemContainer(Clone) wan", Reward, "wait 1",
                "drag itemSlot1/ItemContainer(Clone) nvxia", "wait 3.4");
            Assert.Equal("你救活了女侠，从此你们成了好朋友！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[21].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000022_KillingTheBeggingVillainLoses_SparingHimWearingTheMirrorWins()
        {
            // With this seed the villain's first move is the thrust, which the chop beats.
            string dir = Play.EnterLevel(22, 1);
            Play.Do("click SkillBar(Clone)/pijian", "wait 1.3", "click ChoiceBar(Clone)/JiBi", "wait 1.6");
            Assert.Equal("由于开发者是一个善良的人，直接击毙，过于心狠手辣！", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[22].isFinish);

            Play.Do("click RetryBtn", "wait 0.1");
            UnityEngine.Random.InitState(1);
            Play.Do("click SkillBar(Clone)/pijian", "wait 1.3", "click XiaoPang", Reward, "wait 1",
                "drag itemSlot1/ItemContainer(Clone) L000022(Clone)/Player", "click ChoiceBar(Clone)/FangGuo", "wait 3.5");
            Assert.Equal("白飘飘，你这几年在江湖算是白混了，受死吧！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[22].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000023_ABystanderClickedLoses_TwoBranchesOnTheFallLineWin()
        {
            string dir = Play.EnterLevel(23, 1);
            Play.Do("click StageA/dama", "wait 2.1");
            Assert.Equal("看我的无敌推推手，知道你瞅啥的后果了吧，让你瞅我。哎哟力气用大了，官老爷不会抓我吧？", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[23].isFinish);

            // Branch, nest branch and branch lie in slots 1 to 3; the hero falls 10 s after the arrow and lands on
            // the two plain branches.
            Play.Do("click RetryBtn", "wait 5", "click jiantou", "wait 0.3", "click shuzhi_1", Reward, "wait 1",
                "click shuzhi_2", Reward, "wait 1", "click shuzhi_3", Reward, "wait 1",
                "drag itemSlot1/ItemContainer(Clone) shuzhiquyu_1", "drag itemSlot3/ItemContainer(Clone) shuzhiquyu_4", "wait 7",
                "touch JumpPlayer shuzhi_1", "wait 0.2", "touch JumpPlayer shuzhi_3", "wait 1.6");
            Assert.Equal("我张无忌就是跳崖，也死不了啊，哈哈哈哈哈哈。", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[23].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000024_NoFrogForTheJuniorLoses_TheCupMissingTheSittingHeroWins_NextOpensGuysWindow()
        {
            // With this seed the junior comes as Xsd_1; the master's cup knocks him away too and the wine shows.
            Play.EnterLevel(24, 1);
            Play.Do("click Frog", Reward, "wait 4.5", "drag itemSlot1/ItemContainer(Clone) Xsd_1", "wait 6.6", "touch Wine Xsd_1",
                "wait 0.5");
            Assert.NotNull(Play.Find("Jiu"));

            // With this seed the junior comes as Xsd_2, whom the master's cup knocks away from the wine.
            string dir = Play.EnterLevel(24, 2);
            Play.Do("wait 8.1");
            Assert.Equal("师兄，你站在门外干什么呢？师傅跟师叔都在里面呢！哦，我懂了你在偷听？听啥呢？让我一起来听听看。", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[24].isFinish);

            UnityEngine.Random.InitState(2);
            Play.Do("click RetryBtn", "wait 0.1", "click Frog", Reward, "wait 4.5", "drag itemSlot1/ItemContainer(Clone) Xsd_2",
                "wait 6.6", "touch Wine Xsd_2", "wait 0.5", "click Jiu", Reward, "wait 3.5",
                "drag itemSlot1/ItemContainer(Clone) Player/cold", "click Quite", Reward, "wait 1",
                "drag itemSlot1/ItemContainer(Clone) Player/touting", "wait 19");
            Assert.Equal("哈哈，我张有忌果然是一表人才，人中之龙啊，能够这么顺利的躲开师傅的暗器，连我都佩服我自己，老铁门赶紧双击一波6666啊。", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[24].isFinish);

            Play.Do("click NextBtn", "wait 0.5");
            Assert.NotNull(Play.Find("LoginView(Clone)"));
            Assert.NotNull(Play.Find("GuysWindow(Clone)"));
            Assert.Empty(Engine.errors);
        }
    }
}
