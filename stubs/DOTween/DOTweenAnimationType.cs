// Stand-in for DOTween, written for this project, not the real library: what a DOTweenAnimation animates.
namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType
    {
        LocalMove,
        Fade
    }
}
