// Stand-in for DOTween, written for this project, not the real library: a tween run in game time.
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        private readonly UnityEngine.Object target;
        private readonly bool hasTarget;
        private readonly float duration;
        private readonly Action begin;
        private readonly Action<float> apply;
        private float delay;
        private float delayLeft;
        private float position;
        private Ease ease;
        private TweenCallback onComplete;
        private bool started;
        private bool backwards;
        internal bool active = true;
        internal bool playing = true;
        internal bool isComplete;
        internal bool autoKill = true;
        internal PathOptions pathOptions;

        internal Tween(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            hasTarget = (object)target != null;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.Register(this);
        }

        private bool TargetDestroyed => hasTarget && target == null;

        /// <summary>
        /// A tween that never calls SetEase stays at Ease.Unset and moves linearly here, whereas
        /// DOTween then uses its default ease, OutQuad.
        /// </summary>
        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            delayLeft = delay;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetLookAt(float lookAhead)
        {
            if (pathOptions != null)
            {
                pathOptions.lookAhead = lookAhead;
            }
            return this;
        }

        public bool IsPlaying()
        {
            return active && playing;
        }

        public CustomYieldInstruction WaitForCompletion()
        {
            return new TweenCompletion(this);
        }

        public void PlayForward()
        {
            if (active && !isComplete)
            {
                backwards = false;
                playing = true;
            }
        }

        public void PlayBackwards()
        {
            if (active && started && position > 0f)
            {
                backwards = true;
                isComplete = false;
                playing = true;
            }
        }

        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            Detach();
            if (complete && !isComplete && !TargetDestroyed)
            {
                StartIfNeeded();
                position = duration;
                Apply();
                Complete();
            }
        }

        internal bool IsTarget(UnityEngine.Object obj)
        {
            return hasTarget && ReferenceEquals(target, obj);
        }

        internal void Restart()
        {
            if (!active)
            {
                return;
            }
            position = 0f;
            if (started)
            {
                Apply();
            }
            backwards = false;
            isComplete = false;
            delayLeft = delay;
            playing = true;
        }

        internal void TogglePause()
        {
            if (!active)
            {
                return;
            }
            if (playing)
            {
                playing = false;
            }
            else if (backwards ? position > 0f : !isComplete)
            {
                playing = true;
            }
        }

        internal void Update(float deltaTime)
        {
            if (TargetDestroyed)
            {
                Detach();
                return;
            }
            if (!playing)
            {
                return;
            }
            if (backwards)
            {
                position = Mathf.Max(position - deltaTime, 0f);
                playing = position > 0f;
                Apply();
                return;
            }
            if (delayLeft > 0f)
            {
                delayLeft -= deltaTime;
                if (delayLeft > 0f)
                {
                    return;
                }
                deltaTime = -delayLeft;
                delayLeft = 0f;
            }
            StartIfNeeded();
            position = Mathf.Min(position + deltaTime, duration);
            Apply();
            if (position >= duration)
            {
                if (autoKill)
                {
                    Detach();
                }
                Complete();
            }
        }

        private void StartIfNeeded()
        {
            if (!started)
            {
                started = true;
                begin();
            }
        }

        private void Apply()
        {
            apply(position >= duration ? 1f : Evaluate(ease, position / duration));
        }

        private void Complete()
        {
            isComplete = true;
            playing = false;
            onComplete?.Invoke();
        }

        private void Detach()
        {
            active = false;
            DOTween.Unregister(this);
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InExpo:
                    return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
                case Ease.OutExpo:
                    return 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
                case Ease.OutBounce:
                    return OutBounce(t);
                // Linear, Unset and InFlash all fall through to linear motion here, whereas
                // DOTween's InFlash is a flashing curve.
                default:
                    return t;
            }
        }

        private static float OutBounce(float t)
        {
            const float k = 7.5625f;
            if (t < 1f / 2.75f)
            {
                return k * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return k * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return k * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return k * t * t + 0.984375f;
        }
    }
}
