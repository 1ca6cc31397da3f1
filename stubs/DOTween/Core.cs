// Stand-in for DOTween's DG.Tweening.Core namespace (DOTween): the getter and setter delegates
// that DOTween.To takes.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
