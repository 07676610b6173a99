// Stand-in for DOTween (DG.Tweening): only the tweens that the game calls. A tween moves its value
// linearly over the engine's simulated frames and calls OnComplete at its end.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object Target;
        internal float Duration;
        internal float Elapsed;
        internal Action<float> Apply;
        internal TweenCallback Completed;

        public Tween OnComplete(TweenCallback action)
        {
            Completed = action;
            return this;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> mTweens = new List<Tween>();

        internal static Tween Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            Tween t = new Tween { Target = target, Duration = duration, Apply = apply };
            mTweens.Add(t);
            return t;
        }

        internal static void Kill(UnityEngine.Object target)
        {
            mTweens.RemoveAll(t => t.Target == target);
        }

        internal static void Frame(float dt)
        {
            foreach (Tween t in mTweens.ToArray())
            {
                if (t.Target == null)
                {
                    mTweens.Remove(t);
                    continue;
                }
                t.Elapsed += dt;
                // Progress here is linear in elapsed time. Real DOTween applies its default ease,
                // OutQuad, unless another ease is set.
                float k = t.Duration <= 0 ? 1 : Math.Min(1, t.Elapsed / t.Duration);
                t.Apply(k);
                if (k >= 1)
                {
                    mTweens.Remove(t);
                    t.Completed?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = target.anchoredPosition;
            return DOTween.Add(target, duration, k => target.anchoredPosition = from + (endValue - from) * k);
        }

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = target.color;
            return DOTween.Add(target, duration, k => target.color = Color.Lerp(from, endValue, k));
        }

        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }
    }
}
