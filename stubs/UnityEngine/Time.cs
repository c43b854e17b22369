// Stand-in for UnityEngine.Time: the player's frames, 60 to a game second.
namespace UnityEngine
{
    /// <summary>
    /// Reads each value from Engine; deltaTime is frameTime scaled by timeScale.
    /// </summary>
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.frameTime * Engine.timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.frameTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float unscaledTime
        {
            get { return (float)Engine.unscaledTime; }
        }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }

        public static int frameCount
        {
            get { return Engine.frameCount; }
        }
    }
}
