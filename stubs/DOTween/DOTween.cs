// Stand-in for DOTween (DG.Tweening): a small working tween engine on the engine stand-in's loop; only the members the game calls.
// This file: the enums, Tween/Tweener/Sequence, the settings chain, DOTween, DOVirtual and the ticking component.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutSine, OutSine, OutBack, OutExpo, InOutExpo, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public delegate void TweenCallback();

    /// <summary>A timeline: a delay, then loops of one duration. Time is driven from outside
    /// (the ticker for a top-level tween, its sequence for a nested one) through Seek.</summary>
    public abstract class Tween
    {
        internal object id, target;
        internal float delay;
        internal int loops = 1;                 // -1: forever
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;      // DOTween's default ease
        internal bool relative, speedBased, unscaled;
        internal TweenCallback onComplete;
        internal bool active = true, playing = true, started, inSequence;
        internal float elapsed;                 // time since the tween began, its delay included
        float lastPos = float.NaN;

        internal abstract float LoopDuration { get; }
        internal virtual void Startup() { }
        internal abstract void Render(float pos);   // pos: place within one loop, 0..LoopDuration
        internal virtual bool TargetGone() { return target is UnityEngine.Object o && o == null; }

        /// <summary>One loop's duration, or all loops' (infinity for endless loops); the delay is not counted.</summary>
        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return LoopDuration;
            return loops < 0 ? float.PositiveInfinity : LoopDuration * loops;
        }

        /// <summary>Length on a parent sequence's timeline (an endless nested tween counts once).</summary>
        internal float FullDuration { get { return delay + LoopDuration * Math.Max(loops, 1); } }

        internal void Begin()
        {
            if (started) return;
            started = true;
            Startup();
        }

        /// <summary>Brings the tween to time t of its own timeline (delay included).</summary>
        internal void Seek(float t)
        {
            if (t < delay) { if (started) Show(0f); return; }
            Begin();
            t -= delay;
            float d = LoopDuration, pos;
            int loop;
            if (d <= 0f) { loop = 0; pos = 0f; }
            else if (loops > 0 && t >= d * loops) { loop = loops - 1; pos = d; }
            else { loop = (int)(t / d); pos = t - loop * d; }
            Show(loopType == LoopType.Yoyo && (loop & 1) == 1 ? d - pos : pos);
        }

        void Show(float pos)
        {
            if (pos == lastPos) return;     // nothing moved: leave the target alone
            lastPos = pos;
            Render(pos);
        }

        internal bool Finished { get { return loops > 0 && started && elapsed >= delay + LoopDuration * loops; } }

        internal void Tick(float dt)
        {
            elapsed += dt;
            Seek(elapsed);
        }

        /// <summary>Jumps to the end (for endless loops: the end of the current loop) and kills the tween.</summary>
        internal void Complete(bool callOnComplete)
        {
            Begin();
            float d = LoopDuration, end = delay;
            if (loops > 0) end += d * loops;
            else if (d > 0f) end += d * (Math.Max(0, (int)((elapsed - delay) / d)) + 1);
            elapsed = end;
            Seek(end);
            active = false;
            if (callOnComplete) DOTween.Call(onComplete);
        }
    }

    /// <summary>One value from its start to its end. What it moves is given by the maker as closures.</summary>
    public sealed class Tweener : Tween
    {
        internal float duration;                // a speed until startup when speed-based
        internal Action startup;                // reads the start value, works out the end
        internal Action<float> apply;           // sets the value at an eased fraction
        internal Func<float> distance;          // from start to end, for speed-based tweens

        internal Tweener(object target, float duration) { this.target = target; this.duration = duration; }

        internal override float LoopDuration { get { return duration; } }

        internal override void Startup()
        {
            if (startup != null) startup();
            if (speedBased)
            {
                float speed = duration;
                duration = speed > 0f && distance != null ? distance() / speed : 0f;
            }
        }

        internal override void Render(float pos)
        {
            apply(duration > 0f ? Easing.Evaluate(ease, pos / duration) : 1f);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        readonly List<float> at = new List<float>();
        float duration, lastStart;

        internal Sequence() { ease = Ease.Linear; }

        internal override float LoopDuration { get { return duration; } }

        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence Join(Tween t) { return Insert(lastStart, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null) return this;
            DOTween.Adopt(t);
            if (t.loops < 0) t.loops = 1;
            items.Add(t);
            at.Add(atPosition);
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        internal override void Render(float pos)
        {
            // Nested tweens not reached yet go back to their start, the last ones first, so the
            // earliest start value wins; then the reached ones, in order, so later ones win.
            for (int i = items.Count - 1; i >= 0; i--)
                if (pos - at[i] < items[i].delay) items[i].Seek(pos - at[i]);
            for (int i = 0; i < items.Count; i++)
                if (pos - at[i] >= items[i].delay) items[i].Seek(pos - at[i]);
        }

        internal override bool TargetGone()
        {
            if (base.TargetGone()) return true;
            foreach (var t in items) if (t.TargetGone()) return true;
            return false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent ticker;

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            EnsureTicker();
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make.Float(null, duration, () => getter(), v => setter(v), endValue);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make.Value(null, duration, () => getter(), v => setter(v), endValue,
                (a, b, f) => (int)Math.Round(a + (b - a) * (double)f), (a, b) => a + b, (a, b) => Math.Abs(b - a));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make.Vector3(null, duration, () => getter(), v => setter(v), endValue);
        }

        public static int Kill(object targetOrId, bool complete = false) { return Each(targetOrId, t => { if (complete) t.Complete(false); }, true); }
        public static int Complete(object targetOrId) { return Each(targetOrId, t => t.Complete(true), true); }
        public static int Play(object targetOrId) { return Each(targetOrId, t => t.playing = true, false); }
        public static int Pause(object targetOrId) { return Each(targetOrId, t => t.playing = false, false); }
        public static bool IsTweening(object targetOrId) { return Each(targetOrId, t => { }, false) > 0; }

        /// <summary>DOKill on a target: the tweens whose target it is.</summary>
        internal static int KillTarget(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                n++;
                if (complete && !t.TargetGone()) Run(t, () => t.Complete(false));
                t.active = false;
            }
            tweens.RemoveAll(t => !t.active);
            return n;
        }

        static int Each(object targetOrId, Action<Tween> action, bool kill)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !(Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) continue;
                if (t.TargetGone()) { t.active = false; continue; }
                n++;
                Run(t, () => action(t));
                if (kill) t.active = false;
            }
            tweens.RemoveAll(t => !t.active);
            return n;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureTicker();
            tweens.Add(t);
            return t;
        }

        /// <summary>A tween put in a sequence is the sequence's own from then on.</summary>
        internal static void Adopt(Tween t)
        {
            tweens.Remove(t);
            t.inSequence = true;
        }

        static void EnsureTicker()
        {
            if (ticker != null) return;
            if (!ReferenceEquals(ticker, null)) Clear();   // the last ticker went without telling us
            var go = new GameObject("[DOTween]");
            ticker = go.AddComponent<DOTweenComponent>();
            UnityEngine.Object.DontDestroyOnLoad(go);
        }

        static void Clear()
        {
            foreach (var t in tweens) t.active = false;
            tweens.Clear();
        }

        internal static void TickerDestroyed(DOTweenComponent c)
        {
            if (!ReferenceEquals(ticker, c)) return;
            Clear();
            ticker = null;
        }

        /// <summary>One frame: every tween that was there when the frame's tick began moves on.</summary>
        internal static void Update()
        {
            float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !t.playing) continue;
                if (t.TargetGone()) { t.active = false; continue; }
                if (!Run(t, () => t.Tick(t.unscaled ? udt : dt))) continue;
                if (!t.active || !t.Finished) continue;
                t.active = false;
                Call(t.onComplete);
            }
            tweens.RemoveAll(t => !t.active);
        }

        /// <summary>Runs a step of a tween; if it throws, the tween is dropped and the error logged.</summary>
        static bool Run(Tween t, Action step)
        {
            try { step(); return true; }
            catch (Exception e) { t.active = false; Debug.LogException(e); return false; }
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = DOTween.Sequence();
            s.delay = delay;
            s.onComplete = callback;
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    static class Easing
    {
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutBack:
                    {
                        const float s = 1.70158f;
                        float u = t - 1f;
                        return 1f + (s + 1f) * u * u * u + s * u * u;
                    }
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                default: return 1f - (1f - t) * (1f - t);   // OutQuad
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    /// <summary>The "[DOTween]" object's component: ticks every tween in its Update.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(); }
        void OnDestroy() { DOTween.TickerDestroyed(this); }
    }
}
