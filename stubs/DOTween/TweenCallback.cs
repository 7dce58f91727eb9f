// Stand-in for DOTween, written for this project, not the real library: the callback of OnComplete.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
