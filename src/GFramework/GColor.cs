/*
 * Holds a color as four bytes and gives Unity's float color for it.
 */
using UnityEngine;

namespace GFramework
{
    /// <summary>
    /// A color given as bytes (0 to 255 each).
    /// </summary>
    public class GColor
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public GColor(byte _r, byte _g, byte _b, byte _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public Color UnityColor
        {
            // Each channel is divided by 255: 255 gives 1 and 128 gives about 0.502.
            get { return new Color(r / 255f, g / 255f, b / 255f, a / 255f); }
        }
    }
}
