/*
 * Drives the level screen with Play's scripted commands and checks three things: labels, scene
 * objects found by path, and the save file that Play.Saved reads back from the run's data
 * directory. That directory comes from Play.EnterLevel or Play.Start. Several tests change state
 * directly to reach the cases they need, such as too few coins, a used-up daily share count or a
 * bought item. They do this by setting Coins.money, editing the live GameSaveData, or adding to
 * the recharge list. Every test ends by asserting that Engine.errors stayed empty over the whole
 * run.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The level screen's buttons, one test a job.
    /// </summary>
    public class LevelScreenTests
    {
        /// <summary>
        /// Looked up through Play.Proxy on every access, so a test that enters a level again reads
        /// and writes the proxy of the current run.
        /// </summary>
        static RechargeProxy Coins
        {
            get { return Play.Proxy<RechargeProxy>(RechargeProxy.P_NAME); }
        }

        [Fact]
        public void Hints_MoneyBtnPaysForTheNextHint_TooFewCoinsOfferMore_HelpBtnOffersTheWalkthrough()
        {
            // A fresh level 1 starts with 30 coins, as the skip test asserts before paying. The
            // returned directory is where Play.Saved later reads the save file.
            string dir = Play.EnterLevel(1);
            // The 0.4-second wait separates opening the hint window from clicking its MoneyBtn.
            // The final 0.1 seconds lets the paid hint and the money label update.
            Play.Do("click TiShiBtn", "wait 0.4", "click LevelHintWindow(Clone)/MoneyBtn", "wait 0.1");
            Assert.Equal(LevelConfig.instance.levelDataDic["L000001"].hintTexts[0], Play.Text("LevelHintWindow(Clone)/HintLb"));
            // The first hint costs 5 coins: 30 - 5 = 25 on the label.
            Assert.Equal("25", Play.Text("JinBiBtn/MoneyLb"));
            // levelList is indexed by level number, so levelList[1] is level 1. hintArr[0] == 1
            // records that its first hint is now owned.
            Assert.Equal(1, Play.Saved(dir).levelList[1].hintArr[0]);

            // Hints unlock in order, so asking for the third before the second only brings up the
            // alert.
            Play.Do("click TiShi3", "wait 0.1");
            Assert.Equal("小伙子，请先解锁提示2", Play.Text("AlertWindow(Clone)/ContentLb"));
            // Ten coins is less than the price of hint 2. MoneyBtn therefore opens BuChongWindow
            // instead of paying, and hintArr[1] stays 0.
            Coins.money = 10;
            Play.Do("click TiShi2", "click LevelHintWindow(Clone)/MoneyBtn", "wait 0.1");
            Assert.NotNull(Play.Find("BuChongWindow(Clone)"));
            Assert.Equal(0, Play.Saved(dir).levelList[1].hintArr[1]);
            Play.Do("click LevelHintWindow(Clone)/HelpBtn", "wait 0.1");
            Assert.NotNull(Play.Find("HelpWindow(Clone)"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Skip_PaysTheJumpCost_FinishesTheLevel_AndOpensTheNextOnTheMap()
        {
            string dir = Play.EnterLevel(1);
            // The first skip is tried with only the starting 30 coins. It opens BuChongWindow and
            // leaves the money at 30.
            Play.Do("click TiaoGuoBtn", "wait 0.1");
            Assert.NotNull(Play.Find("BuChongWindow(Clone)"));
            Assert.Equal(30, Coins.money);

            // With 130 coins the skip goes through. The save then holds 30, so the skip cost 100
            // (130 - 100 = 30).
            Coins.money = 130;
            Play.Do("click TiaoGuoBtn", "wait 0.1");
            // Skipping removes the level and goes straight to the info window of the next level,
            // L000002.
            Assert.Null(Play.Find("L000001(Clone)"));
            Assert.Equal(LevelConfig.instance.levelDataDic["L000002"].info, Play.Text("LevelInfoWindow(Clone)/DescLb"));
            GameSaveData save = Play.Saved(dir);
            Assert.True(save.levelList[1].isFinish);
            Assert.Equal(30, save.money);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Settings_MusicOffHoldsForNewSoundsAndTheNextStart_MoneyBtnOpensTheLevelsShop_BackBtnLeaves()
        {
            string dir = Play.EnterLevel(7);
            // MusicBtn is clicked before MoneyBtn, so the mute is already in place while the shop
            // is open.
            Play.Do("click SettingBtn", "wait 0.4", "click SettingWindow(Clone)/MusicBtn", "click SettingWindow(Clone)/MoneyBtn", "wait 0.4");
            Assert.Equal(0f, SoundManager.instance.musicVolume);
            // Goods entry #3 leads to a cashier priced at 6.
            Play.Do("click GoodsPanel/Goods(Clone)#3/BuyBtn", "wait 0.4");
            Assert.Equal("支付  6元", Play.Text("CashierWindow(Clone)/PriceBg/PriceLb"));
            // Closing the cashier leaves the shop open. Its ADBtn then pays a rewarded video: 30 +
            // 30 = 60.
            Play.Do("click CashierWindow(Clone)/CloseBtn", "click ShopWindow(Clone)/ADBtn", "wait 0.1");
            Assert.Equal("60", Play.Text("JinBiBtn/MoneyLb"));
            // BackBtn in the settings returns to the chapter map and also takes down the shop that
            // was opened from the settings.
            Play.Do("click AlertWindow(Clone)/SureBtn", "click SettingWindow(Clone)/BackBtn", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Null(Play.Find("ShopWindow(Clone)"));
            // The level is entered again after muting, so this sound is created after the mute was
            // set. Its volume 0 shows the mute applies to new sounds too.
            Play.Do("click " + Play.Tile(7), "wait 0.1", "click StartBtn", "wait 0.1");
            Assert.Equal(0f, Play.Find("Audio:虫鸣1").GetComponent<AudioSource>().volume);

            // Play.Start is called again with the same directory, so the saved music setting must
            // come back after a restart.
            Play.Start(dir);
            Play.Do("wait 0.1");
            Assert.Equal(0f, SoundManager.instance.musicVolume);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Offers_OpenTheirWindows_WhoseBuyButtonsStartAPurchase()
        {
            Play.EnterLevel(1);
            // All four offer windows are opened in one run and must exist side by side.
            Play.Do("click JinBiBtn", "click TopBar/RightPanel/GaoShouBtn", "click TopBar/RightPanel/HelpBtn", "click BuyADBtn", "wait 0.1");
            Assert.NotNull(Play.Find("ShopWindow(Clone)"));
            Assert.NotNull(Play.Find("GaoShouWindow(Clone)"));
            Assert.NotNull(Play.Find("HelpWindow(Clone)"));
            Play.Do("click BuyADWindow(Clone)/BuyBtn", "wait 0.1");
            Assert.NotNull(Play.Find("CashierWindow(Clone)"));

            // The ShenMiBtn video pays another 30: 30 + 30 = 60 after a one-second wait.
            Play.Do("click TopBar/RightPanel/ShenMiBtn", "wait 1");
            Assert.Equal("60", Play.Text("JinBiBtn/MoneyLb"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void PurchaseResult_OnlySuccessClosesTheOffer_AndHidesItsButtonAndTheBanner()
        {
            Play.EnterLevel(1);
            // payAnswer has not been set yet, so the purchase is not paid. The offer window, its
            // button and the banner all remain.
            Play.Do("click BuyADBtn", "wait 0.4", "click BuyADWindow(Clone)/BuyBtn", "wait 0.1", "click CashierWindow(Clone)/BuyBtn", "wait 0.5");
            Assert.NotNull(Play.Find("BuyADWindow(Clone)"));
            Assert.NotNull(Play.Find("BuyADBtn"));
            Assert.True(Heyzap.HZBannerAd.shown);

            // A static field: from here on, every purchase in this process gets this answer.
            AndroidJavaObject.payAnswer = "success";
            Play.Do("click BuyADWindow(Clone)/BuyBtn", "wait 0.1", "click CashierWindow(Clone)/BuyBtn", "wait 0.5");
            Assert.Null(Play.Find("BuyADWindow(Clone)"));
            Assert.Null(Play.Find("BuyADBtn"));
            Assert.False(Heyzap.HZBannerAd.shown);
            // Only the bought offer goes away; the GaoShouBtn offer stays on the top bar.
            Assert.NotNull(Play.Find("TopBar/RightPanel/GaoShouBtn"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Results_ShareOnTheWinPays_AndTheUnfinishedGuideReturnsToLogin()
        {
            // Play.Start without a level stops before the map. StartGame from the login then
            // begins the guide level, which is not yet finished.
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            Play.Do("click StartGame");
            Play.Do(Play.PickUpCover);
            // While the guide is unfinished, BackBtn in the settings goes to LoginView rather than
            // the chapter map.
            Play.Do("click SettingBtn", "wait 0.4", "click SettingWindow(Clone)/BackBtn", "wait 0.1");
            Assert.NotNull(Play.Find("LoginView(Clone)"));

            Play.Do("click StartGame");
            Play.Do(Play.PickUpCover);
            // DropCover wins the guide. The 3.5-second wait lets the result window appear, and
            // ShareBtn there pays 30: 30 + 30 = 60.
            Play.Do(Play.DropCover, "wait 3.5", "click ShareBtn", "wait 0.1");
            Assert.Equal("60", Play.Text("JinBiBtn/MoneyLb"));
            Assert.Equal(1, Play.Saved(dir).dayShareCount);
            Play.Do("click NextBtn", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Results_HelpBtnOnALossShares_PaidUpToTheDailyCountOfTheDay_ReturnGoesToTheMap()
        {
            string dir = Play.EnterLevel(1);
            // Tapping ShuZhi loses level 1 after about 1.6 seconds. HelpBtn on the loss window
            // shares and pays 10: 30 + 10 = 40.
            Play.Do("click ShuZhi", "wait 1.6", "click BtnPanel/HelpBtn", "wait 0.1");
            Assert.Equal("40", Play.Text("JinBiBtn/MoneyLb"));
            int today = Play.Saved(dir).lastShareTimestamp;
            // The share time is stamped with the current Unix time, checked here to within one
            // minute.
            Assert.InRange(GameLib.Util.GetUnixTimestamp() - today, 0, 60);

            // This is the proxy's live save object, not a copy read from disk, so editing its
            // fields changes what the next click sees.
            GameSaveData save = Play.Proxy<StorageProxy>(StorageProxy.P_NAME).gameSaveData;
            // With the day's count at its maximum, a share pays nothing and the money stays at 40.
            save.dayShareCount = GameConfig.shareMaxCount;
            Play.Do("click BtnPanel/HelpBtn", "wait 0.1");
            Assert.Equal(40, Coins.money);
            // Moving the last share back 24 hours makes it a new day. The count starts over, the
            // share pays 10 (40 + 10 = 50), and the saved count becomes 1.
            save.lastShareTimestamp = today - 24 * 3600;
            Play.Do("click BtnPanel/HelpBtn", "wait 0.1");
            Assert.Equal(50, Coins.money);
            Play.Do("click ReturnBtn", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.Equal(1, Play.Saved(dir).dayShareCount);
            Assert.Equal(50, Play.Saved(dir).money);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Leaving_TakesDownTheLevelAndWhatItOpened_AndEnteringAgainStartsClean()
        {
            Play.EnterLevel(7);
            // This opens the shop and the hint window over level 7, then leaves through the
            // settings. Every one of them must be gone afterwards.
            Play.Do("click JinBiBtn", "click TiShiBtn", "wait 0.1", "click SettingBtn", "wait 0.4", "click SettingWindow(Clone)/BackBtn", "wait 0.1");
            Assert.Null(Play.Find("L000007(Clone)"));
            Assert.Null(Play.Find("MainUI(Clone)"));
            Assert.Null(Play.Find("ShopWindow(Clone)"));
            Assert.Null(Play.Find("LevelHintWindow(Clone)"));
            Assert.Null(Play.Find("Cover(Clone)"));

            // Entering again must rebuild the item bar from scratch: three of the starting item in
            // slot 1 and nothing in slot 2.
            Play.Do("click " + Play.Tile(7), "wait 0.1", "click StartBtn", "wait 0.1");
            Assert.Equal("x3", Play.Text("itemSlot1/ItemContainer(Clone)/ItemNumLb"));
            Assert.Null(Play.Find("itemSlot2/ItemContainer(Clone)/ItemNumLb"));
            Assert.Empty(Engine.errors);
        }
    }
}
