// Stand-in for DOTween, written for this project, not the real library: the path component, a type only.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
    }
}
