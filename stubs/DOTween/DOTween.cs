// Stand-in for DOTween, written for this project, not the real library: the tween list, ticked by the engine.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return new Tween(null, duration, () => from = getter(), t => setter(Mathf.LerpUnclamped(from, endValue, t)));
        }

        public static void KillAll(bool complete = false)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Kill(complete);
            }
        }

        /// <summary>
        /// This stub ticks every active tween and ignores unscaledDeltaTime, whereas DOTween's
        /// ManualUpdate updates only tweens set to UpdateType.Manual.
        /// </summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active)
                {
                    tween.Update(deltaTime);
                }
            }
        }

        internal static void Register(Tween tween)
        {
            tweens.Add(tween);
        }

        internal static void Unregister(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static void Kill(Object target)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.IsTarget(target))
                {
                    tween.Kill();
                }
            }
        }
    }
}
