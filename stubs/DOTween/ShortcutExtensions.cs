// Stand-in for DOTween (DG.Tweening): a small working tween engine on the engine stand-in's loop; only the members the game calls.
// This file: the shortcut methods on engine objects (DOMove, DORotate, DOColor, DOShakePosition ...).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// DOKill here stops only the tweens whose target is the component itself, by reference;
    /// DOTween's own DOKill goes through DOTween.Kill, which also stops tweens that were given the
    /// component as their id.
    /// </summary>
    public static class ShortcutExtensions
    {
        // ---- Transform: position and scale
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        { return Make.Vector3(t, duration, () => t.position, v => t.position = v, endValue); }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        { return Make.Float(t, duration, () => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue); }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        { return Make.Float(t, duration, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, endValue); }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        { return Make.Float(t, duration, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue); }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        { return Make.Float(t, duration, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, endValue); }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        { return Make.Vector3(t, duration, () => t.localScale, v => t.localScale = v, endValue); }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        { return Make.Float(t, duration, () => t.localScale.y, y => { var s = t.localScale; s.y = y; t.localScale = s; }, endValue); }

        public static Tweener DOScaleZ(this Transform t, float endValue, float duration)
        { return Make.Float(t, duration, () => t.localScale.z, z => { var s = t.localScale; s.z = z; t.localScale = s; }, endValue); }

        // ---- Transform: rotation
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        { return Make.Rotation(t, endValue, duration, mode, false); }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        { return Make.Rotation(t, endValue, duration, mode, true); }

        // ---- Transform: shake (random offsets around the start local position, back at the start at the end)
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false)
        { return DOShakePosition(t, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping); }

        /// <summary>
        /// This shake always shrinks to nothing by its end, as DOTween's does with its default
        /// fadeOut; there is no fadeOut switch here, so a shake of steady size cannot be made.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
        { return Make.Shake(t, duration, strength, vibrato, randomness, snapping); }

        // ---- RectTransform
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        { return Make.Vector2(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue); }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration)
        { return Make.Vector2(t, duration, () => t.sizeDelta, v => t.sizeDelta = v, endValue); }

        // ---- UI
        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        { return Make.Color(g, duration, () => g.color, c => g.color = c, endValue); }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        { return Make.Float(g, duration, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, endValue); }

        public static Tweener DOColor(this Outline o, Color endValue, float duration)
        { return Make.Color(o, duration, () => o.effectColor, c => o.effectColor = c, endValue); }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        { return Make.Float(g, duration, () => g.alpha, a => g.alpha = a, endValue); }

        // ---- Killing the tweens of a target
        public static int DOKill(this Component target, bool complete = false) { return DOTween.KillTarget(target, complete); }
    }

    /// <summary>Builds and registers tweeners.</summary>
    static class Make
    {
        public static Tweener Value<T>(object target, float duration, Func<T> get, Action<T> set, T end,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, float> distance)
        {
            var tw = new Tweener(target, duration);
            T from = default(T), to = end;
            tw.startup = () => { from = get(); to = tw.relative ? add(from, end) : end; };
            tw.apply = f => set(lerp(from, to, f));
            tw.distance = () => distance(from, to);
            return DOTween.Add(tw);
        }

        public static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float end)
        { return Value(target, duration, get, set, end, (a, b, f) => a + (b - a) * f, (a, b) => a + b, (a, b) => Math.Abs(b - a)); }

        public static Tweener Vector3(object target, float duration, Func<UnityEngine.Vector3> get, Action<UnityEngine.Vector3> set, UnityEngine.Vector3 end)
        {
            return Value(target, duration, get, set, end,
                (a, b, f) => new UnityEngine.Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f),
                (a, b) => new UnityEngine.Vector3(a.x + b.x, a.y + b.y, a.z + b.z),
                (a, b) => Len(b.x - a.x, b.y - a.y, b.z - a.z));
        }

        public static Tweener Vector2(object target, float duration, Func<UnityEngine.Vector2> get, Action<UnityEngine.Vector2> set, UnityEngine.Vector2 end)
        {
            return Value(target, duration, get, set, end,
                (a, b, f) => new UnityEngine.Vector2(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f),
                (a, b) => new UnityEngine.Vector2(a.x + b.x, a.y + b.y),
                (a, b) => Len(b.x - a.x, b.y - a.y, 0f));
        }

        public static Tweener Color(object target, float duration, Func<UnityEngine.Color> get, Action<UnityEngine.Color> set, UnityEngine.Color end)
        {
            return Value(target, duration, get, set, end,
                (a, b, f) => new UnityEngine.Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f),
                (a, b) => new UnityEngine.Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a),
                (a, b) => Len(b.r - a.r, b.g - a.g, b.b - a.b));
        }

        static float Len(float x, float y, float z) { return (float)Math.Sqrt(x * x + y * y + z * z); }

        /// <summary>Fast: to the end rotation the shortest way. FastBeyond360: through the euler
        /// difference, unwrapped. LocalAxisAdd / WorldAxisAdd: the euler amount added bit by bit
        /// as rotations about the local / world axes, so a 360 really turns round.</summary>
        public static Tweener Rotation(Transform tr, UnityEngine.Vector3 end, float duration, RotateMode mode, bool local)
        {
            var tw = new Tweener(tr, duration);
            Quaternion q0 = Quaternion.identity, q1 = Quaternion.identity;
            UnityEngine.Vector3 e0 = default(UnityEngine.Vector3), e1 = default(UnityEngine.Vector3);
            float done = 0f;   // fraction of the amount already added (the Add modes)
            tw.startup = () =>
            {
                done = 0f;
                e0 = local ? tr.localEulerAngles : tr.eulerAngles;
                e1 = tw.relative ? e0 + end : end;
                q0 = local ? tr.localRotation : tr.rotation;
                q1 = Quaternion.Euler(e1);
            };
            tw.apply = f =>
            {
                switch (mode)
                {
                    case RotateMode.Fast:
                        var q = Quaternion.SlerpUnclamped(q0, q1, f);   // f outside 0..1 goes on along the same arc (OutBack)
                        if (local) tr.localRotation = q; else tr.rotation = q;
                        break;
                    case RotateMode.FastBeyond360:
                        var e = e0 + (e1 - e0) * f;
                        if (local) tr.localEulerAngles = e; else tr.eulerAngles = e;
                        break;
                    case RotateMode.LocalAxisAdd:
                        tr.localRotation = tr.localRotation * Quaternion.Euler(end * (f - done));
                        done = f;
                        break;
                    default:   // WorldAxisAdd
                        tr.rotation = Quaternion.Euler(end * (f - done)) * tr.rotation;
                        done = f;
                        break;
                }
            };
            tw.distance = () => mode == RotateMode.Fast ? Quaternion.Angle(q0, q1) : Len(e1.x - e0.x, e1.y - e0.y, e1.z - e0.z);
            return DOTween.Add(tw);
        }

        /// <summary>duration*vibrato stretches between random points; each point lies opposite the
        /// last one turned by up to `randomness` degrees, its size fading to nothing by the end.</summary>
        public static Tweener Shake(Transform tr, float duration, UnityEngine.Vector3 strength, int vibrato, float randomness, bool snapping)
        {
            var tw = new Tweener(tr, duration) { ease = Ease.Linear };
            int count = Math.Max(1, (int)Math.Round(duration * vibrato));
            UnityEngine.Vector3 start = default(UnityEngine.Vector3), from = default(UnityEngine.Vector3), to = default(UnityEngine.Vector3);
            UnityEngine.Vector3 dir = UnityEngine.Vector3.zero;
            int segment = -1;
            Func<int, UnityEngine.Vector3> point = k =>
            {
                if (k <= 0 || k >= count) return UnityEngine.Vector3.zero;
                var axis = new UnityEngine.Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                if (axis.sqrMagnitude < 1e-6f) axis = UnityEngine.Vector3.up;
                dir = dir == UnityEngine.Vector3.zero ? axis.normalized
                    : Quaternion.AngleAxis(UnityEngine.Random.Range(-randomness, randomness), axis.normalized) * -dir;
                float fade = 1f - (float)k / count;
                return new UnityEngine.Vector3(dir.x * strength.x, dir.y * strength.y, dir.z * strength.z) * fade;
            };
            tw.startup = () => { start = tr.localPosition; segment = -1; dir = UnityEngine.Vector3.zero; };
            tw.apply = f =>
            {
                float p = f * count;
                int k = Math.Min((int)p, count - 1);
                if (k != segment)
                {
                    from = k == segment + 1 ? to : point(k);
                    to = point(k + 1);
                    segment = k;
                }
                var v = start + from + (to - from) * (p - k);
                if (snapping) v = new UnityEngine.Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                tr.localPosition = v;
            };
            return DOTween.Add(tw);
        }
    }
}
