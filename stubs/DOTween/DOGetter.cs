// Stand-in for DOTween, written for this project, not the real library: the getter of DOTween.To.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
