// Stand-in for the UnityEngine.Sprites namespace (Unity engine), which a file imports but uses
// nothing of.
namespace UnityEngine.Sprites
{
}
