// Stand-in for DOTween, written for this project, not the real library: how a rotation tween turns (Fast: the shortest way on each axis).
namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast
    }
}
