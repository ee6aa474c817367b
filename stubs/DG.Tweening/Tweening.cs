// Stand-in for the DOTween tween library (DG.Tweening): waypoint holders, path and local moves on a
// Transform, ticked every frame by Engine.Step, linear in time. DOKill drops a tween without its
// callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { CatmullRom }

    public enum PathMode { TopDown2D }

    /// <summary>Holds a path's waypoints, as set in the editor.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }

    public class Tweener
    {
        internal Transform target;
        internal float duration, elapsed, lookAhead = -1;
        internal Func<float, Vector3> at;
        internal bool local;
        internal Action onComplete;

        /// <summary>Turns the target's +x toward the point this far ahead on the path.</summary>
        public Tweener SetLookAt(float lookAhead)
        {
            this.lookAhead = lookAhead;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        internal static void Update(float deltaTime)
        {
            foreach (Tweener t in tweens.ToList())
            {
                if (!tweens.Contains(t)) continue;
                if (t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += deltaTime;
                float p = Mathf.Clamp01(t.duration > 0 ? t.elapsed / t.duration : 1);
                Vector3 now = t.at(p);
                if (t.local) t.target.localPosition = now;
                else t.target.position = now;
                Vector3 ahead = t.at(Mathf.Clamp01(p + t.lookAhead)) - now;
                if (t.lookAhead > 0 && ahead.magnitude > 1e-5f) t.target.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(ahead.y, ahead.x) * Mathf.Rad2Deg);
                if (p < 1) continue;
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }

        internal static Tweener Add(Transform target, float duration, Func<float, Vector3> at, bool local)
        {
            Tweener t = new Tweener { target = target, duration = duration, at = at, local = local };
            tweens.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>A Catmull-Rom curve from where the target stands through the points, time spread by chord length.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            List<Vector3> p = new List<Vector3> { target.position };
            p.AddRange(path);
            float[] length = new float[p.Count - 1];
            for (int i = 0; i < length.Length; i++) length[i] = (p[i + 1] - p[i]).magnitude;
            float total = length.Sum();
            return DOTween.Add(target, duration, t =>
            {
                float d = t * total;
                int i = 0;
                while (i < length.Length - 1 && d > length[i])
                {
                    d -= length[i];
                    i++;
                }
                float u = length.Length == 0 ? 0 : length[i] > 0 ? Mathf.Clamp01(d / length[i]) : 1;
                Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[Math.Min(i + 1, p.Count - 1)], p3 = p[Math.Min(i + 2, p.Count - 1)];
                return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
            }, false);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return DOTween.Add(target, duration, t => Vector3.Lerp(start, endValue, t), true);
        }

        /// <summary>Kills the target's tweens; with complete false their callbacks never run.</summary>
        public static int DOKill(this Component target, bool complete)
        {
            return DOTween.tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        }
    }
}
