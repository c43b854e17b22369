/*
 * Plays levels L000001 to L000003 from the chapter map through Play's click and drag scripts. Each
 * test first takes a losing choice, then clicks Retry or returns and takes the winning one,
 * reading the outcome from the result label. The save file is read after key steps to check
 * lostCount and each level's isFinish flag.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels L000001 to L000003 entered from the chapter map: each one's win path and one lose path.
    /// </summary>
    public class Levels01To03Tests
    {
        /// <summary>
        /// Path of the label in the result window that holds each outcome's text.
        /// </summary>
        const string Result = "LevelResultWindow(Clone)/ResultLb";

        [Fact]
        public void L000001_LoseWindowRetriesAfreshAndReturns_LeftDoorWins()
        {
            string dir = Play.EnterLevel(1);
            // A reference to this level instance is kept so the test can later check that Retry
            // destroyed it rather than reusing it.
            GameObject level = Play.Find("L000001(Clone)");
            // Clicking Book puts one item in slot 1. The reward window has to be clicked away, and
            // the one-second wait lets it close.
            Play.Do("click Book", "wait 0.1", "click RewardWindow(Clone)", "wait 1");
            Assert.Equal("x1", Play.Text("itemSlot1/ItemContainer(Clone)/ItemNumLb"));
            Play.Do("click ShuZhi", "wait 1.6");
            Assert.Equal("被吓到了，心智混乱，走火入魔而死！", Play.Text(Result));
            // One loss is counted in the save file, and the level stays unfinished.
            Assert.Equal(1, Play.Saved(dir).lostCount);
            Assert.False(Play.Saved(dir).levelList[1].isFinish);

            Play.Do("click RetryBtn", "wait 0.1");
            Assert.Null(Play.Find("LevelResultWindow(Clone)"));
            // This compares with == instead of Assert.Null because Unity's overloaded equality
            // reports a destroyed object as null while the C# reference itself is not null.
            Assert.True(level == null);
            Assert.NotNull(Play.Find("L000001(Clone)/Book"));
            // The new instance starts without the item taken from Book, so Retry clears the
            // inventory.
            Assert.Null(Play.Find("itemSlot1/ItemContainer(Clone)/ItemNumLb"));

            // Zuo is a second losing choice. ReturnBtn on its result window goes back to the map,
            // and the save file now counts 2 losses.
            Play.Do("click Zuo", "wait 2.1", "click ReturnBtn", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Null(Play.Find("L000001(Clone)"));
            Assert.Equal(2, Play.Saved(dir).lostCount);

            // The level is entered again from its map tile and StartBtn. DoorLeft wins after about
            // 1.8 seconds.
            Play.Do("click " + Play.Tile(1), "wait 0.1", "click StartBtn", "wait 0.1", "click DoorLeft", "wait 1.8");
            Assert.Equal("张有忌利用意念推开了石门，一阵凉风袭来，带走了他身上的热气，顿时感觉胯下一阵凉爽。", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[1].isFinish);
            // NextBtn after a win opens the info window of level 2.
            Play.Do("click NextBtn", "wait 0.1");
            Assert.Equal(LevelConfig.instance.levelDataDic["L000002"].info, Play.Text("LevelInfoWindow(Clone)/DescLb"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000002_WallLoses_MatWins()
        {
            string dir = Play.EnterLevel(2);
            Play.Do("click Wall", "wait 2.1");
            Assert.Equal("当张有忌看到身怀绝技的高人前辈都困于死地，心里一阵哀鸣，吐血而亡。", Play.Text(Result));
            // Retry is followed at once by the winning choice. The 2.1-second waits cover the
            // animation before the result window appears.
            Play.Do("click RetryBtn", "wait 0.1", "click Mat", "wait 2.1");
            Assert.Equal("张有忌找到了出口，居然在他拉屎的地方，这20年下面会不会……", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[2].isFinish);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void L000003_KnockWithoutMoneyLoses_MoneyPaidAtTheOpenDoorWins()
        {
            string dir = Play.EnterLevel(3);
            // Knocking on Door before taking the money is the losing path.
            Play.Do("click Door", "wait 1.3");
            Assert.Equal("三更半夜过来敲门，肯定不是什么好事，门卫来人，给我打！", Play.Text(Result));

            // The winning path: click Player, pick up Money, open the door, then drag the item
            // from slot 1 onto it. The 5-second wait covers the whole sequence up to the result.
            Play.Do("click RetryBtn", "wait 0.1", "click Player", "wait 3", "click Money", "wait 0.1", "click RewardWindow(Clone)", "wait 1",
                "click Door", "wait 1.3", "drag itemSlot1/ItemContainer(Clone) L000003(Clone)/Door", "wait 5");
            Assert.Equal("其实爬楼梯的姿势也挺销魂的：）", Play.Text(Result));
            Assert.True(Play.Saved(dir).levelList[3].isFinish);
            Assert.Empty(Engine.errors);
        }
    }
}
