// Stand-in for the 2DxFX sprite effects, written for this project, not the real library: holds the dissolve amount; nothing draws.
using UnityEngine;

public class _2dxFX_DesintegrationFX : MonoBehaviour
{
    public float Desintegration;
}
