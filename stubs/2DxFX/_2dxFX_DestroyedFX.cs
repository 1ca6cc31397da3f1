// Stand-in for the 2DxFX "Destroyed" sprite shader effect (no renderer): it keeps its value.
using UnityEngine;

public class _2dxFX_DestroyedFX : MonoBehaviour
{
    public float Destroyed;
}
