/*
 * Immutable RGB value passed to every drawing call. The constructor stores the three channels as
 * given. Being a struct, two colours with equal channels are Equal, which lets Assert.Equal
 * compare them.
 */
namespace MelviRix.Platform
{
    /// <summary>
    /// RGB colour of the drawing interface; each channel is 0 to 255.
    /// </summary>
    public struct PColor
    {
        /// <summary>
        /// Channel values equal the System.Drawing colours of the same names.
        /// </summary>
        public static readonly PColor Black = new PColor(0, 0, 0);
        public static readonly PColor White = new PColor(255, 255, 255);
        public static readonly PColor Gray = new PColor(128, 128, 128);
        public static readonly PColor DarkGray = new PColor(169, 169, 169);
        public static readonly PColor LightGray = new PColor(211, 211, 211);
        public static readonly PColor LightBlue = new PColor(173, 216, 230);

        public int R { get; }
        public int G { get; }
        public int B { get; }

        public PColor(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }
    }
}
