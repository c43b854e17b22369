// Stand-in for DOTween (not served): Tween/Tweener and the runner that advances every live tween
// once a frame (delay, OnStart, easing, loops, OnComplete), plus the easing curves.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        internal bool killed;

        // Frame times add up with float rounding: a delay or duration of n frames ends on frame n.
        private const float Slack = 1e-4f;

        private bool started;
        private float waited;
        private float elapsed;

        internal Tween()
        {
            TweenRunner.Add(this);
        }

        // Reads the start value when the tween starts playing.
        internal abstract void Begin();

        // Sets the target at the eased progress of the current loop (0 = start, 1 = end).
        internal abstract void Apply(float progress, bool atEnd);

        internal void Advance(float dt)
        {
            if (!started)
            {
                waited += dt;
                if (waited + Slack < delay)
                {
                    return;
                }
                dt = Math.Max(0f, waited - delay);
                started = true;
                Begin();
                Call(onStart);
                if (killed)
                {
                    return;
                }
            }
            elapsed += dt;
            if (duration <= 0f || (loops >= 0 && elapsed + Slack >= duration * loops))
            {
                Apply(1f, true);
                killed = true;
                Call(onComplete);
                return;
            }
            float inLoop = elapsed % duration;
            if (loops < 0)
            {
                elapsed = inLoop;
            }
            Apply(Easing.Evaluate(ease, inLoop / duration), false);
        }

        // A callback that throws is reported as a script error and the tween goes on, as in DOTween's safe mode.
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        internal bool TargetDestroyed()
        {
            return !ReferenceEquals(target, null) && target == null;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }

        // From(): jump to the given value now and tween back to the value held before.
        internal abstract void SwapToFrom();
    }

    // A tween of one value read and written through the target.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> get;
        private readonly Action<T> set;
        private readonly Func<T, T, float, T> lerp;
        private Func<T, T, T> resolveEnd;
        private T given;
        private T from;
        private T to;

        internal ValueTweener(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, T, float, T> lerp,
            T endValue, float duration, Func<T, T, T> resolveEnd = null)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.lerp = lerp;
            this.given = endValue;
            this.duration = duration;
            this.resolveEnd = resolveEnd ?? ((start, end) => end);
        }

        internal override void Begin()
        {
            from = get();
            to = resolveEnd(from, given);
        }

        internal override void Apply(float progress, bool atEnd)
        {
            set(atEnd ? to : lerp(from, to, progress));
        }

        internal override void SwapToFrom()
        {
            T had = get();
            set(resolveEnd(had, given));
            given = had;
            resolveEnd = (start, end) => end;
        }
    }

    // A tween along waypoints that starts at the target's position when it starts playing.
    internal sealed class PathTweener : Tweener
    {
        private readonly Func<Vector3> get;
        private readonly Action<Vector3> set;
        private Vector3[] waypoints;
        private readonly bool curved;
        private readonly int resolution;
        private Vector3[] points;
        private float[] distances;
        private int waypointIndex = -1;

        internal PathTweener(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3[] waypoints,
            float duration, PathType pathType, int resolution)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.waypoints = (Vector3[])waypoints.Clone();
            this.duration = duration;
            // Only CatmullRom is curved here; every other PathType is followed in straight lines
            // between waypoints.
            curved = pathType == PathType.CatmullRom;
            this.resolution = curved ? Math.Max(1, resolution) : 1;
        }

        internal override void Begin()
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = get();
            Array.Copy(waypoints, 0, points, 1, waypoints.Length);
            int steps = (points.Length - 1) * resolution;
            distances = new float[steps + 1];
            Vector3 previous = points[0];
            for (int i = 1; i <= steps; i++)
            {
                Vector3 p = PointAt(i / resolution, (float)(i % resolution) / resolution, i % resolution == 0);
                distances[i] = distances[i - 1] + Length(p - previous);
                previous = p;
            }
            if (onWaypointChange != null)
            {
                waypointIndex = 0;
                Call(() => onWaypointChange(0));
            }
        }

        internal override void Apply(float progress, bool atEnd)
        {
            int segments = points.Length - 1;
            if (segments == 0)
            {
                return;
            }
            float total = distances[distances.Length - 1];
            float d = atEnd ? total : Clamp01(progress) * total;
            int step = 0;
            while (step < distances.Length - 2 && distances[step + 1] <= d)
            {
                step++;
            }
            float span = distances[step + 1] - distances[step];
            float frac = span > 0f ? Clamp01((d - distances[step]) / span) : 1f;
            if (atEnd)
            {
                set(points[segments]);
            }
            else
            {
                set(PointAt(step / resolution, ((step % resolution) + frac) / resolution, false));
            }
            if (onWaypointChange != null)
            {
                int reached = 0;
                if (atEnd)
                {
                    reached = segments;
                }
                else
                {
                    while (reached < segments && distances[(reached + 1) * resolution] <= d)
                    {
                        reached++;
                    }
                }
                while (waypointIndex < reached && !killed)
                {
                    waypointIndex++;
                    int index = waypointIndex;
                    Call(() => onWaypointChange(index));
                }
            }
        }

        internal override void SwapToFrom()
        {
            // From() on a path: start at the last waypoint and run the path backwards to where the
            // target is now.
            Vector3 had = get();
            int n = waypoints.Length;
            Vector3[] back = new Vector3[n];
            for (int i = 0; i < n - 1; i++)
            {
                back[i] = waypoints[n - 2 - i];
            }
            back[n - 1] = had;
            set(waypoints[n - 1]);
            waypoints = back;
        }

        private static float Clamp01(float v)
        {
            return v < 0f ? 0f : (v > 1f ? 1f : v);
        }

        private static float Length(Vector3 v)
        {
            return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }

        // The point at parameter u in [0, 1] of a segment; endOfPrevious maps a step count that
        // lands on a waypoint to the end of the segment before it.
        private Vector3 PointAt(int segment, float u, bool endOfPrevious)
        {
            if (endOfPrevious)
            {
                return points[segment];
            }
            Vector3 p1 = points[segment];
            Vector3 p2 = points[segment + 1];
            if (!curved)
            {
                return p1 + (p2 - p1) * u;
            }
            Vector3 p0 = points[Math.Max(segment - 1, 0)];
            Vector3 p3 = points[Math.Min(segment + 2, points.Length - 1)];
            float u2 = u * u;
            float u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2
                + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }
    }

    // DOVirtual.DelayedCall: nothing to move, only the delay and the callback.
    internal sealed class CallTween : Tween
    {
        internal override void Begin()
        {
        }

        internal override void Apply(float progress, bool atEnd)
        {
        }
    }

    internal static class TweenRunner
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            tweens.Add(t);
        }

        // Once a frame, after Update calls and coroutines. Tweens made during this call start next frame.
        internal static void Update()
        {
            Tween[] current = tweens.ToArray();
            foreach (Tween t in current)
            {
                if (t.killed)
                {
                    continue;
                }
                if (t.TargetDestroyed())
                {
                    t.killed = true;
                    continue;
                }
                try
                {
                    t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Engine.Report(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Reset()
        {
            foreach (Tween t in tweens)
            {
                t.killed = true;
            }
            tweens.Clear();
        }

        internal static int Kill(UnityEngine.Object target)
        {
            int count = 0;
            foreach (Tween t in tweens)
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    t.killed = true;
                    count++;
                }
            }
            return count;
        }
    }

    internal static class Easing
    {
        private const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InBack:
                    return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack:
                {
                    float u = t - 1f;
                    return u * u * ((Back + 1f) * u + Back) + 1f;
                }
                case Ease.InOutBack:
                {
                    float s = Back * 1.525f;
                    float u = 2f * t;
                    if (u < 1f)
                    {
                        return 0.5f * (u * u * ((s + 1f) * u - s));
                    }
                    u -= 2f;
                    return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                }
                case Ease.OutCubic:
                {
                    float u = 1f - t;
                    return 1f - u * u * u;
                }
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
                case Ease.OutQuad:
                    return 1f - (1f - t) * (1f - t);
                case Ease.Flash:
                    // Three flashes: the value drops back to the start and jumps out again, each
                    // time further along, ending on the end value.
                    return t * Math.Abs((float)Math.Cos(3.0 * Math.PI * t));
                default:
                    // Any ease not listed above, such as InQuad or InOutSine, runs linearly in
                    // this stub, unlike DOTween, which gives each Ease its own curve.
                    return t;
            }
        }
    }
}
