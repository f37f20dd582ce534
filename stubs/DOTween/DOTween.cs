// Stand-in for DOTween (DG.Tweening): tweens, sequences, eases and the shortcuts the scripts call,
// advanced once a frame by UnityEngine.EngineLoop.Ticked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four eases exist here, while DOTween's Ease also has InOutSine, the quad, cubic,
    /// elastic and bounce families and more.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, OutQuad }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal bool complete, paused;
        internal object target;
        internal TweenCallback onComplete;

        internal abstract void Apply(float t);
        internal virtual bool TargetGone() { return target is UnityEngine.Object o && o == null; }

        // Moves the tween to time t; calls OnComplete once when it reaches its end.
        internal void Goto(float t)
        {
            if (complete) return;
            // A tween here runs forward once to its end and then stays complete; DOTween tweens
            // can also loop, wait out a delay, rewind or restart, none of which happens here.
            elapsed = Math.Min(t, duration);
            Apply(duration > 0 ? elapsed / duration : 1f);
            if (elapsed >= duration)
            {
                complete = true;
                if (onComplete != null) onComplete();
            }
        }

        internal static float Eval(Ease e, float t)
        {
            switch (e)
            {
                case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
                case Ease.OutQuad: return t * (2f - t);
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
        Action init;
        readonly Action<float> set;

        // init runs at the tween's first update (start values are taken then); set gets the eased 0..1.
        internal Tweener(object target, float duration, Action init, Action<float> set)
        {
            this.target = target; this.duration = duration; this.init = init; this.set = set;
            DOTween.active.Add(this);
        }

        internal override void Apply(float t)
        {
            if (init != null) { init(); init = null; }
            set(Eval(ease, t));
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; DOTween.active.Add(this); }

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.duration;
            return this;
        }

        internal override void Apply(float t)
        {
            float time = Eval(ease, t) * duration;
            foreach (var i in items)
                if (time > i.Key || (i.Value.duration == 0 && time >= i.Key)) i.Value.Goto(time - i.Key);
        }

        internal override bool TargetGone()
        {
            foreach (var i in items) if (!i.Value.complete && i.Value.TargetGone()) return true;
            return false;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            EngineLoop.Ticked += Update;
            EngineLoop.OnReset += active.Clear;
        }

        public static Sequence Sequence() { return new Sequence(); }

        // Advances every running tween by the frame's time; a tween whose target was destroyed stops.
        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.TargetGone()) t.complete = true;
                else if (!t.paused) t.Goto(t.elapsed + Time.deltaTime);
                if (t.complete) active.Remove(t);
            }
        }

        internal static int Pause(object target)
        {
            int n = 0;
            foreach (Tween t in active)
                if (t.target == target && !t.paused) { t.paused = true; n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position,
                e => target.position = from + (endValue - from) * e);
        }

        // Moves by a world offset, adding only each step's change so other moves on the same object still apply.
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            float last = 0;
            return new Tweener(target, duration, null, e => { target.position += byValue * (e - last); last = e; });
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.anchoredPosition3D,
                e => target.anchoredPosition3D = from + (endValue - from) * e);
        }

        public static int DOPause(this Component target) { return DOTween.Pause(target); }
    }
}
