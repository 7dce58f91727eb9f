// Stand-in for the 2DxFX sprite effects, written for this project, not the real library: the shine effect, only switched on and off; nothing draws.
using UnityEngine;

public class _2dxFX_AL_Shiny_Reflect : MonoBehaviour
{
}
