using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels L000013 to L000016 entered from the chapter map: a lose path, then the win path, each ending in
    /// its result window.
    /// </summary>
    public class Levels13To16Tests
    {
        const string Result = "LevelResultWindow(Clone)/ResultLb";

        [Fact]
        public void L000013_TheYoungMasterDisturbedTwiceLoses_HisJadeTokenGivenToTheManagerWins()
        {
            string dir = Play.EnterLevel(13, 1);
            // The clerk's choice cannot be taken before the level shows it: the loss is the young master's.
            Play.Do("click Choice/Tangle");
            Play.Do("wait 3.1", "click GongZiGe/gongzige", "wait 6", "click GongZiGe/gongzige", "wait 3.5");
            Assert.Equal("有权有势的公子哥投诉你，你被守卫赶出了大厅。", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[13].isFinish);

            Play.Do("click RetryBtn", "wait 9.7", "click gongzigechuiniu", "click RewardWindow(Clone)", "wait 1",
                "click StageA/Door", "wait 0.5", "drag itemSlot2/ItemContainer(Clone) Laoban", "wait 1.6");
            Assert.Equal("希望公子不要罪怪，小的上有老，下有小，全家都指望着我吃饭呢，可千万别把我炒鱿鱼了。", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[13].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000014_TheMastersStoneHitsThePlayerLoses_TheFrogGivenToTheJuniorThenADartHitsTheMasterWins()
        {
            // With this seed the master strikes back on the second throw.
            string dir = Play.EnterLevel(14, 1);
            string[] throwDart = { "drag itemSlot1/ItemContainer(Clone) L000014(Clone)/Player", "wait 1.4", "touch PlayerAnQi ShiFuAnQi" };
            Play.Do(throwDart);
            Play.Do("wait 0.2");
            Play.Do(throwDart);
            // A dart dropped on the player while the master strikes back is refused: the loss counts two throws.
            Play.Do("drag itemSlot1/ItemContainer(Clone) L000014(Clone)/Player");
            Play.Do("wait 2.5", "touch ShiFuAnQi L000014(Clone)/Player", "wait 1.6");
            Assert.Equal("2次飞镖，你都没有打到老夫，再去练几年吧！", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[14].isFinish);

            Play.Do("click RetryBtn", "wait 0.1", "click caodi", "click RewardWindow(Clone)", "wait 1", "click Door", "wait 0.4",
                "drag itemSlot2/ItemContainer(Clone) xiaoshidianzhongguancha", "wait 0.1",
                "drag itemSlot1/ItemContainer(Clone) L000014(Clone)/Player", "wait 1.6", "touch PlayerAnQi ShiFu", "wait 1.6");
            Assert.Equal("不愧是我的小师弟，帮了我大忙那，蛤蛤没白送你！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[14].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000015_GoingOutWithoutATechniqueLoses_TwoDuelsWonWins()
        {
            string dir = Play.EnterLevel(15, 1);
            Play.Do("click StageA/Door", "wait 0.1");
            Assert.Equal("赤手空拳出去也是输，下回记得学好招式再出门。", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[15].isFinish);
            Assert.Empty(Engine.errors);

            // With this seed the master takes the sword on both days, which the sword-breaking technique beats.
            dir = Play.EnterLevel(15, 1);
            string[] duel = { "click skill_jian", "click RewardWindow(Clone)", "wait 1", "click StageA/Door", "wait 0.5",
                "drag itemSlot1/ItemContainer(Clone) StageB/Player" };
            Play.Do(duel);
            Play.Do("wait 6");
            Play.Do(duel);
            Play.Do("wait 3.5");
            Assert.Equal("孺子可教，想不到小小年纪居然有如此身手，师门后继有望，老夫倍感欣慰。", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[15].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000016_TheFrogPutDownBesideThePlayerLoses_FliesSwattedAndWebbedWins()
        {
            string dir = Play.EnterLevel(16, 1);
            Play.Do("click QingWa", "click RewardWindow(Clone)", "wait 1", "drag itemSlot1/ItemContainer(Clone) QuYu", "wait 20.6");
            Assert.Equal("还是太年轻，这么轻易就被外界给诱惑了！", Play.Text(Result));
            Assert.False(Play.Saved(dir).levelList[16].isFinish);
            Assert.Empty(Engine.errors);

            // With this seed the flies that are left reach the player seldom enough.
            dir = Play.EnterLevel(16, 1);
            Play.Do("click cangying_2", "click ZhiZhuWang", "click RewardWindow(Clone)", "wait 1",
                "drag itemSlot1/ItemContainer(Clone) cangying_3", "wait 17");
            Assert.Equal("有忌年纪轻轻，定力居然如此了得，真是后生可畏，能成大气呀！", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[16].isFinish);
            Assert.Empty(Engine.errors);
        }
    }
}
