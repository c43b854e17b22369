/*
 * Covers paid offers, rewarded videos, the banner, interstitials and the version check. Most tests
 * script the game in process through Play. They choose the purchase outcome with
 * AndroidJavaObject.payAnswer or HZIncentivizedAd.noFill and check money, rechargeList and window
 * state in the save file. The version test instead starts GameServer.dll and Player.dll as
 * separate dotnet processes. The player's http_proxy points at the server's port, commands go in
 * through its standard input, and the scene dumps printed by "show" are read back from its output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Purchases through the cashier and the billing stand-in, rewarded videos, the banner and the version check.
    /// </summary>
    public class PurchaseTests
    {
        /// <summary>
        /// From an offer's buy button to the billing stand-in's unpaid answer: the cashier and RechargeWindow close,
        /// the offer stays.
        /// </summary>
        static void BuyUnpaid(string buyBtn, string offer, int price)
        {
            // The price label reads "支付  " followed by the price and "元".
            Play.Do("click " + buyBtn, "wait 0.4");
            Assert.Equal("支付  " + price + "元", Play.Text("CashierWindow(Clone)/PriceBg/PriceLb"));
            // BuyBtn in the cashier opens RechargeWindow. The 0.2-second wait after it lets the
            // unpaid answer arrive.
            Play.Do("click CashierWindow(Clone)/BuyBtn", "wait 0.1");
            Assert.NotNull(Play.Find("RechargeWindow(Clone)"));
            Play.Do("wait 0.2");
            Assert.Equal("充值失败，请重新尝试！", Play.Text("AlertWindow(Clone)/ContentLb"));
            Assert.Null(Play.Find("CashierWindow(Clone)"));
            Assert.Null(Play.Find("RechargeWindow(Clone)"));
            Assert.NotNull(Play.Find(offer));
            // Closing the alert leaves the offer window open for the caller to close.
            Play.Do("click AlertWindow(Clone)/SureBtn", "wait 0.4");
        }

        [Fact]
        public void Purchase_AnsweredUnpaid_SaysSo_AndGrantsNothing()
        {
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            // The XinShou offer is reached from the login screen, before any level.
            Play.Do("click XinShouBtn", "wait 0.4", "click XinShouWindow(Clone)/BuyBtn", "wait 0.4");
            // WxBtn starts out non-interactable. Clicking AliBtn disables AliBtn and enables WxBtn
            // again, so exactly one of the two is disabled at a time.
            Assert.False(Play.Find("CashierWindow(Clone)/WxBtn").GetComponent<Button>().interactable);
            Play.Do("click CashierWindow(Clone)/AliBtn");
            Assert.False(Play.Find("CashierWindow(Clone)/AliBtn").GetComponent<Button>().interactable);
            Assert.True(Play.Find("CashierWindow(Clone)/WxBtn").GetComponent<Button>().interactable);
            Play.Do("click CashierWindow(Clone)/CloseBtn", "wait 0.4");
            Assert.Null(Play.Find("CashierWindow(Clone)"));
            BuyUnpaid("XinShouWindow(Clone)/BuyBtn", "XinShouWindow(Clone)", 3);
            Assert.NotNull(Play.Find("XinShouBtn"));

            // Marking the guide level finished makes StartGame open the map instead of the guide.
            Play.Proxy<ChapterProxy>(ChapterProxy.P_NAME).guideLevelVO.isFinish = true;
            Play.Do("click XinShouWindow(Clone)/CloseBtn", "wait 0.4", "click StartGame", "wait 0.1");
            Play.Do("click GaoShouBtn", "wait 0.4");
            BuyUnpaid("GaoShouWindow(Clone)/BuyBtn", "GaoShouWindow(Clone)", 18);
            Play.Do("click GaoShouWindow(Clone)/CloseBtn", "wait 0.4", "click HelpBtn", "wait 0.4");
            BuyUnpaid("HelpWindow(Clone)/BuyBtn", "HelpWindow(Clone)", 12);
            Play.Do("click HelpWindow(Clone)/CloseBtn", "wait 0.4", "click JinBiBtn", "wait 0.4");
            BuyUnpaid("GoodsPanel/Goods(Clone)#3/BuyBtn", "ShopWindow(Clone)", 6);

            // None of the four unpaid purchases changed the starting 30 coins or added anything to
            // rechargeList.
            Assert.Equal("30", Play.Text("JinBiBtn/MoneyLb"));
            Assert.Equal(30, Play.Saved(dir).money);
            Assert.Empty(Play.Saved(dir).rechargeList);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Purchase_AnsweredSuccess_GrantsTheOffer_AndOneTimeOffersGo()
        {
            string dir = Play.Start();
            Play.Do(Play.ToLogin);
            AndroidJavaObject.payAnswer = "success";
            Play.Do("click XinShouBtn", "wait 0.4", "click XinShouWindow(Clone)/BuyBtn", "wait 0.4", "click CashierWindow(Clone)/BuyBtn", "wait 0.3");
            // XinShou pays 700 coins: 30 + 700 = 730 in the save file.
            Assert.Equal("充值成功!获得700金币。", Play.Text("AlertWindow(Clone)/ContentLb"));
            Assert.Null(Play.Find("XinShouWindow(Clone)"));
            Assert.Null(Play.Find("XinShouBtn"));
            // XinShou can be bought only once, so after it CanDoRecharge reports false and its
            // button is gone.
            Assert.False(Play.Proxy<RechargeProxy>(RechargeProxy.P_NAME).CanDoRecharge(RechargeType.XinShou));
            Assert.Equal(730, Play.Saved(dir).money);
            Assert.Equal(new[] { "CA100001" }, Play.Saved(dir).rechargeList);

            Play.Proxy<ChapterProxy>(ChapterProxy.P_NAME).guideLevelVO.isFinish = true;
            Play.Do("click AlertWindow(Clone)/SureBtn", "wait 0.4", "click StartGame", "wait 0.1");
            Play.Do("click HelpBtn", "wait 0.4", "click HelpWindow(Clone)/BuyBtn", "wait 0.4", "click CashierWindow(Clone)/BuyBtn", "wait 0.3");
            // This offer adds 500 coins (730 + 500 = 1230) and unlocks all three hints in every
            // level, and HelpBtn goes away.
            Assert.Equal("充值成功!获得500金币。所有关卡提示已解锁。", Play.Text("AlertWindow(Clone)/ContentLb"));
            Assert.Null(Play.Find("HelpBtn"));
            Assert.Equal("1230", Play.Text("JinBiBtn/MoneyLb"));
            GameSaveData save = Play.Saved(dir);
            Assert.All(save.levelList, level => Assert.Equal(new[] { 1, 1, 1 }, level.hintArr));
            Assert.Equal(new[] { "CA100001", "CA100005" }, save.rechargeList);

            // Goods #1 in the shop adds 100 coins (1230 + 100 = 1330). The shop offer can still be
            // bought again afterwards.
            Play.Do("click AlertWindow(Clone)/SureBtn", "wait 0.4", "click JinBiBtn", "wait 0.4",
                "click GoodsPanel/Goods(Clone)#1/BuyBtn", "wait 0.4", "click CashierWindow(Clone)/BuyBtn", "wait 0.3");
            Assert.Equal("1330", Play.Text("JinBiBtn/MoneyLb"));
            Assert.True(Play.Proxy<RechargeProxy>(RechargeProxy.P_NAME).CanDoRecharge(RechargeType.Shop));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Purchase_OnIos_UnityIapFailsToInitialize_AndGrantsNothing()
        {
            string dir = Play.ToMap();
            Play.Do("click GaoShouBtn", "wait 0.4", "click GaoShouWindow(Clone)/BuyBtn", "wait 0.4");
            // The proxy's current rechargeData at this point is the GaoShou offer, whose window is
            // open.
            RechargeData gaoShou = Play.Proxy<RechargeProxy>(RechargeProxy.P_NAME).rechargeData;
            // Setting platId to ios sends the purchase through Unity IAP, which does not
            // initialize here. The finally block puts android back even if the click throws.
            gaoShou.platId = "ios";
            try
            {
                Play.Do("click CashierWindow(Clone)/BuyBtn", "wait 1");
            }
            finally
            {
                gaoShou.platId = "android";
            }
            // The failed purchase shows no alert, keeps the offer button and leaves the coins at
            // 30.
            Assert.Null(Play.Find("AlertWindow(Clone)"));
            Assert.NotNull(Play.Find("GaoShouBtn"));
            Assert.Equal(30, Play.Proxy<RechargeProxy>(RechargeProxy.P_NAME).money);
            Assert.Empty(Play.Saved(dir).rechargeList);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void RewardedVideo_PaysOnce_ThenTheButtonsCountDown_AndWithoutAdsSayWhy()
        {
            string dir = Play.ToMap();
            ShenMiButton mapBtn = Play.Find("ShenMiBtn").GetComponent<ShenMiButton>();
            Assert.Equal("normal", mapBtn.state);
            Play.Do("click ShenMiBtn", "wait 0.1");
            // The first video pays 30 (30 + 30 = 60) and closes ShenMiWindow at once.
            Assert.Equal("恭喜您获得30金币！", Play.Text("AlertWindow(Clone)/ContentLb"));
            Assert.Null(Play.Find("ShenMiWindow(Clone)"));
            Assert.Equal(60, Play.Saved(dir).money);
            Play.Do("click AlertWindow(Clone)/SureBtn", "wait 1");
            // One second after the alert closes, the button waits with 29s left, which makes a
            // 30-second cooldown.
            Assert.Equal("wait", mapBtn.state);
            Assert.Equal("29s", Play.Text("ShenMiBtn/CountdownLb"));
            // A click while the button is waiting opens nothing.
            Play.Do("click ShenMiBtn", "wait 0.1");
            Assert.Null(Play.Find("ShenMiWindow(Clone)"));

            // After the 29 seconds both the map button and the shop's ADBtn are normal again, so
            // one cooldown covers both.
            Play.Do("wait 29", "click JinBiBtn", "wait 0.4");
            Assert.Equal("normal", mapBtn.state);
            Assert.Equal("normal", Play.Find("ADBtn").GetComponent<ShenMiButton>().state);
            // ADBtn pays another 30: 60 + 30 = 90.
            Play.Do("click ADBtn", "wait 0.1");
            Assert.Equal("90", Play.Text("JinBiBtn/MoneyLb"));
            Assert.Equal(90, Play.Saved(dir).money);
            Play.Do("click AlertWindow(Clone)/SureBtn", "wait 1");
            Assert.Equal("29s", Play.Text("ADBtn/CountdownLb"));
            Assert.Equal("wait", Play.Find("ADBtn").GetComponent<ShenMiButton>().state);

            // noFill is static. From here on, videos report that none are available.
            HZIncentivizedAd.noFill = true;
            Play.Do("wait 30");
            // After the next cooldown ends, the button is in state no_fill instead of normal.
            Assert.Equal("no_fill", Play.Find("ADBtn").GetComponent<ShenMiButton>().state);
            Play.Do("click ADBtn", "wait 0.4");
            Assert.Equal("小视频正在准备，供应商延迟，请稍后重试", Play.Text("AlertWindow(Clone)/ContentLb"));
            // ShenMiBtn on the map shows the same no_fill state and message, and no coins are
            // paid.
            Play.Do("click AlertWindow(Clone)/SureBtn", "click ShopWindow(Clone)/CloseBtn", "wait 0.4", "click ShenMiBtn", "wait 0.4");
            Assert.Equal("no_fill", mapBtn.state);
            Assert.Equal("小视频正在准备，供应商延迟，请稍后重试", Play.Text("AlertWindow(Clone)/ContentLb"));
            Assert.Equal(90, Play.Saved(dir).money);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void Banner_ShowsThroughHeyzap_AndLeavingTheLevelHidesIt()
        {
            Play.Start();
            Play.Do(Play.ToLogin);
            Play.Do("click StartGame", "wait 0.1");
            // The banner is shown as soon as StartGame opens the guide level.
            Assert.True(HZBannerAd.shown);
            Play.Do(Play.PickUpCover);
            Play.Do(Play.DropCover, "wait 3.5", "click NextBtn", "wait 0.1");
            Assert.NotNull(Play.Find("Chapter(Clone)"));
            Assert.False(HZBannerAd.shown);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void ShowSchedule_ResultsBringTheCoinOffer_TwoInterstitials_TheWalkthrough_NoInterstitialOnceAdsAreRemoved()
        {
            Play.EnterLevel(1);
            // Console output is captured so the test can count the interstitial's log line. Every
            // run before the finally block restores the real writer.
            StringWriter log = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(log);
            try
            {
                Play.Do("click ShuZhi", "wait 1.6");
                // The first loss brings up BuChongWindow, and Retry closes it.
                Assert.NotNull(Play.Find("BuChongWindow(Clone)"));
                Play.Do("click RetryBtn", "wait 0.1");
                Assert.Null(Play.Find("BuChongWindow(Clone)"));
                Play.Do("click ShuZhi", "wait 1.6", "click RetryBtn", "wait 0.1", "click ShuZhi", "wait 1.6");
                // After three losses the log holds exactly two interstitial shows. Split gives one
                // more piece than there are matches.
                Assert.Equal(2, log.ToString().Split("HZInterstitialAd:show").Length - 1);
                Play.Do("click RetryBtn", "wait 0.1", "click ShuZhi", "wait 1.6");
                // The fourth loss brings up HelpWindow.
                Assert.NotNull(Play.Find("HelpWindow(Clone)"));

                // CA100004 is added to the bought list and saved. After that, a fifth loss adds no
                // interstitial and the count stays at 2.
                Play.Proxy<RechargeProxy>(RechargeProxy.P_NAME).rechargeDataList.Add(RechargeConfig.instance.dataDic["CA100004"]);
                Play.Proxy<StorageProxy>(StorageProxy.P_NAME).SaveGameData();
                Play.Do("click RetryBtn", "wait 0.1", "click ShuZhi", "wait 1.6");
                Assert.Equal(2, log.ToString().Split("HZInterstitialAd:show").Length - 1);
            }
            finally
            {
                Console.SetOut(stdout);
            }
            Assert.Empty(Engine.errors);
        }

        static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port. The listener is stopped so the
            // server can bind that number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static Process Run(string dll, string args, string proxy, string dataDir)
        {
            // Runs the dll with dotnet from the test output directory and redirects its standard
            // input and output.
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + args);
            info.RedirectStandardInput = info.RedirectStandardOutput = true;
            // http_proxy in the child's environment sends the player's HTTP requests to the given
            // proxy. PLAYER_DATA gives the child its data directory.
            info.Environment["http_proxy"] = proxy;
            info.Environment["PLAYER_DATA"] = dataDir;
            return Process.Start(info);
        }

        /// <summary>
        /// Plays the player in a process of its own whose http_proxy is the given port; until the version reply
        /// (or, with none expected, for a second) it plays on a tenth of a second at a time.
        /// </summary>
        static string Player(int port, string dataDir, string reply, params string[] commands)
        {
            using (Process player = Run("Player.dll", "", "http://localhost:" + port, dataDir))
            {
                StringBuilder output = new StringBuilder();
                // Output arrives on another thread, so every append is done under a lock on the
                // builder.
                player.OutputDataReceived += (sender, e) => { lock (output) { output.AppendLine(e.Data); } };
                player.BeginOutputReadLine();
                // The loop waits at most 100 tenths of a second (10 seconds) for the reply text.
                // With no reply expected, Has stays false and the loop runs a fixed 10 tenths (1
                // second).
                for (int i = 0; i < (reply == null ? 10 : 100) && !Has(output, reply); i++)
                {
                    player.StandardInput.WriteLine("wait 0.1");
                    Thread.Sleep(100);
                }
                foreach (string command in commands)
                {
                    player.StandardInput.WriteLine(command);
                }
                // Closing standard input ends the command stream, so the player finishes and
                // exits.
                player.StandardInput.Close();
                player.WaitForExit();
                return output.ToString();
            }
        }

        static bool Has(StringBuilder output, string text)
        {
            lock (output)
            {
                // A null text never matches, so the wait loop cannot stop early when no reply is
                // expected.
                return text != null && output.ToString().Contains(text);
            }
        }

        [Fact]
        public void VersionCheck_ANewerVersionOnTheServer_ShowsTheUpdateAlertOnce()
        {
            // A fresh temporary directory, so the run starts with no saved data.
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            int port = FreePort();
            string[] firstRun = new[] { "wait 2", "click NextBtn", "wait 1", "click StartGame", "wait 0.1", "show", "click AlertWindow(Clone)/SureBtn",
                "click AlertWindow(Clone)/CloseBtn", "wait 0.4", "click StartGame" }.Concat(Play.PickUpCover)
                .Concat(new[] { Play.DropCover, "wait 3.5", "click NextBtn", "wait 0.1", "show" }).ToArray();
            string output;
            using (Process server = Run("GameServer.dll", "v0.3.5.0 " + port, "", dir))
            {
                // The server's first output line is read before the player starts.
                server.StandardOutput.ReadLine();
                // The player runs until its output contains "type":1 and then plays firstRun. The
                // server is killed once the player has exited.
                output = Player(port, dir, "\"type\":1", firstRun);
                server.Kill();
            }
            // The scene dumps from "show" are split apart at MainCamera. shows[1] is the first
            // dump and shows[2] the second.
            string[] shows = output.Split("MainCamera");
            // Two pieces means AlertWindow(Clone) appears exactly once in the first dump.
            Assert.Equal(2, shows[1].Split("AlertWindow(Clone)").Length);
            Assert.Contains("检测到有新版本", shows[1]);
            Assert.Contains("OpenURL http://server.example:8000/download/v0.3.5.0", output);
            Assert.Contains("Chapter(Clone)", shows[2]);
            // After closing the alert and finishing the guide, the second dump shows the chapter
            // map and no alert.
            Assert.DoesNotContain("AlertWindow", shows[2]);
            Assert.DoesNotContain("Exception", output);

            // An older version on the server answers "type":0, and the player shows no alert.
            using (Process server = Run("GameServer.dll", "v0.3.4.19 " + port, "", dir))
            {
                server.StandardOutput.ReadLine();
                output = Player(port, dir, "\"type\":0", "wait 2", "show");
                server.Kill();
            }
            Assert.Contains("LoginView(Clone)", output);
            Assert.DoesNotContain("AlertWindow", output);

            // No server is running for this last run, so the player gets no reply. It still
            // reaches LoginView without an alert or an exception.
            output = Player(port, dir, null, "wait 1", "show");
            Assert.Contains("LoginView(Clone)", output);
            Assert.DoesNotContain("AlertWindow", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
