/*
 * Plays levels L000017 to L000020 through Play scripts. Each test loses once, presses Retry and
 * wins, checking isFinish in the save file after both runs. Scripts that are needed twice are kept
 * in arrays or built by Work, which plays one job at the inn in level 19. Level 20 seeds Unity's
 * random generator before each duel, so the damage and rage counts asserted afterwards come out
 * the same every run.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels L000017 to L000020 entered from the chapter map: a lose path, then the win path, each ending in
    /// its result window.
    /// </summary>
    public class Levels17To20Tests
    {
        const string Result = "LevelResultWindow(Clone)/ResultLb";

        [Fact]
        public void L000017_AWrongMonkAccusedLoses_TheThiefsFakeBookTradedForTheRealOneWins()
        {
            string dir = Play.EnterLevel(17);
            // Kept in an array because both runs must first get from StageA to StageB the same
            // way.
            string[] toStageB = { "click StageA/jingpian", "click RewardWindow(Clone)", "wait 1",
                "drag itemSlot1/ItemContainer(Clone) StageA/xieyin", "wait 1.1", "click StageA/Arrow", "wait 0.3" };
            Play.Do(toStageB);
            // Choosing huaidan and confirming with xt/whqd is the losing accusation.
            Play.Do("click StageB/huaidan", "click StageB/xt/whqd", "wait 1.8");
            Assert.Equal("出家人不打诳语，施主的眼力真不行啊，我是一个好人啊，我的脸上写满了正义与真诚！", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[17].isFinish);

            Play.Do("click RetryBtn", "wait 0.1");
            Play.Do(toStageB);
            // The winning path accuses daheshang instead. It trades the slot 2 item with him, then
            // carries the new item to zhanglao on StageC.
            Play.Do("click StageB/daheshang", "click StageB/xt/whqd", "wait 0.2", "click RewardWindow(Clone)", "wait 3.6",
                "drag itemSlot2/ItemContainer(Clone) StageB/daheshang", "click RewardWindow(Clone)", "wait 1",
                "click StageB/Arrow", "wait 0.3", "drag itemSlot2/ItemContainer(Clone) StageC/zhanglao", "wait 1.6");
            Assert.Equal("真是万分感谢，老衲对少侠的敬仰之情犹如那黄河水，滔滔不绝，连绵不断，你真是我们寺的大恩人！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[17].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000018_ThreeBrawlersTauntedLoses_TheWalletGivenToTheWaiterWins()
        {
            string dir = Play.EnterLevel(18);
            // Clicking the three brawlers one after another starts the fight. Its result comes
            // after six seconds.
            Play.Do("click ZhengChao/jiroushazi", "click ZhengChao/dashetou", "click ZhengChao/zihainan", "wait 6");
            Assert.Equal("在一旁围观的吃瓜群众：张有忌，莫名奇妙的陷入了这场乱斗之中，身中数拳，口吐鲜血。", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[18].isFinish);

            // After Retry, the item taken from Player goes to XiaoEr and wins after 4.1 seconds.
            Play.Do("click RetryBtn", "wait 0.1", "click L000018(Clone)/Player", "click RewardWindow(Clone)", "wait 1",
                "drag itemSlot1/ItemContainer(Clone) L000018(Clone)/XiaoEr", "wait 4.1");
            Assert.Equal("没有吃吃喝喝解决不了的事，如果有，就再来一顿。", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[18].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000019_WineForTheGirlLoses_ThreeWinesForTheYoungManAndHisDartForTheOldManWins()
        {
            string dir = Play.EnterLevel(19);
            // One job earns two coins, which is just enough for the single wine bought with two
            // drags onto xiaoer.
            Play.Do(Work(1));
            Play.Do("click StageA/xiaoer", "click StageA/Menu/GouMai", "drag itemSlot1/ItemContainer(Clone) StageA/xiaoer",
                "drag itemSlot1/ItemContainer(Clone) StageA/xiaoer", "click RewardWindow(Clone)", "wait 1",
                "drag itemSlot1/ItemContainer(Clone) StageA/nvhai", "wait 7.1");
            Assert.Equal("小女子我不胜酒力，并且心中已有心爱之人，这位大侠你还是找别人吧。", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[19].isFinish);

            Play.Do("click RetryBtn", "wait 0.1");
            // Three jobs earn six coins. The first dish comes in slot 1. Once coins sit in slot 1,
            // the later dishes come in slot 2, so Work is told that slot.
            Play.Do(Work(1));
            Play.Do(Work(2));
            Play.Do(Work(2));
            Play.Do("click StageA/xiaoer", "click StageA/Menu/GouMai");
            // Three wines at two coins each use up all six coins.
            for (int i = 0; i < 3; i++)
            {
                Play.Do("drag itemSlot1/ItemContainer(Clone) StageA/xiaoer", "drag itemSlot1/ItemContainer(Clone) StageA/xiaoer",
                    "click RewardWindow(Clone)", "wait 1");
            }
            // The three wines, now in slot 2, are given to QingNian one at a time.
            for (int i = 0; i < 3; i++)
            {
                Play.Do("drag itemSlot2/ItemContainer(Clone) StageA/QingNian");
            }
            // QingNian then hands over his dart, and giving it to LaoRen wins after nine seconds.
            Play.Do("wait 4.1", "click StageA/QingNian", "click RewardWindow(Clone)", "wait 1",
                "drag itemSlot1/ItemContainer(Clone) StageA/LaoRen", "wait 9");
            Assert.Equal("青年与老人走了，从此和女孩过起了没羞没臊的生活！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[19].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000020_TheBystandersStoneLoses_TheDuelFoughtWithTheChopWins()
        {
            string dir = Play.EnterLevel(20);
            // With this seed the fourth chop brings the rage to 3; the finisher then beats a plain move for 10.
            Random.InitState(1);
            for (int i = 0; i < 4; i++)
            {
                Play.Do("click SkillBar(Clone)/pijian", "wait 1.3");
            }
            Play.Do("click SkillBar(Clone)/bisha", "wait 1.3");
            // The right bar's 75/100 is the result of the four chops and the finisher.
            Assert.Equal("75/100", Play.Text("VSBar(Clone)/RBar/HpLb"));
            // A stone thrown from the bystander at the player ends this run as a loss.
            Play.Do("click L000020(Clone)/lurenxiaohuo", "wait 0.5", "touch Stone_1 L000020(Clone)/Player", "wait 1.6");
            Assert.Equal("你看我，让你看我，你再看我，我就拿更大的石头砸你，哼哼知道吃瓜群众的厉害了吧。", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[20].isFinish);

            Play.Do("click RetryBtn", "wait 0.1");
            // With this seed the chop wins the duel in 22 exchanges.
            Random.InitState(1);
            for (int i = 0; i < 22; i++)
            {
                Play.Do("click SkillBar(Clone)/pijian", "wait 1.3");
            }
            // The villain's finisher in the tenth exchange cost 15; a bystander clicked during the win throws nothing.
            Assert.Equal("25/100", Play.Text("VSBar(Clone)/LBar/HpLb"));
            // The same bystander click after the win must not end the level as a loss. The result
            // is the winning text.
            Play.Do("click L000020(Clone)/lurenxiaohuo", "wait 0.5", "touch Stone_1 L000020(Clone)/Player", "wait 2.5");
            Assert.Equal("了不得，了不得，居然还有这种操作，吃瓜群众抢人头啊！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[20].isFinish);
            Assert.Empty(Engine.errors);
        }

        /// <summary>
        /// One job at the inn: the waiter's menu, the order fetched upstairs, the dish taken from the waiter and
        /// handed to the manager from the given slot; two coins come back.
        /// </summary>
        static string[] Work(int slot)
        {
            // The waits (3.9, 5.1 and 4.8 seconds) give each walk and animation time to finish
            // before the next click.
            return new string[] { "click StageA/xiaoer", "click StageA/Menu/DaGong", "wait 3.9", "click StageB/ZhangGui", "wait 5.1",
                "click StageA/xiaoer", "click RewardWindow(Clone)", "wait 4.8",
                "drag itemSlot" + slot + "/ItemContainer(Clone) StageB/ZhangGui", "wait 0.6", "click RewardWindow(Clone)", "wait 4.8" };
        }
    }
}
