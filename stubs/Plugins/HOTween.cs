// Stand-in for HOTween (not its code): HOTween.To tweens public fields and properties of a target
// by name (int, float, Vector2, Vector3, Color, a Quaternion towards Euler angles, a Vector3 along
// a path) over the engine's frames, with delay, loops (Yoyo goes back and forth, -1 is forever),
// easing and update/complete callbacks. One hidden MonoBehaviour, kept across scene loads, drives
// every tween.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Plugins
{
    // A path through the given points, travelled at even speed.
    public class PlugVector3Path
    {
        internal readonly Vector3[] points;

        public PlugVector3Path(Vector3[] path, PathType pathType)
        {
            points = path;
        }

        // The point at fraction t (0..1) of the path's length.
        internal Vector3 At(float t)
        {
            if (points == null || points.Length == 0) return Vector3.zero;
            if (points.Length == 1 || t <= 0f) return points[0];
            if (t >= 1f) return points[points.Length - 1];
            float total = 0f;
            for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
            if (total <= 0f) return points[points.Length - 1];
            float left = t * total;
            for (int i = 1; i < points.Length; i++)
            {
                float seg = Vector3.Distance(points[i - 1], points[i]);
                if (left <= seg && seg > 0f) return points[i - 1] + (points[i] - points[i - 1]) * (left / seg);
                left -= seg;
            }
            return points[points.Length - 1];
        }
    }
}

namespace Holoville.HOTween
{
    /// <summary>
    /// Only three of HOTween's easings exist here, while the library offers many more, such as the
    /// sine, elastic and bounce families.
    /// </summary>
    public enum EaseType { Linear, EaseOutQuad, EaseInOutCubic }

