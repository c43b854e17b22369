// Stand-in for DOTween (not served): the entry points, enums and callback types the scripts use.
// Tweens are advanced by the player's frames through TweenRunner.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InOutBack,
        OutCubic,
        OutExpo,
        OutQuad,
        Flash
    }

    // Linear is the default of DOPath/DOLocalPath when a caller gives no path type.
    public enum PathType
    {
        Linear,
        CatmullRom
    }

    // Only decides how a path target would look along the path; positions do not depend on it.
    public enum PathMode
    {
        Ignore,
        Full3D,
        Sidescroller2D
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        LocalAxisAdd
    }

    public static class DOTween
    {
        // Tweens need no set-up here: the runner exists from the start.
        public static void Init()
        {
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tween t = new CallTween();
            t.delay = delay;
            t.unscaled = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }
}
