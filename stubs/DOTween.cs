// Stand-in for DOTween (DG.Tweening): the tweens the game's scripts make, moved on by the host's frames.
// OnKill runs when a tween ends (after OnComplete) and when it is killed early.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Only four of DOTween's Ease values exist here.
    /// </summary>
    public enum Ease { OutQuad, Linear, OutQuint, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }

    public class Tweener
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal float[] from, to;
        internal Action<float[]> set;
        internal TweenCallback complete, kill;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetLoops(int n, LoopType t) { loops = n; loopType = t; return this; }
        public Tweener OnComplete(TweenCallback c) { complete = c; return this; }
        public Tweener OnKill(TweenCallback c) { kill = c; return this; }

        internal void Apply(int loop, float t)
        {
            float e = ease switch
            {
                Ease.Linear => t,
                Ease.OutQuint => 1 - MathF.Pow(1 - t, 5),
                Ease.OutBack => 1 + 2.70158f * MathF.Pow(t - 1, 3) + 1.70158f * MathF.Pow(t - 1, 2),
                _ => 1 - (1 - t) * (1 - t),
            };
            float s = loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - e : loopType == LoopType.Incremental ? loop + e : e;
            set(from.Select((f, i) => f + (to[i] - f) * s).ToArray());
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (!tweens.Contains(t)) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    Kill(t);
                    continue;
                }
                t.elapsed += dt;
                int loops = t.loops < 0 ? int.MaxValue : Math.Max(t.loops, 1);
                float done = t.duration <= 0 ? loops : t.elapsed / t.duration;
                if (done < loops)
                {
                    t.Apply((int)done, done % 1);
                    continue;
                }
                t.Apply(loops - 1, 1);
                tweens.Remove(t);
                t.complete?.Invoke();
                t.kill?.Invoke();
            }
        }

        internal static void Kill(Tweener t)
        {
            if (tweens.Remove(t)) t.kill?.Invoke();
        }

        internal static Tweener To(object target, float[] from, float[] to, Action<float[]> set, float duration)
        {
            var t = new Tweener { target = target, from = from, to = to, set = set, duration = duration };
            tweens.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float[] F(Vector3 v) => new[] { v.x, v.y, v.z };
        static Vector3 V(float[] a) => new Vector3(a[0], a[1], a[2]);

        public static Tweener DOMove(this Transform t, Vector3 to, float d) => DOTween.To(t, F(t.position), F(to), a => t.position = V(a), d);
        public static Tweener DOMoveX(this Transform t, float to, float d) =>
            DOTween.To(t, new[] { t.position.x }, new[] { to }, a => t.position = new Vector3(a[0], t.position.y, t.position.z), d);
        public static Tweener DOMoveY(this Transform t, float to, float d) =>
            DOTween.To(t, new[] { t.position.y }, new[] { to }, a => t.position = new Vector3(t.position.x, a[0], t.position.z), d);
        public static Tweener DOScale(this Transform t, Vector3 to, float d) => DOTween.To(t, F(t.localScale), F(to), a => t.localScale = V(a), d);
        public static Tweener DOScale(this Transform t, float to, float d) => t.DOScale(new Vector3(to, to, to), d);
        public static Tweener DOScaleZ(this Transform t, float to, float d) =>
            DOTween.To(t, new[] { t.localScale.z }, new[] { to }, a => t.localScale = new Vector3(t.localScale.x, t.localScale.y, a[0]), d);

        // The shortest way round to the angles given.
        public static Tweener DORotate(this Transform t, Vector3 to, float d)
        {
            var from = F(t.eulerAngles);
            var target = F(to).Select((e, i) => from[i] + ((e - from[i]) % 360 + 540) % 360 - 180).ToArray();
            return DOTween.To(t, from, target, a => t.eulerAngles = V(a), d);
        }

        public static Tweener DOFade(this Graphic g, float to, float d) =>
            DOTween.To(g, new[] { g.color.a }, new[] { to }, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a[0]), d);
        public static Tweener DOColor(this Graphic g, Color to, float d) =>
            DOTween.To(g, new[] { g.color.r, g.color.g, g.color.b, g.color.a }, new[] { to.r, to.g, to.b, to.a }, a => g.color = new Color(a[0], a[1], a[2], a[3]), d);

        public static void DOKill(this Component target)
        {
            foreach (var t in DOTween.tweens.Where(t => ReferenceEquals(t.target, target)).ToList()) DOTween.Kill(t);
        }
    }
}
