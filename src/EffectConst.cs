/*
 * Constant Resources paths for effect prefabs, for use with Resources.Load or other loaders that
 * take a path.
 */
using UnityEngine;


public class EffectConst
{

    public const string StarTraiPart = "Parts/StarTraiPart/StarTraiPart";

    public const string StarExplandPart = "Parts/StarExplandPart/StarExplandPart";
    public const string baowu_effect = "FX_C_UI/baowu_effect/Prefabs/FX_C_baowu_effect";
    public const string zhuoshao_effect = "FX_C_UI/zhuoshao_effect/Prefabs/FX_C_zhuoshao_effect";
}
