// Stand-in for the 2DxFX "Fire" sprite shader effect (no renderer).
using UnityEngine;

public class _2dxFX_Fire : MonoBehaviour
{
}
