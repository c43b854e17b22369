// Stand-in for UnityEngine.Screen and UnityEngine.Application: a fixed 1920 x 1080 screen, OpenURL logs,
// persistentDataPath is $PLAYER_DATA or ./player-data.
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static bool fullScreen { get; set; } = true;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        // Read anew on each access, so a test may switch PLAYER_DATA between runs.
        public static string persistentDataPath
        {
            get
            {
                string path = System.Environment.GetEnvironmentVariable("PLAYER_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "player-data");
                }
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
