/*
 * Groups meter settings so they can be set at once: three elliptical scale pairs, three colors, a
 * bitmap size and flashNum.
 */
using MelviRix.Platform;

namespace MelviRix.Graph.Core.UI
{
    public struct SKMeterSet   // dataStructure to set Elements at one time.
    {
        public EllipseGrad gradRadiusScale;
        public EllipseGrad centerOffsetScale;
        public EllipseGrad offsetScale;
        public PColor background;
        public PColor offset;
        public PColor borderLine;
        public int bmpWidth;
        public int bmpHeight;
        public int flashNum;
    }
}
