/*
 * Plays levels L000007 to L000009 through Play scripts: a losing run first, then EnterLevel again
 * for a fresh winning run whose save file is checked. Levels 7 and 8 are won by clicks and item
 * drags. In level 9 the player walks to screen positions given by "tap", and "touch" commands make
 * him meet a guard or the exit.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels L000007 to L000009 from the chapter map: a lose path, then the win path.
    /// </summary>
    public class Levels07To09Tests
    {
        const string Result = "LevelResultWindow(Clone)/ResultLb";
        const string Slot1 = "itemSlot1/ItemContainer(Clone)";

        [Fact]
        public void L000007_FrogsDistractTheGuards_TheKeyOpensTheDoor()
        {
            Play.EnterLevel(7);
            // Clicking the drop area with no frog in place is the losing path.
            Play.Do("click StageA/FrogDropArea", "wait 3.7");
            Assert.Equal("什么？我这等身手都会被发现，他到底是谁？难道是江湖中传闻的东淫西贱南骚北荡？", Play.Text(Result));
            Assert.Empty(Engine.errors);

            string dir = Play.EnterLevel(7);
            // The level starts with three of the item in slot 1.
            Assert.Equal("x3", Play.Text(Slot1 + "/ItemNumLb"));
            // The fourth frog hops out of the bush; the patrolling guard is dodged by timing (6 units a second).
            Play.Do("wait 0.1", "click StageA/CaoCong", "wait 0.6", "click StageA/Frog", "wait 0.1", "click RewardWindow(Clone)", "wait 1.1",
                "drag " + Slot1 + " StageA/FrogDropArea", "wait 1.1",
                "drag " + Slot1 + " StageA/FrogDropArea", "wait 1.1",
                "drag " + Slot1 + " StageA/FrogDropArea", "wait 2.2",
                "click StageA/FrogDropArea", "wait 1.1");
            // The frog runs must end with StageB present in the level.
            Assert.NotNull(Play.Find("L000007(Clone)/StageB"));
            // The key is dragged from slot 2 onto the door, since slot 1 is still in use.
            Play.Do("click StageB/YaoShi", "wait 0.1", "click RewardWindow(Clone)", "wait 1",
                "drag " + Slot1 + " StageB/Guard", "wait 1.5",
                "drag itemSlot2/ItemContainer(Clone) StageB/Door", "wait 0.6");
            Assert.Equal("too young ,too simple ,some times navie,这些小伙子们还是太年轻了啊！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[7].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000008_CandlesInOrderOpenTheHole_TheGemWithTheTrapBlockedWins()
        {
            Play.EnterLevel(8);
            // The candle steps are kept in an array because both the losing run and the winning
            // run need them. Each EnterLevel starts the level afresh.
            string[] lightCandles = { "click StageA/HuoZheZi", "wait 0.1", "click RewardWindow(Clone)", "wait 1",
                "drag " + Slot1 + " StageA/LaZhu1", "drag " + Slot1 + " StageA/LaZhu2", "drag " + Slot1 + " StageA/LaZhu3", "wait 0.2" };
            Play.Do(lightCandles);
            // Going into HeiDong straight after the candles is the losing path.
            Play.Do("click StageA/HeiDong", "wait 1.6");
            Assert.Equal("谁这么缺德，这么阴损，居然在画后面还要放一个铃铛，到底是谁想出来的……", Play.Text(Result));
            Assert.Empty(Engine.errors);

            string dir = Play.EnterLevel(8);
            Play.Do(lightCandles);
            // This takes the items from GuaHua, LingDang and Shu, blocks the trap through
            // ShuJiGuanArea, then fetches BaoShi from StageB. Finally it drags slot 3 onto the
            // player.
            Play.Do("click StageA/GuaHua", "click StageA/LingDang", "wait 0.1", "click RewardWindow(Clone)", "wait 1",
                "click StageA/Shu", "wait 0.1", "click RewardWindow(Clone)", "wait 1",
                "drag itemSlot3/ItemContainer(Clone) StageA/ShuJiGuanArea",
                "click StageA/HeiDong", "wait 0.1", "click StageB/BaoShi", "wait 0.1", "click RewardWindow(Clone)", "wait 1",
                "click StageB/HeiDongArea", "wait 0.1",
                "drag itemSlot3/ItemContainer(Clone) StageA/Player", "wait 2.6");
            Assert.Equal("哈哈哈，小爷我身手矫健吧，这种雕虫小技，不足挂齿，不足挂齿，哈哈哈。", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[8].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000009_TapsWalkThePlayer_AGuardCatchesHim_OrHeReachesTheExit()
        {
            Play.EnterLevel(9);
            // A tap at screen position (1500, 300) walks the player. After one second he must have
            // moved away from the origin.
            Play.Do("tap 1500 300", "wait 1");
            Assert.NotEqual(Vector3.zero, Play.Find("L000009(Clone)/Player").transform.position);
            // Making Guard2 touch the player loses the level at once.
            Play.Do("touch Guard2 Player", "wait 0.1");
            Assert.Equal("这些门卫都是练过轻功的吧，完全躲不开啊，跑得好快，我看他们都可以参加马拉松了。", Play.Text(Result));
            Assert.Empty(Engine.errors);

            string dir = Play.EnterLevel(9);
            // The exit lies at the middle of the screen.
            Play.Do("tap 1500 300", "wait 1", "tap 960 540", "wait 1.5", "touch Player Exit", "wait 0.1");
            Assert.Equal("哈哈，小爷我的轻功果然了得，瞧瞧这些傻大个 都没发现我！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[9].isFinish);
            Assert.Empty(Engine.errors);
        }
    }
}
