/*
 * Holds a button's label text, the label's font color and its alignment.
 */
using MelviRix.Platform;

namespace MelviRix.Graph.Core.UI
{
    public struct LabelBtnSkin
    {
        public string label;
        public PColor labelFontColor;
        public Alignment labelAlign;
    }
}
