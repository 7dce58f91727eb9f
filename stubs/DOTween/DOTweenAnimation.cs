// Stand-in for DOTween, written for this project, not the real library: the tween set up in the inspector, a local move or a fade.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public float duration = 1f;
        public float delay;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();
        [NonSerialized]
        public Tween tween;

        private void Awake()
        {
            tween = animationType == DOTweenAnimationType.Fade
                ? GetComponent<SpriteRenderer>().DOFade(endValueFloat, duration)
                : transform.DOLocalMove(endValueV3, duration);
            tween.SetDelay(delay).OnComplete(() => onComplete?.Invoke());
            tween.autoKill = false;
            tween.playing = autoPlay;
        }

        public void DORestart()
        {
            Console.WriteLine("[animation] " + name + ": " + animationType);
            tween?.Restart();
        }

        public void DOTogglePause()
        {
            tween?.TogglePause();
        }
    }
}
