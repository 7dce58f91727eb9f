// Stand-in for DOTween, written for this project, not the real library: the easing curves the scripts name.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InExpo,
        OutExpo,
        InOutExpo,
        OutBounce,
        InFlash
    }
}
