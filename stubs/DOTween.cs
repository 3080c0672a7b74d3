// Stand-in for the DOTween library (DG.Tweening): DOMove moves a transform to its target over
// the duration in scaled time, stepped by the host's frame loop. A new tween on a transform
// replaces the one it had.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        class Tween { public Transform target; public Vector3 from, to; public float duration, elapsed; }

        static readonly List<Tween> tweens = new List<Tween>();

        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            tweens.RemoveAll(t => t.target == target);
            tweens.Add(new Tween { target = target, from = target.position, to = endValue, duration = duration });
        }

        internal static void Step(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                t.elapsed += deltaTime;
                if (t.target != null) t.target.position = Vector3.Lerp(t.from, t.to, t.duration <= 0 ? 1 : t.elapsed / t.duration);
                if (t.target == null || t.elapsed >= t.duration) tweens.Remove(t);
            }
        }

        internal static void Clear() { tweens.Clear(); }
    }
}
