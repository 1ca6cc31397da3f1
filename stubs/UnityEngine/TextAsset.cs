// Stand-in for UnityEngine.TextAsset (Unity engine).
namespace UnityEngine
{
    /// <summary>
    /// Unity's TextAsset also has bytes; this one keeps only the text it was built with.
    /// </summary>
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }

        public override string ToString()
        {
            return text;
        }
    }
}
