// Stand-in for DOTween, written for this project, not the real library: the setter of DOTween.To.
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