    /// <summary>
    /// Only two loop types exist here, while HOTween also has Incremental, which carries each loop
    /// on from where the last one ended.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only Linear exists, and the PlugVector3Path constructor ignores its pathType argument, so
    /// every path runs along straight segments, while HOTween also offers curved paths.
    /// </summary>
    public enum PathType { Linear }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal EaseType ease = EaseType.EaseOutQuad;   // HOTween's default ease
        internal TweenDelegate.TweenCallback onUpdate;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, object endVal) { props.Add(new KeyValuePair<string, object>(propName, endVal)); return this; }
        public TweenParms Prop(string propName, PlugVector3Path plugin) { props.Add(new KeyValuePair<string, object>(propName, plugin)); return this; }
        public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public TweenParms Delay(float delay) { this.delay = delay; return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms OnUpdate(TweenDelegate.TweenCallback function) { onUpdate = function; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
    }

    public static class HOTween
    {
        static Driver driver;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener t = new Tweener(target, duration, parms);
            if (driver == null)
            {
                // First use, or the engine was reset: a fresh driver with no tweens.
                GameObject go = new GameObject("HOTween");
                driver = go.AddComponent<Driver>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            driver.tweens.Add(t);
            return t;
        }

        internal sealed class Driver : MonoBehaviour
        {
            internal readonly List<Tweener> tweens = new List<Tweener>();

            void Update()
            {
                foreach (Tweener t in tweens.ToArray())
                    if (!t.Step(Time.deltaTime)) tweens.Remove(t);
            }
        }
    }

    public class Tweener
    {
        // One tweened member: its accessor, start value (taken when the tween starts) and end.
        class Member
        {
            public FieldInfo field;
            public PropertyInfo property;
            public object start;
            public object end;

            public Type Type { get { return field != null ? field.FieldType : property.PropertyType; } }
            public object Get(object o) { return field != null ? field.GetValue(o) : property.GetValue(o, null); }
            public void Set(object o, object v) { if (field != null) field.SetValue(o, v); else property.SetValue(o, v, null); }
        }

        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        readonly List<Member> members = new List<Member>();
        readonly int createdFrame;
        float delayLeft;
        float elapsed;
        bool started;
        bool killed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms ?? new TweenParms();
            delayLeft = this.parms.delay;
            createdFrame = Time.frameCount;
            foreach (KeyValuePair<string, object> p in this.parms.props)
            {
                Member m = Find(p.Key);
                if (m == null) { Debug.LogWarning("HOTween: " + target + " has no public field or property named " + p.Key); continue; }
                m.end = p.Value;
                members.Add(m);
            }
        }

        Member Find(string name)
        {
            if (target == null) return null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            FieldInfo f = target.GetType().GetField(name, flags);
            if (f != null) return new Member { field = f };
            PropertyInfo p = target.GetType().GetProperty(name, flags);
            if (p != null && p.CanRead && p.CanWrite) return new Member { property = p };
            return null;
        }

        public void Kill() { killed = true; }

        // Advances by dt; false once the tween is over (completed, killed or its target destroyed).
        internal bool Step(float dt)
        {
            if (killed) return false;
            UnityEngine.Object uo = target as UnityEngine.Object;
            if (target == null || (!ReferenceEquals(uo, null) && uo == null)) return false;
            if (Time.frameCount == createdFrame) return true;   // starts on the frame after To

            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f) return true;
                dt = -delayLeft;
            }
            if (!started)
            {
                started = true;
                foreach (Member m in members) m.start = m.Get(target);
            }

            elapsed += dt;
            bool complete = false;
            int cycle;
            float pos;
            if (duration <= 0f)
            {
                complete = parms.loops >= 0;
                cycle = Math.Max(parms.loops - 1, 0);
                pos = 1f;
            }
            else
            {
                if (parms.loops >= 0 && elapsed >= duration * Math.Max(parms.loops, 1))
                {
                    complete = true;
                    elapsed = duration * Math.Max(parms.loops, 1);
                }
                cycle = (int)(elapsed / duration);
                pos = (elapsed - cycle * duration) / duration;
                if (complete) { cycle = Math.Max(parms.loops, 1) - 1; pos = 1f; }
            }
            if (parms.loopType == LoopType.Yoyo && cycle % 2 == 1) pos = 1f - pos;

            float e = Ease(parms.ease, pos);
            foreach (Member m in members.ToArray()) Apply(m, e);

            Call(parms.onUpdate);
            if (complete)
            {
                Call(parms.onComplete);
                return false;
            }
            return true;
        }

        void Call(TweenDelegate.TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        static float Ease(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.EaseOutQuad: return -t * (t - 2f);
                case EaseType.EaseInOutCubic:
                    if (t < 0.5f) return 4f * t * t * t;
                    float u = 2f * t - 2f;
                    return 0.5f * u * u * u + 1f;
                default: return t;
            }
        }

        static float L(float a, float b, float t) { return a + (b - a) * t; }

        void Apply(Member m, float t)
        {
            Type type = m.Type;
            object start = m.start, end = m.end;
            object v;
            if (end is PlugVector3Path)
                v = ((PlugVector3Path)end).At(t);
            else if (type == typeof(int))
                v = (int)Math.Round(L(Convert.ToSingle(start), Convert.ToSingle(end), t));
            else if (type == typeof(float))
                v = L(Convert.ToSingle(start), Convert.ToSingle(end), t);
            else if (type == typeof(Vector3))
            {
                Vector3 a = (Vector3)start, b = ToVector3(end);
                v = new Vector3(L(a.x, b.x, t), L(a.y, b.y, t), L(a.z, b.z, t));
            }
            else if (type == typeof(Vector2))
            {
                Vector2 a = (Vector2)start, b = (Vector2)ToVector3(end);
                v = new Vector2(L(a.x, b.x, t), L(a.y, b.y, t));
            }
            else if (type == typeof(Color))
            {
                Color a = (Color)start, b = (Color)end;
                v = new Color(L(a.r, b.r, t), L(a.g, b.g, t), L(a.b, b.b, t), L(a.a, b.a, t));
            }
            else if (type == typeof(Quaternion))
            {
                // Towards Euler angles (or another rotation's), turning each angle evenly.
                Vector3 a = ((Quaternion)start).eulerAngles;
                Vector3 b = end is Quaternion ? ((Quaternion)end).eulerAngles : ToVector3(end);
                v = Quaternion.Euler(L(a.x, b.x, t), L(a.y, b.y, t), L(a.z, b.z, t));
            }
            else
            {
                Debug.LogWarning("HOTween: cannot tween a " + type.Name);
                members.Remove(m);
                return;
            }
            m.Set(target, v);
        }

        static Vector3 ToVector3(object o) { return o is Vector2 ? (Vector3)(Vector2)o : (Vector3)o; }
    }
}
