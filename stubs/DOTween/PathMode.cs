// Stand-in for DOTween, written for this project, not the real library: the path mode (SetLookAt turns around z in both).
namespace DG.Tweening
{
    public enum PathMode
    {
        Full3D,
        TopDown2D
    }
}
