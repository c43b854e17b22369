/*
 * Plays levels L000010 to L000012 through Play scripts. Each test enters a level once, loses it,
 * presses Retry, then wins in the rebuilt level, whose result text and save flag are checked.
 * Level 10 moves the player by screen taps and makes contact through "touch" commands. Levels 11
 * and 12 work by picking items up and dragging them onto characters.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels L000010 to L000012 entered from the chapter map: one lose path, Retry, then the win path.
    /// </summary>
    public class Levels10To12Tests
    {
        const string Slot1 = "itemSlot1/ItemContainer(Clone)";

        /// <summary>
        /// Read again on every call, so each assertion sees the label of the result window
        /// currently open.
        /// </summary>
        static string Result()
        {
            return Play.Text("LevelResultWindow(Clone)/ResultLb");
        }

        [Fact]
        public void L000010_CaughtByAGuard_Loses_SwitchGemExit_Wins()
        {
            string dir = Play.EnterLevel(10);
            Transform player = Play.Find("L000010(Clone)/Player").transform;
            // A tap at (1200, 700) must have carried the player into positive x and y within half
            // a second.
            Play.Do("tap 1200 700", "wait 0.5");
            Assert.True(player.position.x > 0 && player.position.y > 0);
            Play.Do("touch Guard1 L000010(Clone)/Player", "wait 0.1");
            Assert.Equal("这些门卫都是练过轻功的吧，完全躲不开啊，跑得好快，我看他们都可以参加马拉松了。", Result());

            // After Retry the player walks to the switch JiGuan and touches it twice, 0.1 seconds
            // apart.
            Play.Do("click RetryBtn", "wait 0.1", "tap 1200 400", "wait 0.5", "touch L000010(Clone)/Player JiGuan", "wait 0.1",
                "touch L000010(Clone)/Player JiGuan");
            // No object named Audio:打开机关门 may remain after the two touches.
            Assert.Null(Play.Find("Audio:打开机关门"));
            // Walking to BaoShi and touching it puts one gem in slot 1.
            Play.Do("tap 700 400", "wait 0.5", "touch L000010(Clone)/Player BaoShi", "wait 0.1", "click RewardWindow(Clone)", "wait 1");
            Assert.Equal("x1", Play.Text(Slot1 + "/ItemNumLb"));
            Play.Do("tap 960 900", "wait 0.5", "touch L000010(Clone)/Player Exit", "wait 0.1");
            Assert.Equal("列祖列宗们，不孝子孙有忌终于拿回了咱们老张家的祖传宝贝了，呜呜呜。", Result());
            Assert.True(Play.Saved(dir).levelList[10].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000011_SwordToTheMaster_Loses_CoinsBuyTheWineForHim_Wins()
        {
            string dir = Play.EnterLevel(11);
            // Five extra seconds pass with the sword in hand before it is given to LaoTou, which
            // loses.
            Play.Do("click StageA/Sword", "wait 0.1", "click RewardWindow(Clone)", "wait 1", "wait 4");
            Play.Do("drag " + Slot1 + " StageA/LaoTou", "wait 0.1");
            Assert.Equal("这个不能吃…………", Result());

            Play.Do("click RetryBtn", "wait 0.1");
            // Coins TongQian1 to TongQian5 are picked up one at a time. Each has its own reward
            // window, and together they make a stack of five.
            for (int i = 1; i <= 5; i++)
            {
                Play.Do("click StageA/TongQian" + i, "wait 0.1", "click RewardWindow(Clone)", "wait 1");
            }
            Assert.Equal("x5", Play.Text(Slot1 + "/ItemNumLb"));
            // Dragging the stack onto ShiXiong uses all five coins, so the count label goes away.
            Play.Do("click StageA/Arrow", "wait 0.5", "drag " + Slot1 + " StageB/ShiXiong", "wait 0.1");
            Assert.Null(Play.Find(Slot1 + "/ItemNumLb"));
            // His reward is carried back to StageA and given to LaoTou, which wins.
            Play.Do("click RewardWindow(Clone)", "wait 1", "click StageB/Arrow", "wait 0.5");
            Play.Do("drag " + Slot1 + " StageA/LaoTou", "wait 0.1");
            Assert.Equal("咚！咚！咚！解馋啊，虽然酒很馊……做为回报，就教你一套jian法吧。", Result());
            Assert.True(Play.Saved(dir).levelList[11].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000012_FrogClicked_Loses_DragonflyOnThePad_Wins()
        {
            string dir = Play.EnterLevel(12);
            // QingWa is clicked only after 6.5 seconds of play, and that click loses.
            Play.Do("wait 6.5", "click StageA/QingWa", "wait 0.5");
            Assert.Equal("小师弟再上，这青蛙 吃不得吃不得，如果小师弟在场，肯定会让师傅罚我的。", Result());

            Play.Do("click RetryBtn", "wait 0.1", "click StageA/QingTing", "wait 0.1", "click RewardWindow(Clone)", "wait 1");
            // The dragonfly is dropped on the lily pad, and the win takes 12 seconds to play out.
            Play.Do("drag " + Slot1 + " StageA/HeYeArea", "wait 12");
            Assert.Equal("师傅也失败了，那我失败也正常，不用被责罚了，哈哈哈！", Result());
            Assert.True(Play.Saved(dir).levelList[12].isFinish);
            Assert.Empty(Engine.errors);
        }
    }
}
