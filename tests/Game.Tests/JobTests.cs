/*
 * Plays the game from start to end through Play: each test starts a run with Play.Start (or goes
 * straight to the map with Play.ToMap), feeds it text commands such as click, wait, drag and send,
 * and then checks objects by their path, label texts, Animator integers, proxies and the save that
 * Play.Saved returns for the run's directory. Passing a directory back to Play.Start runs the game
 * again on that save, which is how the tests check loading and the guide's finished state. Most
 * tests end by asserting that Engine.errors is empty, so an error logged during play fails them.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One test a job, played from the player's commands.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void FirstRun_WritesTheSave_ThenSplashSlideshowAndLogin()
        {
            // The returned directory is the one Play.Saved reads and the one Play.Start(dir) takes
            // to run again on the same save.
            string dir = Play.Start();
            Play.Do("wait 0.1");
            GameSaveData save = Play.Saved(dir);
            Assert.Equal(30, save.money);
            Assert.Equal(25, save.levelList.Count);
            Assert.False(save.isStepToLogin);

            // Timing traced: after 0.1 + 0.9 = 1.0 s the splash is up, and by 1.6 s it has made
            // way for the intro, whose last page Intro_7 can already be found, so all seven pages
            // exist from the start.
            Play.Do("wait 0.9");
            Assert.NotNull(Play.Find("SplashView(Clone)"));
            Play.Do("wait 0.6");
            Assert.Null(Play.Find("SplashView(Clone)"));
            Assert.NotNull(Play.Find("IntroduceView(Clone)/TopPanel/ViewPanel/Panel/Intro_7"));

            // Each NextBtn slides Panel one page of 1870 to the left, so after page 3
            // anchoredPosition.x is -5610; the precision argument compares to one decimal place,
            // and the wait of 1 s gives the slide time to end.
            for (int page = 1; page < 7; page++)
            {
                Play.Do("click Intro_" + page + "/NextBtn", "wait 1");
                Assert.Equal(-1870f * page, Play.Find("Panel").GetComponent<RectTransform>().anchoredPosition.x, 1);
            }
            Play.Do("click Intro_7/StartGame", "wait 0.1");
            Assert.NotNull(Play.Find("LoginView(Clone)"));
            Assert.True(Play.Saved(dir).isStepToLogin);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void SecondRun_LoadsTheSave_AndTheSplashGoesToLogin()
        {
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            int created = Play.Saved(dir).createTime;

            // The first run only has to reach the login screen so that a save exists; running
            // again on that directory and finding the same createTime in StorageProxy shows the
            // save was loaded rather than made anew.
            Play.Start(dir);
            // After the same 1.6 s as the first run, the stored isStepToLogin makes the splash
            // lead to login, and the intro never opens.
            Play.Do("wait 1.6");
            Assert.Equal(created, Play.Proxy<StorageProxy>(StorageProxy.P_NAME).gameSaveData.createTime);
            Assert.NotNull(Play.Find("LoginView(Clone)"));
            Assert.Null(Play.Find("IntroduceView(Clone)"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Login_CharactersAnimate_AndStartGameEntersTheGuideUntilItIsFinished()
        {
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            Assert.Equal("v0.3.4.19", Play.Text("VersionLb"));
            Play.Do("click XiaoShiDi/XiaoShiDi", "click HuaChuan/Ship/Player", "click ShiFu", "click PangZi");
            Assert.Equal(1, Play.Find("HuaChuan").GetComponent<Animator>().GetInteger("PaiZhao"));
            Assert.Equal(1, Play.Find("HuaChuan").GetComponent<Animator>().GetInteger("HuaChuan"));
            Assert.Equal(1, Play.Find("ShiFu").GetComponent<Animator>().GetInteger("FlyStep"));
            Assert.Equal(1, Play.Find("PangZi").GetComponent<Animator>().GetInteger("FlyStep"));

            // With the guide level not yet finished, StartGame opens the guide level L000000
            // rather than the chapter map.
            Play.Do("click StartGame", "wait 0.1");
            Assert.Null(Play.Find("LoginView(Clone)"));
            Assert.NotNull(Play.Find("L000000(Clone)"));

            // The finished flag is saved before the restart so the new run loads it; StartGame
            // then opens the map instead of the guide.
            Play.Proxy<ChapterProxy>(ChapterProxy.P_NAME).guideLevelVO.isFinish = true;
            Play.Proxy<StorageProxy>(StorageProxy.P_NAME).SaveGameData();
            Play.Start(dir);
            Play.Do("wait 1.6", "click StartGame", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Null(Play.Find("L000000(Clone)"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void GuideLevel_CoverDraggedOntoThePlayer_WinsAndFinishesTheGuide()
        {
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            // TryBtn stays hidden after the 3.1 s wait; it is shown only once NewGuidePanel(Clone)
            // is sent ShowBtn.
            Play.Do("click StartGame", "wait 3.1");
            Assert.Null(Play.Find("TryBtn"));
            Play.Do("send NewGuidePanel(Clone) ShowBtn");
            Assert.NotNull(Play.Find("ReViewBtn"));
            // The reference is kept so the check below can use == on the object after it is
            // destroyed; Assert.Null would only look at whether the variable still holds a
            // reference.
            GameObject cover = Play.Find("mj");
            Play.Do("click TryBtn", "wait 0.6", "click mj", "wait 0.1", "click RewardWindow(Clone)", "wait 1");
            Assert.True(cover == null);
            Assert.Equal("x1", Play.Text("itemSlot1/ItemContainer(Clone)/ItemNumLb"));

            // This first drag, onto L000000(Clone)/Xsd, does not spend the item: the drag item
            // goes and the count stays x1; only the Play.DropCover steps use it up.
            Play.Do("drag itemSlot1/ItemContainer(Clone) L000000(Clone)/Xsd", "wait 0.2");
            Assert.Null(Play.Find("UIDragItem(Clone)"));
            Assert.Equal("x1", Play.Text("itemSlot1/ItemContainer(Clone)/ItemNumLb"));

            Play.Do(Play.DropCover, "wait 3.5");
            Assert.Null(Play.Find("itemSlot1/ItemContainer(Clone)/ItemNumLb"));
            Assert.Equal("及时拾取窨井盖，挡住了鸡蛋！。", Play.Text("LevelResultWindow(Clone)/ResultLb"));
            Assert.NotNull(Play.Find("LevelResultWindow(Clone)/Reward"));

            Play.Do("click NextBtn", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Null(Play.Find("MainUI(Clone)"));
            GameSaveData save = Play.Saved(dir);
            Assert.True(save.levelList[0].isFinish);
            // Money goes from 30 in a new save to 50, so winning the guide level pays 20.
            Assert.Equal(50, save.money);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void ChapterMap_PagesOfSix_OpenTilesStartTheirLevel_ButtonsOpenTheirScreens()
        {
            Play.ToMap();
            Assert.Equal("30", Play.Text("JinBiBtn/MoneyLb"));
            Transform content = Play.Find("ScrollView/Viewport/Content").transform;
            Assert.Equal(4, content.childCount);
            Assert.Equal(6, content.GetChild(0).childCount);
            Assert.Null(Play.Find("LBtn"));

            // Rbtn moves Content one page of 1500 to the left, so page 2 sits at x = -1500 and its
            // page point lights; LBtn brings it back to 0.
            Play.Do("click Rbtn", "wait 0.6");
            Assert.Equal(-1500f, content.GetComponent<RectTransform>().anchoredPosition.x, 1);
            Assert.NotNull(Play.Find("PagePoint/Point_2/On"));
            Assert.Null(Play.Find("PagePoint/Point_1/On"));
            Play.Do("click LBtn", "wait 0.6");
            Assert.Equal(0f, content.GetComponent<RectTransform>().anchoredPosition.x, 1);
            ChapterView map = Play.Find("Chapter(Clone)").GetComponent<ChapterView>();
            // If the levels run six to a page from L000001, then L000019 is on page 4 (19 to 24),
            // where LBtn shows, and L000006 is the last of page 1, where Point_1 lights and Rbtn
            // shows.
            map.UpdatePageMoveToView("L000019");
            Assert.NotNull(Play.Find("LBtn"));
            map.UpdatePageMoveToView("L000006");
            Assert.NotNull(Play.Find("PagePoint/Point_1/On"));
            Assert.NotNull(Play.Find("Rbtn"));

            Play.Do("click DianZiBtn", "wait 0.1");
            Assert.NotNull(Play.Find("DianZiWindow(Clone)"));
            // This intro stops at Intro_6, so five NextBtn clicks of 1870 each reach 5 × -1870 =
            // -9350.
            Play.Do("click JsjsBtn", "wait 0.1");
            Assert.Null(Play.Find("Intro_7"));
            for (int page = 1; page < 6; page++)
            {
                Play.Do("click Intro_" + page + "/NextBtn", "wait 1");
            }
            Assert.Equal(-9350f, Play.Find("Panel").GetComponent<RectTransform>().anchoredPosition.x, 1);
            Play.Do("click Intro_6/StartGame", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Empty(Engine.errors);

            // A tile on page 2 is not open yet, so its click brings up no info window; the first
            // tile on page 1 opens the window for L000001.
            Play.Do("click Page_2/ChapterLevel(Clone)");
            Assert.Null(Play.Find("LevelInfoWindow(Clone)"));
            Play.Do("click Page_1/ChapterLevel(Clone)", "wait 0.1");
            Assert.Equal(LevelConfig.instance.levelDataDic["L000001"].info, Play.Text("LevelInfoWindow(Clone)/DescLb"));
            Play.Do("click StartBtn", "wait 0.1");
            Assert.Null(Play.Find("Chapter(Clone)"));
            Assert.NotNull(Play.Find("L000001(Clone)"));
        }

        [Fact]
        public void ChapterMap_XsjcBtnEntersTheGuideAgain()
        {
            Play.ToMap();
            Play.Do("click XsjcBtn", "wait 0.1");
            Assert.NotNull(Play.Find("L000000(Clone)"));
            Assert.Null(Play.Find("Chapter(Clone)"));
            Assert.Empty(Engine.errors);
        }
    

        [Fact]
        public void ChapterMap_DianZiWindow_MovesItsFigures_AndCloseBtnClosesIt()
        {
            Play.ToMap();
            Play.Do("click DianZiBtn", "wait 0.6");
            Assert.Equal(-642f, Play.Find("DianZiWindow(Clone)/Pig").transform.localPosition.x, 1);
            Assert.Equal(450f, Play.Find("DianZiWindow(Clone)/Player").transform.localPosition.y, 1);
            // Cover(Clone) is checked as well, so closing has to remove the cover together with
            // the window.
            Play.Do("click DianZiWindow(Clone)/CloseBtn", "wait 0.4");
            Assert.Null(Play.Find("DianZiWindow(Clone)"));
            Assert.Null(Play.Find("Cover(Clone)"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void OfferWindows_OpenWithTheirTexts_AndCloseBtnClosesEach()
        {
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            Play.Do("click XinShouBtn", "wait 0.1");
            Assert.Equal("只需3元立即获得", Play.Text("XinShouWindow(Clone)/DescLb1"));
            Play.Do("click XinShouWindow(Clone)/CloseBtn", "wait 0.4");
            Assert.Null(Play.Find("XinShouWindow(Clone)"));

            // Both values are set only in memory; StartGame in this same run reads them, and
            // HelpWindow's text then names the 7 losses.
            Play.Proxy<ChapterProxy>(ChapterProxy.P_NAME).guideLevelVO.isFinish = true;
            Play.Proxy<StorageProxy>(StorageProxy.P_NAME).gameSaveData.lostCount = 7;
            Play.Do("click StartGame", "wait 0.1", "click HelpBtn", "wait 0.1");
            Assert.Contains("12元", Play.Text("HelpWindow(Clone)/DescLb1"));
            Assert.Contains("已失败7次", Play.Text("HelpWindow(Clone)/DescLb1"));
            Play.Do("click HelpWindow(Clone)/CloseBtn", "wait 0.4", "click GaoShouBtn", "wait 0.1");
            Assert.Equal("只需18元立即获得", Play.Text("GaoShouWindow(Clone)/DescLb1"));
            Play.Do("click GaoShouWindow(Clone)/CloseBtn", "wait 0.4", "click JinBiBtn", "wait 0.1");
            Transform goods = Play.Find("ShopWindow(Clone)/GoodsPanel").transform;
            Assert.Equal(4, goods.childCount);
            Assert.Equal("350", Play.Text("GoodsPanel/Goods(Clone)#2/Detail/GiveLb"));
            Play.Do("click ShopWindow(Clone)/CloseBtn", "wait 0.4");
            Assert.Null(Play.Find("ShopWindow(Clone)"));
            Assert.Null(Play.Find("Cover(Clone)"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AlertWindow_ShowsItsContent_AndSureBtnClosesIt()
        {
            Play.ToMap();
            // Open is called straight from the test rather than through a command; the 0.1 s wait
            // comes before its text is read, as with the windows opened by clicks.
            AlertWindow.Open("内容");
            Play.Do("wait 0.1");
            Assert.Equal("内容", Play.Text("AlertWindow(Clone)/ContentLb"));
            Play.Do("click AlertWindow(Clone)/SureBtn", "wait 0.4");
            Assert.Null(Play.Find("AlertWindow(Clone)"));
            Assert.Empty(Engine.errors);
        }
    }
}
