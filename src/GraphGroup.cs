/*
 * Draws a rectangular group frame as one node of the GraphObj tree, and can fill it with the
 * background color. The border width value holds a pixel width in its low 16 bits and a groove
 * flag in bit 16. DrawPrivate reads both and draws either one shaded frame or two nested frames
 * whose shade colors are swapped. The shorter constructor passes black as foreground and light
 * gray as background to the longer one.
 */
using System.Drawing;
using MelviRix.Platform;
using Drawer = MelviRix.Platform.Drawer;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// GraphGroupクラス
    /// </summary>
    public class GraphGroup : GraphObj
    {
        /// <summary>
        /// The low 16 bits of borderWidth hold the frame width in pixels.
        /// </summary>
        public const int BorderMaskWidth = 0xFFFF;
        /// <summary>
        /// Flag bit above the width bits; for example 0x10006 means a grooved frame of width 6.
        /// </summary>
        public const int BorderGroove = 0x10000;
        protected int borderWidth = 1;
        protected FillMode fillMode;

        /// <summary>
        /// コンストラクタ(デフォルトリビルドカラー)
        /// </summary>
        /// <param name="parent">親</param>
        /// <param name="x">位置X</param>
        /// <param name="y">位置Y</param>
        /// <param name="width">幅</param>
        /// <param name="height">>高さ</param>
        /// <param name="borderWidth">フレーム太さ</param>
        /// <param name="fillMode">塗りつぶしモード</param>
        public GraphGroup(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0, int borderWidth = 1, FillMode fillMode = FillMode.WHITE) :
            this(parent, x, y, width, height, borderWidth, fillMode, PColor.Black, PColor.LightGray)
        {
        }

        /// <summary>
        /// コンストラクタ(デフォルト背景色)
        /// </summary>
        /// <param name="parent">親</param>
        /// <param name="x">位置X</param>
        /// <param name="y">位置Y</param>
        /// <param name="width">幅</param>
        /// <param name="height">>高さ</param>
        /// <param name="borderWidth">フレーム太さ</param>
        /// <param name="fillMode">塗りつぶしモード</param>
        public GraphGroup(GraphObj parent, int x, int y, int width, int height, int borderWidth, FillMode fillMode, PColor fore, PColor back) :
            base(parent, x, y, width, height)
        {
            this.ForeColor = fore;
            this.BackColor = back;
            this.fillMode = fillMode;
            this.borderWidth = borderWidth;
        }

        /// <summary>
        /// 描画制御プライベート領域
        /// </summary>
        /// <param name="dc">Device Context</param>
        public override void DrawPrivate(object dc)
        {
            Rectangle rect;
            GetLocation(out rect);
            PColor cUpper, cLower;
            // Both shade colors come from BackColor, so changing BackColor also changes the frame
            // shading.
            GetShadeColor(BackColor, out cUpper, out cLower);
            if ((this.borderWidth & GraphGroup.BorderGroove) > 0)
            {
                int width = this.borderWidth & GraphGroup.BorderMaskWidth;
                // In groove mode the width is split between two frames: 6 gives two frames of 3,
                // and an odd 5 gives two of 2, which loses one pixel.
                width = width / 2;
                if (this.fillMode == FillMode.FILL)
                {
                    Drawer.DrawIF.FillShadowedRect(dc, rect, width, BackColor, cLower, cUpper);
                }
                else
                {
                    Drawer.DrawIF.DrawShadowedRect(dc, rect, width, cLower, cUpper);
                }
                // The inner frame is inset by the half width inside the outer one and takes the
                // two shade colors in the opposite order, so its edges shade the other way from
                // the outer frame.
                rect.Inflate(-width, -width);
                Drawer.DrawIF.DrawShadowedRect(dc, rect, width, cUpper, cLower);
            }
            else
            {
                // Without the flag, the whole masked width goes to a single frame.
                int width = this.borderWidth & GraphGroup.BorderMaskWidth;
                if (this.fillMode == FillMode.FILL)
                {
                    Drawer.DrawIF.FillShadowedRect(dc, rect, width, BackColor, cLower, cUpper);
                }
                else
                {
                    Drawer.DrawIF.DrawShadowedRect(dc, rect, width, cLower, cUpper);
                }
            }
        }

        /// <summary>
        /// Stores the raw value with the groove flag included; nothing is redrawn until the next
        /// draw.
        /// </summary>
        public override void SetBorderWidth(int borderWidth)
        {
            this.borderWidth = borderWidth;
        }
    }
}
