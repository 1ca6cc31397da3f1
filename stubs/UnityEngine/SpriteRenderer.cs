// Stand-in for UnityEngine.SpriteRenderer, Sprite and TrailRenderer (Unity engine; no renderer):
// they only keep their values.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }

    public class Sprite : Object
    {
    }
}
