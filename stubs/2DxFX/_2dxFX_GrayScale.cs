// Stand-in for the 2DxFX sprite effects, written for this project, not the real library: holds the gray amount and alpha; nothing draws.
using UnityEngine;

public class _2dxFX_GrayScale : MonoBehaviour
{
    public float _EffectAmount = 1f;
    public float _Alpha = 1f;
}
