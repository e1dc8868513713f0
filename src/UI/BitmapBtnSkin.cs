/*
 * Holds a bitmap button's up and down images and their alignment.
 */
using MelviRix.Platform;

namespace MelviRix.Graph.Core.UI
{
    public struct BitmapBtnSkin
    {
        public PBitmap ImageUp;
        public PBitmap ImageDown;
        public Alignment ImageAlignment;
    }
}
