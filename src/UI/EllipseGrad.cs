using MelviRix.Platform;

namespace MelviRix.Graph.Core.UI
{
    /// <summary>
    /// Horizontal and vertical scale factors used for meter gradation.
    /// </summary>
    public struct EllipseGrad  // dataStructure to use and imply gradation of meter
    {
        public float hScale;
        public float vScale;
    }
}
