/*
 * Drives the game through Play scripts of clicks and waits, then checks scene objects, label text,
 * saved data and logged engine errors. Each test begins fresh through Play.Start or Play.ToMap, so
 * no state carries between tests.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the jobs rest on: when input counts, what a result pays, what a level starts with, where
    /// the map's pages end.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void GuideLevel_CoverWaitsForTheTryButton_AndTheBackpackForThePlayingState()
        {
            Play.Start();
            Play.Do(Play.ToLogin);
            Play.Do("click StartGame", "wait 3.1", "click mj", "wait 0.1");
            Assert.Null(Play.Find("RewardWindow(Clone)"));

            Play.Do(Play.PickUpCover);
            BaseLogic level = Play.Find("L000000(Clone)").GetComponent<BaseLogic>();
            // With the level forced into progress, a cover drop must not finish it: the item stays
            // in its slot and no result window opens.
            level.levelState = BaseLogic.LevelState.progress;
            Play.Do(Play.DropCover, "wait 3.5");
            Assert.Equal("x1", Play.Text("itemSlot1/ItemContainer(Clone)/ItemNumLb"));
            Assert.Null(Play.Find("LevelResultWindow(Clone)"));

            // Only after the state returns to normal does the same drop win the level.
            level.levelState = BaseLogic.LevelState.normal;
            Play.Do(Play.DropCover, "wait 3.5");
            Assert.NotNull(Play.Find("LevelResultWindow(Clone)"));
            Assert.Equal(BaseLogic.LevelState.win, level.levelState);
        }

        [Fact]
        public void GuideLevel_OnlyTheFirstWinPays_AndReturnGoesToTheMap()
        {
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            Play.Do("click StartGame");
            Play.Do(Play.PickUpCover);
            Play.Do(Play.DropCover, "wait 3.5", "click NextBtn", "wait 0.1", "click XsjcBtn", "wait 0.1");
            Play.Do(Play.PickUpCover);
            // A second win of the guide level shows no Reward child, so it pays nothing again.
            Play.Do(Play.DropCover, "wait 3.5");
            Assert.Null(Play.Find("LevelResultWindow(Clone)/Reward"));
            Play.Do("click ReturnBtn", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            // Label and save file both hold 50, meaning only the first win's payment was kept.
            Assert.Equal("50", Play.Text("JinBiBtn/MoneyLb"));
            Assert.Equal(50, Play.Saved(dir).money);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void ChapterMap_ArrowsStopAtTheLastPage()
        {
            Play.ToMap();
            // Each 0.6 second wait lets a page scroll settle before the next arrow click.
            Play.Do("click Rbtn", "wait 0.6", "click Rbtn", "wait 0.6", "click Rbtn", "wait 0.6");
            Assert.Null(Play.Find("Rbtn"));
            Assert.NotNull(Play.Find("PagePoint/Point_4/On"));
            // Precision 1 compares the content's x position to one decimal place.
            Assert.Equal(-4500f, Play.Find("ScrollView/Viewport/Content").GetComponent<RectTransform>().anchoredPosition.x, 1);
        }
    }
}
