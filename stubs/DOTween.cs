// Small working replacement for DOTween: linear tweens and a camera shake, ticked once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal Component target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool yoyo;
        internal Action onComplete;
        internal Func<Action<float>> start;
        internal Action<float> apply;

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Returns nothing, whereas DOTween.Kill returns how many tweens it killed.
        /// </summary>
        public static void Kill(object target) => tweens.RemoveAll(t => t.target == target);

        /// <summary>Goes linearly from the value at the first tick to end(that value).</summary>
        internal static Tweener To(Component target, Func<Vector3> get, Action<Vector3> set,
            Func<Vector3, Vector3> end, float duration) => Add(target, duration, () =>
            {
                Vector3 from = get(), to = end(from);
                // Linear, whereas DOTween eases with OutQuad unless SetEase picks another ease.
                return t => set(from + (to - from) * t);
            });

        /// <summary>start runs at the first tick and returns what applies each point from 0 to 1.</summary>
        internal static Tweener Add(Component target, float duration, Func<Action<float>> start)
        {
            Tweener tween = new Tweener { target = target, duration = duration, start = start };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Over a copy, so a tween made here starts next tick; drops killed or destroyed ones.</summary>
        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target.gameObject.destroyed)
                    tweens.Remove(tween);
                if (!tweens.Contains(tween))
                    continue;
                tween.apply ??= tween.start();
                tween.elapsed += deltaTime;
                float laps = tween.duration > 0 ? tween.elapsed / tween.duration : 1;
                bool done = tween.loops >= 0 && laps >= tween.loops;
                int lap = done ? tween.loops - 1 : (int)laps;
                float t = done ? 1 : laps - lap;
                tween.apply(tween.yoyo && lap % 2 == 1 ? 1 - t : t);
                if (done)
                {
                    tweens.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Move(target, from => endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            Move(target, from => new Vector3(from.x, endValue, from.z), duration);

        private static Tweener Move(Transform target, Func<Vector3, Vector3> end, float duration) =>
            DOTween.To(target, () => target.position, v => target.position = v, end, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.localScale, v => target.localScale = v,
                from => new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Random offsets up to the strength, less and less with fadeOut; back in place at the end.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato,
            float randomness, bool fadeOut) => DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.transform.position;
                return t =>
                {
                    // Vibrato and randomness are ignored and a new offset is drawn every tick,
                    // while DOTween uses vibrato for the number of shakes and randomness for their
                    // spread of direction.
                    float reach = t < 1 ? strength * (fadeOut ? 1 - t : 1) : 0;
                    target.transform.position = from + new Vector3(Offset(reach), Offset(reach));
                };
            });

        private static float Offset(float reach) => (float)(random.NextDouble() * 2 - 1) * reach;
    }
}
