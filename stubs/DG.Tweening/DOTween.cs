// Stand-in for DOTween (DG.Tweening): transform.DOMove and DOLocalRotate really move or turn the
// transform over their duration, frame by frame (default ease: out quad); DOKill stops them.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public class Tweener
    {
        internal Transform target;
        internal float duration, elapsed;
        internal EaseFunction ease = (t, d, o, p) => { float x = t / d; return x * (2 - x); };
        internal System.Action<float> apply;

        public Tweener SetEase(EaseFunction customEase)
        {
            ease = customEase;
            return this;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        static DOTween() => Engine.tweenStep += Step;

        /// <summary>
        /// Does nothing here, ignoring every argument; the real DOTween applies the recycling,
        /// safe-mode and logging settings.
        /// </summary>
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly) { }

        internal static Tweener Add(Transform target, float duration, System.Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static int Kill(Transform target) => tweens.RemoveAll(t => t.target == (object)target);

        static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                bool done = t.elapsed >= t.duration - 1e-5f;
                t.apply(done ? 1 : t.ease(t.elapsed, t.duration, 0, 0));
                if (done) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.position;
            return DOTween.Add(target, duration, e => target.position = Vector3.LerpUnclamped(start, endValue, e));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = target.localRotation, end = Quaternion.Euler(endValue);
            return DOTween.Add(target, duration, e => target.localRotation = Quaternion.Slerp(start, end, e));
        }

        /// <summary>
        /// Here complete is ignored and tweens stop where they are, whereas DOTween with complete
        /// true first sets their end values.
        /// </summary>
        public static int DOKill(this Transform target, bool complete = false) => DOTween.Kill(target);
    }
}
