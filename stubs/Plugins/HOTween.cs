// Stand-in for the HOTween plug-in (Holoville; outside code, no registry serves it): HOTween.To moves
// the named field or property of its target linearly to the value over the duration, on the frame
// loop, calling OnUpdate at each step.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    public enum EaseType { Linear }

    public class TweenParms
    {
        internal string property;
        internal float endValue;
        internal float delay;
        internal TweenDelegate.TweenCallback onUpdate;

        /// <summary>
        /// Each call replaces the single property kept here, while HOTween's Prop adds one more, so
        /// a tween can move several, and it also takes non-numeric values such as vectors.
        /// </summary>
        public TweenParms Prop(string propertyName, object value)
        {
            property = propertyName;
            endValue = Convert.ToSingle(value);
            return this;
        }

        public TweenParms Delay(float seconds)
        {
            delay = seconds;
            return this;
        }

        /// <summary>
        /// Ignored: every tween here is linear, while HOTween eases, by default with an ease-out
        /// quad curve.
        /// </summary>
        public TweenParms Ease(EaseType easeType)
        {
            return this;
        }

        public TweenParms OnUpdate(TweenDelegate.TweenCallback function)
        {
            onUpdate = function;
            return this;
        }
    }

    public static class HOTween
    {
        class Tween
        {
            public object target;
            public TweenParms parms;
            public float duration, elapsed, from;
            public bool begun;
        }

        /// <summary>Runs the tweens each frame; lives on a kept object of its own.</summary>
        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray()) Step(t);
            }
        }

        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        public static void To(object target, float duration, TweenParms parms)
        {
            if (!runner)
            {
                tweens.Clear();
                GameObject go = new GameObject("HOTween");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            tweens.Add(new Tween { target = target, parms = parms, duration = duration });
        }

        static void Step(Tween t)
        {
            if (t.target is UnityEngine.Object obj && !obj)
            {
                tweens.Remove(t);
                return;
            }
            t.elapsed += Time.deltaTime;
            if (t.elapsed < t.parms.delay) return;
            Type type = t.target.GetType();
            FieldInfo field = type.GetField(t.parms.property);
            PropertyInfo property = type.GetProperty(t.parms.property);
            if (!t.begun)
            {
                t.begun = true;
                t.from = Convert.ToSingle(field != null ? field.GetValue(t.target) : property.GetValue(t.target));
            }
            float p = t.duration > 0f ? Mathf.Min(1f, (t.elapsed - t.parms.delay) / t.duration) : 1f;
            float value = t.from + (t.parms.endValue - t.from) * p;
            if (field != null) field.SetValue(t.target, value);
            else property.SetValue(t.target, value);
            if (t.parms.onUpdate != null) t.parms.onUpdate();
            if (p >= 1f) tweens.Remove(t);
        }
    }
}
