// Stand-in for DOTween (DG.Tweening), which is not to be had here: only the members that src/
// calls. A tween moves its value from where it is when it starts to the end over the duration,
// in the scaled time that Host.Step gives, along its ease.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear,
        InQuad
    }

    public class Tweener
    {
        readonly Func<float> getter;
        readonly Action<float> setter;
        readonly float end;
        readonly float duration;
        float start;
        float elapsed = -1; // below 0 until the first step, which takes the start value
        Ease ease = Ease.OutQuad;
        internal object id;

        internal Tweener(Func<float> getter, Action<float> setter, float end, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
        }

        public Tweener SetId(object id)
        {
            this.id = id;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>
        /// Advances the tween; false once it has reached its end.
        /// </summary>
        internal bool Step(float deltaTime)
        {
            if (elapsed < 0)
            {
                start = getter();
                elapsed = 0;
            }
            elapsed += deltaTime;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
            float eased = ease == Ease.Linear ? t : ease == Ease.InQuad ? t * t : t * (2 - t);
            setter(start + (end - start) * eased);
            return t < 1f;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            var tween = new Tweener(getter, setter, endValue, duration);
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Stops the tweens with that id where they are.
        /// </summary>
        public static void Kill(object id)
        {
            tweens.RemoveAll(t => Equals(t.id, id));
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.Step(deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }
    }
}
