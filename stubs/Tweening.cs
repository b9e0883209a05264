// Small working replacement for DOTween: linear tweens and sequences on game time, advanced by EngineHost.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset = 0, InExpo = 17 }
    public enum RotateMode { Fast = 0 }

    public abstract class Tween
    {
        internal float elapsed;          // time played, when not nested in a sequence
        internal bool killed, paused, done;
        internal Tween() { World.tweens.Add(this); }
        internal abstract float Duration { get; }
        internal abstract bool TargetDead();
        internal abstract void Goto(float time);   // 0 <= time <= Duration
    }

    // Moves one value (a Vector3, or a float in x) from its value at the first update to the end value.
    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal Vector3[] path;         // DOPath: waypoints after the start
        internal bool captured;

        internal Tweener() { }
        internal override float Duration { get { return duration; } }
        internal override bool TargetDead() { return target == null; }

        internal override void Goto(float time)
        {
            if (!captured) { from = getter(); captured = true; }
            // Progress is linear in time here, while DOTween's default ease is OutQuad: halfway
            // through a tween the value is halfway here but three quarters of the way in DOTween.
            float p = duration <= 0 ? 1 : Math.Min(1f, time / duration);
            if (p >= 1) { setter(to); return; }
            if (path == null) { setter(Vector3.Lerp(from, to, p)); return; }
            float seg = p * path.Length;             // equal time per segment
            int i = Math.Min((int)seg, path.Length - 1);
            setter(Vector3.Lerp(i == 0 ? from : path[i - 1], path[i], seg - i));
        }

        internal void MakeFrom()
        {
            Vector3 current = getter();
            from = to; to = current; captured = true;
            setter(from);
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Entry { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Entry> entries = new List<Entry>();
        float duration, lastAt;

        internal Sequence() { }
        internal override float Duration { get { return duration; } }
        internal override bool TargetDead() { return false; }

        void Add(Entry e)
        {
            int i = entries.Count;
            while (i > 0 && entries[i - 1].at > e.at) i--;
            entries.Insert(i, e);
            lastAt = e.at;
        }
        internal void Insert(float at, Tween t)
        {
            World.tweens.Remove(t);
            Add(new Entry { at = at, tween = t });
            duration = Math.Max(duration, at + t.Duration);
        }
        internal void InsertCallback(float at, TweenCallback cb) { Add(new Entry { at = at, callback = cb }); duration = Math.Max(duration, at); }
        internal void Interval(float t) { lastAt = duration; duration += t; }
        internal float End { get { return duration; } }
        internal float LastAt { get { return lastAt; } }

        // Tweens and callbacks whose time has come, in time order; a tween whose target was destroyed kills the sequence.
        internal override void Goto(float time)
        {
            foreach (Entry e in entries.ToArray())
            {
                if (killed) return;
                if (e.at > time + 1e-5f) break;
                if (e.callback != null)
                {
                    if (e.fired) continue;
                    e.fired = true;
                    try { e.callback(); } catch (Exception ex) { World.Report(ex); }
                }
                else if (!e.tween.done)
                {
                    if (e.tween.killed || e.tween.TargetDead()) { killed = true; return; }
                    float local = time - e.at, d = e.tween.Duration;
                    bool end = local >= d - 1e-5f;
                    e.tween.Goto(end ? d : Math.Max(local, 0));
                    if (end) e.tween.done = true;
                }
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
        public static int PauseAll()
        {
            int n = 0;
            foreach (Tween t in World.tweens) if (!t.paused && !t.killed && !t.done) { t.paused = true; n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }   // easing is always linear
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.End, t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Insert(s.LastAt, t); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.InsertCallback(s.End, callback); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.Interval(interval); return s; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.paused = true; return t; }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener Make(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return new Tweener { target = target, duration = duration, getter = get, setter = set, to = end };
        }
        static Vector3 X(float v) { return new Vector3(v, 0, 0); }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        { return Make(target, duration, () => target.position, v => target.position = v, endValue); }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        { return Make(target, duration, () => X(target.position.y), v => { Vector3 p = target.position; p.y = v.x; target.position = p; }, X(endValue)); }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        { return Make(target, duration, () => target.localPosition, v => target.localPosition = v, endValue); }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        { return Make(target, duration, () => X(target.local.x), v => target.local.x = v.x, X(endValue)); }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        { return Make(target, duration, () => X(target.local.y), v => target.local.y = v.x, X(endValue)); }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        { return Make(target, duration, () => target.euler, v => target.euler = v, endValue); }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        { return Make(target, duration, () => target.scale, v => target.scale = v, endValue); }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        { return DOScale(target, new Vector3(endValue, endValue, endValue), duration); }
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        { return Make(target, duration, () => X(target.scale.x), v => target.scale.x = v.x, X(endValue)); }
        // Moves through the world-space points in turn, equal time per segment.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration)
        {
            Tweener t = DOMove(target, path[path.Length - 1], duration);
            t.path = (Vector3[])path.Clone();
            return t;
        }
    }

    public static class DOTweenModuleUI
    {
        static Tweener Fade(UnityEngine.UI.Graphic g, float endValue, float duration)
        {
            return ShortcutExtensions.Make(g, duration, () => new Vector3(g.color.a, 0, 0),
                v => { Color c = g.color; c.a = v.x; g.color = c; }, new Vector3(endValue, 0, 0));
        }
        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration) { return Fade(target, endValue, duration); }
        public static Tweener DOFade(this UnityEngine.UI.Text target, float endValue, float duration) { return Fade(target, endValue, duration); }
    }
}

// FightWordsOC.cs imports these namespaces; each needs a type to exist.
namespace DG.Tweening.Core { public static class Placeholder { } }
namespace DG.Tweening.Plugins.Options { public static class Placeholder { } }
namespace DG.Tweening.Plugins.Core.PathCore { public static class Placeholder { } }
