// Stand-in for DOTween's enums Ease, LoopType, RotateMode and PathType (DOTween, DG.Tweening):
// only the values the game uses, plus each enum's default.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
        InOutBack,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        /// <summary>The shortest way to the end angles.</summary>
        Fast,
        /// <summary>All the way from the current angles to the end angles, beyond 360.</summary>
        FastBeyond360,
        /// <summary>Adds the end value to the current local angles.</summary>
        LocalAxisAdd
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }
}
