// Stand-in for UnityEngine.Color32 (Unity engine).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color32 Lerp(Color32 a, Color32 b, float t)
        {
            // Goes through Color and rounds each channel, while Unity interpolates the bytes
            // directly and truncates.
            return Color.Lerp(a, b, t);
        }

        public static implicit operator Color32(Color c)
        {
            return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        }

        private static byte ToByte(float v)
        {
            return (byte)Mathf.Round(Mathf.Clamp01(v) * 255f);
        }
    }
}
