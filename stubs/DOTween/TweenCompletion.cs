// Stand-in for DOTween, written for this project, not the real library: the yield instruction of WaitForCompletion.
using UnityEngine;

namespace DG.Tweening
{
    public class TweenCompletion : CustomYieldInstruction
    {
        private readonly Tween tween;

        internal TweenCompletion(Tween tween)
        {
            this.tween = tween;
        }

        public override bool keepWaiting => tween.active && !tween.isComplete;
    }
}
