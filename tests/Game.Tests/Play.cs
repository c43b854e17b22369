using System;
using System.IO;
using System.Text.Json;
using Player;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the player does, on a save folder of its own, and plays the player's commands.
    /// </summary>
    static class Play
    {
        public static readonly string[] ToLogin = { "wait 2", "click NextBtn", "wait 1", "click StartGame", "wait 0.1" };

        public static string Start(string dataDir = null)
        {
            dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PLAYER_DATA", dataDir);
            Session.Load();
            return dataDir;
        }

        public static void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Session.Run(command);
            }
        }

        /// <summary>
        /// The active object at the path ("Name#N" the Nth active child of that name), found as the player
        /// finds it but without making the missing children of placeholder objects.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            GameObject go = Session.Find(parts[0]);
            for (int i = 1; i < parts.Length && go != null; i++)
            {
                GameObject next = null;
                string[] nth = parts[i].Split('#');
                int n = nth.Length > 1 ? int.Parse(nth[1]) : 1;
                foreach (Transform child in go.transform)
                {
                    if (child.name == nth[0] && child.gameObject.activeInHierarchy && next == null && --n == 0)
                    {
                        next = child.gameObject;
                    }
                }
                go = next;
            }
            return go;
        }

        public static string Text(string name)
        {
            return Find(name).GetComponent<Text>().text;
        }

        public static T Proxy<T>(string name) where T : class
        {
            return Facade.Instance.RetrieveProxy(name) as T;
        }

        /// <summary>
        /// The save as it stands in the PlayerPrefs file.
        /// </summary>
        public static GameSaveData Saved(string dataDir)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.json"))))
            {
                return JsonUtility.FromJson<GameSaveData>(doc.RootElement.GetProperty("strings").GetProperty("GUEST").GetString());
            }
        }

        /// <summary>
        /// A first run to the login screen with the guide level marked finished, then the map.
        /// </summary>
        public static string ToMap()
        {
            string dir = Start();
            Do(ToLogin);
            Proxy<ChapterProxy>(ChapterProxy.P_NAME).guideLevelVO.isFinish = true;
            Proxy<StorageProxy>(StorageProxy.P_NAME).SaveGameData();
            Do("click StartGame", "wait 0.1");
            return dir;
        }

        /// <summary>
        /// A first run to the map with every level before this one finished, then into the level (1 to 24) as a
        /// player enters it: its tile, then LevelInfoWindow's StartBtn. Random is fixed on the seed.
        /// </summary>
        public static string EnterLevel(int index, int seed = 0)
        {
            string dir = Start();
            UnityEngine.Random.InitState(seed);
            Do(ToLogin);
            ChapterProxy chapter = Proxy<ChapterProxy>(ChapterProxy.P_NAME);
            chapter.guideLevelVO.isFinish = true;
            for (int i = 1; i < index; i++)
            {
                chapter.levelVODic["L" + i.ToString("000000")].isFinish = true;
            }
            Proxy<StorageProxy>(StorageProxy.P_NAME).SaveGameData();
            Do("click StartGame", "wait 0.1", "click " + Tile(index), "wait 0.1", "click StartBtn", "wait 0.1");
            return dir;
        }

        /// <summary>
        /// The map tile of level 1 to 24: six a page.
        /// </summary>
        public static string Tile(int index)
        {
            return "Page_" + ((index - 1) / 6 + 1) + "/ChapterLevel(Clone)#" + ((index - 1) % 6 + 1);
        }

        /// <summary>
        /// In the guide level, from the guide panel until the manhole cover lies in the first backpack slot.
        /// </summary>
        public static readonly string[] PickUpCover = { "wait 3.1", "send NewGuidePanel(Clone) ShowBtn", "click TryBtn", "wait 0.6",
            "click mj", "wait 0.1", "click RewardWindow(Clone)", "wait 1" };

        public const string DropCover = "drag itemSlot1/ItemContainer(Clone) L000000(Clone)/Player/zjdj";
    }
}
