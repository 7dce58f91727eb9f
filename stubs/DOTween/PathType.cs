// Stand-in for DOTween, written for this project, not the real library: how a path joins its points (always straight segments here).
namespace DG.Tweening
{
    public enum PathType
    {
        Linear,
        CatmullRom
    }
}
