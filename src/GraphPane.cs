/*
 * Binds a tree of graph objects to a CanvasContainer and acts as its root: objects are drawn into
 * an off-screen back buffer (backDC), and regions of it are copied to an on-screen draw context
 * (dc). The on-screen context is reference-counted through GetDC and ReleaseDC, so mouse handlers
 * and timer ticks can wrap their dispatch in that pair and every nested draw shares one context.
 * The back buffer is created on the first Paint, dropped on a size change and re-created by the
 * next Paint. In print mode no container events are hooked, and PreparePrint, PrintToImage and
 * PostPrint must be called in that order to render into a bitmap.
 */
using System.Drawing;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core
{
    public class GraphPane : GraphGroup
    {
        private readonly CanvasContainer container;
        /// <summary>
        /// Shared on-screen context; it exists only while dcCounter is above zero or for the length
        /// of a single Display or Flush call.
        /// </summary>
        public object dc;
        /// <summary>
        /// Off-screen buffer that all drawing targets. It is null until the first Paint or
        /// PreparePrint, and again after a size change or PostPrint; the mouse handlers ignore
        /// input while it is null.
        /// </summary>
        public object backDC;
        /// <summary>
        /// Count of open GetDC calls. The context is deleted only when this count falls back to
        /// zero.
        /// </summary>
        private int dcCounter;
        /// <summary>
        /// Set when a new back buffer is allocated, so that the next Paint redraws the whole tree
        /// before it copies the buffer out.
        /// </summary>
        private bool redraw;

        private readonly TimerManager timerManager;
        private readonly bool printMode;

        public CanvasContainer Container
        {
            get { return container; }
        }

        /// <summary>
        /// Passes a null parent to the base constructor, so the pane is the root of the object
        /// tree.
        /// </summary>
        public GraphPane(int x, int y, int width, int height, int borderWidth, FillMode fillMode, PColor fore, PColor back, CanvasContainer container, bool printMode = false)
            : base(null, x, y, width, height, borderWidth, fillMode, fore, back)
        {
            this.container = container;
            this.printMode = printMode;
            
            if (!printMode)
            {
                this.container.OnPaintEvent += Paint;
                this.container.OnSizeChangedEvent += OnSizeChanged;
            }

            // The timer is created in print mode as well; only the paint and size hooks are
            // skipped.
            timerManager = new TimerManager();
            timerManager.OnTimer += timer_Tick;
        }

        public override void Display()
        {
            Display(this);
        }

        public override void CopyBackDC(int dstX, int dstY, Rectangle srcRect)
        {
            container.BitBltBack(dstX, dstY, srcRect);
        }

        public override void SetTimer(TimerType type, int elapse)
        {
            if (timerManager != null)
            {
                // The enum value is cast to int and used as the timer id; timer_Tick casts it back
                // to TimerType.
                timerManager.SetTimer((int) type, elapse);
            }
        }

        public override void KillTimer(TimerType type)
        {
            timerManager.KillTimer((int) type);
        }

        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            // Input is dropped until Paint has created the back buffer. GetDC is called before the
            // base dispatch, so all drawing done by children reuses one context, which is released
            // afterwards.
            if (children != null && backDC != null)
            {
                GetDC();
                base.MouseDown(button, point, gesture);
                ReleaseDC();
            }
        }

        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (children != null && backDC != null)
            {
                GetDC();

                // When target is set, the move goes to the base handling. Otherwise, and only when
                // the left button is not held, hover tracking runs; a left-button drag with no
                // target dispatches nothing.
                if (target != null)
                {
                    base.MouseMove(button, point, gesture);
                }
                else if (button != MouseButtons.Left)
                {
                    GraphObj hovered = GetSelectedEVChild(point);
                    
                    // Moving from child A to child B calls A.OnLeave, then B.OnEnter, and then
                    // B.MouseMove. Storing hovered in enter makes the next move compare against B.
                    if (enter != hovered)
                    {
                        if (enter != null)
                        {
                            enter.OnLeave(point);
                        }

                        if (hovered != null)
                        {
                            hovered.OnEnter(point);
                        }

                        enter = hovered;
                    }

                    if (hovered != null)
                    {
                        hovered.MouseMove(point, gesture);
                    }
                }
                ReleaseDC();
            }
        }

        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (children != null && backDC != null)
            {
                GetDC();
                base.MouseUp(button, point, gesture);
                ReleaseDC();
            }
        }

        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            if (children != null && backDC != null)
            {
                GetDC();
                base.MouseDoubleClick(button, point);
                ReleaseDC();
            }
        }

        /// <summary>
        /// The pane is the top of the drop-site search: it accepts no drop itself.
        /// </summary>
        public override bool IsDropSite(GraphObj src)
        {
            return false;
        }

        public override void Drop(GraphObj src)
        {
        }

        public bool OnEraseBkgnd(object dc)
        {
            Erase(dc);
            // Returns true to report that the background has been erased by Erase.
            return true;
        }

        public void GetDC()
        {
            // The first call creates the context and later calls reuse it. Every call must be
            // matched by a ReleaseDC.
            if (dc == null)
            {
                dc = container.CreateDrawContext();
            }

            dcCounter++;
        }

        public void ReleaseDC()
        {
            dcCounter--;

            // Deletes the context once the count reaches zero or goes below it, and nulls the
            // field so the next GetDC creates a fresh one.
            if (dcCounter <= 0 && dc != null)
            {
                container.DeleteDrawContext(dc);
                dc = null;
            }
        }

        private void Display(GraphObj obj)
        {
            // If no caller holds a context, one is taken just for this call and released at the
            // end. Otherwise the caller's context is used and left open.
            if (dc == null)
            {
                GetDC();

                if (dc != null)
                {
                    if (backDC != null)
                    {
                        // Both states are saved first. The object is then drawn into the back
                        // buffer, both contexts are clipped to it, and the result is flushed to
                        // the screen. States are restored in reverse order so the clipping does
                        // not outlast this call.
                        DrawIF.SaveState(dc);
                        DrawIF.SaveState(backDC);
                        obj.Draw(backDC);
                        obj.Clip(dc);
                        obj.Clip(backDC);
                        obj.Flush(dc, backDC);
                        DrawIF.RestoreState(backDC);
                        DrawIF.RestoreState(dc);
                    }

                    ReleaseDC();
                }
            }
            else if (backDC != null)
            {
                DrawIF.SaveState(dc);
                DrawIF.SaveState(backDC);
                obj.Draw(backDC);
                obj.Clip(dc);
                obj.Clip(backDC);
                obj.Flush(dc, backDC);
                DrawIF.RestoreState(backDC);
                DrawIF.RestoreState(dc);
            }
        }

        /// <summary>
        /// Follows the same context handling as Display but skips Draw, so it only copies what the
        /// back buffer already holds for obj.
        /// </summary>
        public void Flush(GraphObj obj)
        {
            if (dc == null)
            {
                GetDC();

                if (dc != null)
                {
                    if (backDC != null)
                    {
                        DrawIF.SaveState(dc);
                        DrawIF.SaveState(backDC);
                        obj.Clip(dc);
                        obj.Clip(backDC);
                        obj.Flush(dc, backDC);
                        DrawIF.RestoreState(backDC);
                        DrawIF.RestoreState(dc);
                    }

                    ReleaseDC();
                }
            }
            else if (backDC != null)
            {
                DrawIF.SaveState(dc);
                DrawIF.SaveState(backDC);
                obj.Clip(dc);
                obj.Clip(backDC);
                obj.Flush(dc, backDC);
                DrawIF.RestoreState(backDC);
                DrawIF.RestoreState(dc);
            }
        }

        public void Flush(object dc, Rectangle rect)
        {
            // In print mode the back buffer is never copied to a screen.
            if (!printMode)
            {
                container.Flush(dc, rect);
            }
        }

        public void Paint(object graphics)
        {
            Rectangle rect = container.Rect;

            // On the first paint the buffer is sized to the container rect, the pane is resized
            // and arranged, and a full redraw is scheduled. If allocation returns null, nothing is
            // drawn and the next paint tries again.
            if (backDC == null) // first time OnPaint event
            {
                backDC = container.AllocBackContext(graphics, rect);

                if (backDC != null)
                {
                    redraw = true;
                    Width = rect.Width;
                    Height = rect.Height;
                    Arrange();
                }
            }

            // Later paints skip drawing and only copy the buffer, unless a new buffer has just
            // been allocated.
            if (redraw && backDC != null) // must redraw
            {
                Draw(backDC);
                redraw = false;
            }

            if (backDC != null)
            {
                Flush(graphics, rect);
            }
        }

        public void PreparePrint(int width, int height)
        {
            Rectangle rect = new Rectangle(0, 0, width, height);
            // This context is used only to allocate the back buffer and is deleted straight away.
            // Arranging waits until PrintToImage.
            object dc = container.CreateDrawContext();
            backDC = container.AllocBackContext(dc, rect);
            container.DeleteDrawContext(dc);
            Width = width;
            Height = height;
        }

        public Bitmap PrintToImage()
        {
            // Arranges and draws the tree into the print buffer, then returns the container's back
            // image. The image is returned even when no buffer was prepared.
            if (backDC != null)
            {
                Arrange();
                Draw(backDC);
            }

            return container.GetBackImage();
        }

        public void PostPrint()
        {
            // Releases the print buffer. In non-print mode the next Paint allocates a new one.
            container.FreeBackContext();
            backDC = null;
        }

        public void SetCursor(CursorType type)
        {
            container.SetCursor(type);
        }

        public void OnSizeChanged(int width, int height)
        {
            // If this release brings the count to zero, the old context is deleted, and GetDC then
            // creates a new one. Nulling backDC makes the next Paint allocate a buffer at the new
            // size, arrange the tree and redraw it.
            ReleaseDC();
            container.FreeBackContext();
            backDC = null;
            GetDC();
        }

        /// <summary>
        /// Grows by one for each GraphTimerFlash tick, after OnTimer has handled that tick.
        /// </summary>
        public int flashCounter;

        private void timer_Tick(int timerId)
        {
            // Holds a context for the whole tick, so drawing done inside OnTimer handlers shares
            // it.
            GetDC();
            OnTimer((TimerType) timerId);

            if (timerId == (int) TimerType.GraphTimerFlash)
            {
                flashCounter++;
            }

            ReleaseDC();
        }
    }
}
