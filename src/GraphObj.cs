/*
 * Base node of a tree of drawable, hit-testable objects. Each node holds its parent and a children
 * list that is created on first use, and places itself by X, Y, Width and Height in its parent's
 * coordinate system. Transformation, GetOrigin and GetClipRect convert between these nested
 * coordinate systems. Drawing goes into the back DC of the nearest GraphPane found up the parent
 * chain, and Display or Flush then copies that area to the pane's display DC. Mouse input enters
 * at the top and is passed down: MouseDown stores the child under the point in target so that
 * later moves and the release reach that same child, while plain moves track the hovered child in
 * enter for enter/leave calls. Static helpers format number strings and derive shade colors.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using MelviRix.Platform;
using Drawer = MelviRix.Platform.Drawer;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// GraphObjクラス
    /// </summary>
    public class GraphObj
    {
        /// <summary>
        /// Set by AddGraph, so it follows the list that last received this object.
        /// </summary>
        public GraphObj parent;                     // 親
        /// <summary>
        /// Stays null until the first AddGraph. The order matters: hit tests check index 0 first,
        /// and drawing paints index 0 last, so the first child is on top.
        /// </summary>
        public GraphObjList children;               // オブジェクトリスト
        /// <summary>
        /// The child that got the last MouseDown or double click. Moves and the release are sent to
        /// it until MouseUp clears it.
        /// </summary>
        protected GraphObj target;                  // 選択ターゲット
        /// <summary>
        /// The hovered child, kept so that OnLeave and OnEnter fire only when the hovered child
        /// changes.
        /// </summary>
        protected GraphObj enter;                   // enter/leaveターゲット
        protected bool isPrint;
        /// <summary>
        /// Static, so one flag is shared by every object.
        /// </summary>
        public static bool isSelected = false;          // 未確定選択中オブジェクトフラグ

        /// <summary>
        /// Static and shared by every object; DragErase repaints this area from the back buffer.
        /// </summary>
        protected static Rectangle dragRect = Rectangle.Empty;      // 仮表示矩形
        protected static Point dragPoint = Point.Empty;             // ドラッグ開始点
        public virtual int X { get; set; }                  // 位置-X
        public virtual int Y { get; set; }                  // 位置-Y
        public virtual int Width { get; set; }              // 幅
        public virtual int Height { get; set; }             // 高さ
        /// <summary>
        /// A new Rectangle is built on each read from the four virtual properties. The setter
        /// assigns them one at a time, so an override sees four separate sets.
        /// </summary>
        public Rectangle Rect { get { return new Rectangle(this.X, this.Y, this.Width, this.Height); }
                                set {   this.X = value.X; this.Y = value.Y; this.Height = value.Height; this.Width = value.Width; } }
        public bool Visible { get; set; }               // 可視
        public bool Enable { get; set; }                // 動作許可
        public PColor ForeColor { get; set; }           // 前景色
        public PColor BackColor { get; set; }           // 背景色
        public int FontSize { get; set; }
        public object RefObj { get; set; } 

        /// <summary>
        /// Public delegate fields that callers assign directly; Activate calls Activated with this
        /// object and null arguments.
        /// </summary>
        public EventHandler ValueChanged = null;        // 値変更時ハンドラー
        public EventHandler SizeChanged = null;         // サイズ変更時ハンドラ
        public EventHandler LocationChanged = null;     // 位置変更時ハンドラ
        public EventHandler Activated = null;           // 実行時ハンドラ
        public EventHandler Scrolled = null;            // Scroll時ハンドラ
        public EventHandler ContextActivated = null;    // Context Menu イベントハンドラ

        /// <summary>
        /// Set by SetScale and used by XS and YS to scale coordinates.
        /// </summary>
        protected double xScale = 1.0;
        protected double yScale = 1.0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親</param>
        /// <param name="x">位置X</param>
        /// <param name="y">位置Y</param>
        /// <param name="width">幅</param>
        /// <param name="height">>高さ</param>
        public GraphObj(GraphObj parent = null, int x = 0, int y = 0, int width = 0, int height = 0)
        {
            this.parent = parent;
            children = null;
            if (this.parent != null)
            {
                // Construction with a parent appends the new object to that parent's children, so
                // the order of construction sets the hit-test and drawing order.
                this.parent.AddGraph(this);
            }
            target = null;

            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.Visible = true;
            this.Enable = true;
            this.ForeColor = PColor.Black;              // 黒
            this.BackColor = PColor.White;              // 白
            // The starting font size comes from the shared DrawSetting value.
            this.FontSize = DrawSetting.fontNormalSize;
            RefObj = null;
        }
        
        /// <summary>
        /// 子画面追加
        /// </summary>
        /// <param name="graph">追加する子画面</param>
        public void AddGraph(GraphObj graph)
        {
            // The list is created only when the first child is added.
            if (this.children == null)
            {
                this.children = new GraphObjList();
            }
            // Duplicates are not checked, so adding the same object twice puts it in the list
            // twice.
            this.children.Add(graph);
            // The parent link is overwritten, but the object is not taken out of a previous
            // parent's list.
            graph.parent = this;
        }

        /// <summary>
        /// 子画面削除
        /// </summary>
        /// <param name="graph">削除する子画面</param>
        public void RemoveGraph(GraphObj graph)
        {
            if (this.children != null)
            {
                // Only the list entry is removed; the removed object's parent field still points
                // here.
                this.children.Remove(graph);
            }
        }

        /// <summary>
        /// 子画面全削除
        /// </summary>
        public void RemoveAllGraph()
        {
            if (this.children != null)
            {
                this.children.Clear();
            }
        }

        /// <summary>
        /// コンテナの取得
        /// </summary>
        /// <returns>コンテナ</returns>
        public CanvasContainer GetContainer()
        {
            CanvasContainer container = null;

            // The walk includes this object. The first GraphPane on the way up supplies the
            // container, and the result is null if there is none.
            for (GraphObj graph = this; graph != null; graph = graph.parent)
            {
                if (graph is GraphPane)
                {
                    container = ((GraphPane)graph).Container;
                    break;
                }
            }
            return container;
        }

        /// <summary>
        /// 親画面の取得
        /// </summary>
        /// <returns>親画面</returns>
        public GraphPane GetPane()
        {
            return (GraphPane)GetParent(typeof(GraphPane));
        }

        /// <summary>
        /// 親階の取得
        /// </summary>
        /// <returns>親GraphObj</returns>
        public GraphObj GetParent(Type type)
        {
            GraphObj parent = null;

            for (GraphObj graph = this; graph != null; graph = graph.parent)
            {
                // Matches the exact type or any subclass and starts at this object, so GetPane
                // called on a GraphPane returns that pane.
                if (graph.GetType().IsSubclassOf(type) || graph.GetType() == type)
                {
                    parent = graph;
                    break;
                }
            }
            return parent;
        }

        /// <summary>
        /// 選択された子オブジェクトを取得(可視・動作許可オブジェクトのみ対象)
        /// </summary>
        /// <param name="point">選択点</param>
        /// <returns>可視・動作許可の選択された子オブジェクト</returns>
        public GraphObj GetSelectedEVChild(Point point)
        {
            return GetSelectedChild(point, true, true);
        }

        /// <summary>
        /// 選択された子オブジェクトを取得
        /// </summary>
        /// <param name="point">選択点</param>
        /// <param name="visible">可視</param>
        /// <param name="enable">動作許可</param>
        /// <returns>可視・非可視オブジェクトを含む・動作許可・動作禁止オブジェクトを含む選択された子オブジェクト</returns>
        public virtual GraphObj GetSelectedChild(Point point, bool visible, bool enable)
        {
            GraphObj selectedGraph = null;

            if (this.children != null && this.children.Count > 0)
            {
                // The point arrives in the parent's coordinates, where this Rect lives. Adding
                // Transformation maps it into this object's own coordinates, where the children's
                // Rects live. For example, with X=10 and Y=20, the point (15,25) becomes (5,5).
                Point p = Transformation();
                point.Offset(p);
                // The first hit in list order wins, which matches the top-most child, because
                // drawing paints index 0 last.
                foreach (GraphObj graph in this.children)
                {
                    if (graph.IsSelected(point, visible, enable))
                    {
                        selectedGraph = graph;
                        break;
                    }
                }
            }
            return selectedGraph;
        }

        /// <summary>
        /// 選択判定
        /// </summary>
        /// <param name="point">選択点</param>
        /// <param name="visible">可視</param>
        /// <param name="enable">動作許可</param>
        /// <returns>選択結果 true:選択 false:未選択</returns>
        public virtual bool IsSelected(Point point, bool visible, bool enable)
        {
            bool result = false;
            // Rectangle.Contains excludes the right and bottom edges, so a 10-wide object at X=0
            // matches x from 0 to 9.
            if (Rect.Contains(point))
            {
                // CheckMode needs an exact match, so passing false,false matches only objects that
                // are both hidden and disabled, not any object.
                result = CheckMode(visible, enable);
            }
            return result;
        }

        /// <summary>
        /// 選択判定(可視・動作許可オブジェクトのみ対象)
        /// </summary>
        /// <param name="point">選択点</param>
        /// <returns>選択結果 true:選択 false:未選択</returns>
        public bool IsSelected(Point point)
        {
            return IsSelected(point, true, true);
        }

        /// <summary>
        /// 兄No取得
        /// </summary>
        /// <returns>兄Not</returns>
        public int GetChildNo()
        {
            // Returns -1 when there is no parent or the parent's list is empty.
            int no = -1;
            if (this.parent != null)
            {
                if (this.parent.children != null && this.parent.children.Count > 0)
                {
                    // Counts the entries before this object. If this object is not in its parent's
                    // list, the loop ends and the parent's child count is returned.
                    no = 0;
                    for (int i = 0; i < this.parent.children.Count; i++)
                    {
                        if ( this == this.parent.children[i])
                        {
                            break;
                        }
                        no++;
                    }
                }
            }
            return no;
        }

        /// <summary>
        /// 型指定された兄No取得
        /// </summary>
        /// <returns>兄Not</returns>
        public int GetChildNo(Type type)
        {
            // Starts at -1 and is raised for each sibling of the type up to and including this
            // object. With siblings [A:T, B:other, this:T] the result is 1.
            int no = -1;
            if (this.parent != null)
            {
                if (this.parent.children != null && this.parent.children.Count > 0)
                {
                    for (int i = 0; i < this.parent.children.Count; i++)
                    {
                        if (this.parent.children[i].GetType() == type ||
                            this.parent.children[i].GetType().IsSubclassOf(type))
                        {
                            no++;
                        }
                        if (this == this.parent.children[i])
                        {
                            break;
                        }
                    }
                }
            }
            return no;
        }

        /// <summary>
        /// 兄弟数取得
        /// </summary>
        /// <returns>兄弟数</returns>
        public int GetChildNum()
        {
            // Counts this object's own children, not its siblings; zero when the list was never
            // created.
            int no = 0;
            if (this.children != null)
            {
                no = children.Count;
            }
            return no;
        }
        /// <summary>
        /// 型指定された兄弟数取得
        /// </summary>
        /// <returns>兄弟数</returns>
        public int GetChildNum(Type type)
        {
            int no = 0;
            if (this.children != null)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    GraphObj graph = children[i];
                    if (graph.GetType() == type || graph.GetType().IsSubclassOf(type))
                    {
                        no++;
                    }
                }
            }
            return no;
        }

        /// <summary>
        /// 兄弟子に含まれる可視オブジェクトの数を返す
        /// </summary>
        /// <returns>兄弟のうち可視オブジェクトになっているものの数</returns>
        public int GetVisbileChildNum(Type type)
        {
            // Counts this object's visible children of the given type or its subclasses.
            int no = 0;
            if (this.children != null)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    GraphObj graph = children[i];
                    if (graph.GetType() == type || graph.GetType().IsSubclassOf(type))
                    {
                        if (graph.Visible)
                            no++;
                    }
                }
            }
            return no;
        }

        /// <summary>
        /// 子オブジェクトの取得
        /// </summary>
        /// <param name="type">型指定[</param>
        /// <returns>型指定Noの子オブジェクト</returns>
        public GraphObj GetChild(int no, Type type)
        {
            GraphObj child = null;
            if (this.children != null && this.children.Count > 0)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    GraphObj graph = children[i];
                    if (graph.GetType() == type || graph.GetType().IsSubclassOf(type))
                    {
                        // The number counts down only over matching children, so no=2 returns the
                        // third match. A negative number acts like 0, and null is returned when
                        // there are fewer matches.
                        if (no <= 0)
                        {
                            child = graph;
                            break;
                        }
                        no--;
                    }
                }
            }
            return child;
        }

        /// <summary>
        /// 子オブジェクトの取得
        /// </summary>
        /// <param name="type">型指定[</param>
        /// <returns>型指定の子オブジェクト</returns>
        public GraphObj GetChild(Type type)
        {
            return GetChild(0, type);
        }

        /// <summary>
        /// 兄オブジェクトの取得
        /// </summary>
        /// <returns>親の型指定Noの子オブジェクト</returns>
        public GraphObj GetNext()
        {
            GraphObj child = null;
            // typeof(GraphObj) matches every child, so index+1 is the next sibling in list order,
            // or null after the last one.
            int no = GetChildNo();
            if (this.parent != null)
            {
                child = this.parent.GetChild(no + 1, typeof(GraphObj));
            }
            return child;
        }
        /// <summary>
        /// 兄オブジェクトの取得
        /// </summary>
        /// <returns>親の型指定Noの子オブジェクト</returns>
        public GraphObj GetPrev()
        {
            GraphObj child = null;
            int no = GetChildNo();
            if (this.parent != null)
            {
                // The first child has no previous one; GetChild would take -1 as 0.
                if (no > 0)
                {
                    // Gives the sibling just before this one in list order.
                    child = this.parent.GetChild(no - 1, typeof(GraphObj));
                }
            }
            return child;
        }


        /// <summary>
        /// 座標系取得
        /// </summary>
        /// <param name="origin">画面原点</param>
        /// <returns>画面原点を含めた累積座標系offset値</returns>
        public virtual void GetOrigin(ref Point origin)
        {
            // Recursive: the root resets origin to (0,0), whatever value the caller passed. Each
            // level then subtracts its parent's Transformation, which adds that parent's position
            // with the base mapping. For a root at (5,5) holding a parent at (10,20), this
            // object's origin is (15,25).
            if (parent != null)
            {
                parent.GetOrigin(ref origin);
                Point p = parent.Transformation();
                origin.X -= p.X;
                origin.Y -= p.Y;
            }
            else
            {
                origin.X = 0;
                origin.Y = 0;
            }
        }

        /// <summary>
        /// ペイン座標上の矩形取得
        /// </summary>
        /// <param name="location">ペイン座標上の矩形</param>
        public virtual void GetLocation(out Rectangle location)
        {
            // Rect shifted by the accumulated origin: Rect (3,4,50,60) with origin (15,25) gives
            // (18,29,50,60), the space in which the root's Rect lies.
            location = Rect;
            Point o = new Point();
            GetOrigin(ref o);
            location.Offset(o);
        }

        /// <summary>
        /// 自身座標上の矩形取得
        /// </summary>
        /// <param name="location">自身座標上の矩形</param>
        public virtual void GetRelLocation(out Rectangle location)
        {
            // Returns Rect as it is, which is in the parent's coordinates. GetClipRect uses it as
            // each ancestor's clip bounds.
            location = Rect;
        }
        /// <summary>
        /// 親座標系を得るのoffset値
        /// </summary>
        /// <returns>座標系を得るのoffset値</returns>
        public virtual Point Transformation()
        {
            // The negative position: adding it maps a parent point to local coordinates. Hit
            // tests, GetOrigin and GetClipRect all call this virtual method, so an override
            // changes all three together.
            return new Point(-X, -Y);
        }

        /// <summary>
        /// サイズ設定
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public virtual void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// ターゲットの取得
        /// </summary>
        /// <returns>ターゲット</returns>
        public GraphObj GetTarget()
        {
            return target;
        }

        /// <summary>
        /// 可視・エネイブルのチェック
        /// </summary>
        /// <param name="visible">可視</param>
        /// <param name="enable">エネイブル</param>
        /// <returns>可否</returns>
        public bool CheckMode(bool visible, bool enable)
        {
            // Exact equality on both flags, not a filter that accepts matching objects.
            return (Visible == visible && Enable == enable);
        }

        /// <summary>
        /// オブジェクトの実行
        /// </summary>
        public virtual void Activate()
        {
            if (Activated != null)
            {
                // Does nothing when no handler is assigned.
                Activated(this, null);
            }
        }

        #region 描画

        /// <summary>
        /// 描画
        /// </summary>
        public virtual void Draw()
        {
            // Draws only into the back buffer. Display or Flush must follow before anything shows
            // on screen.
            object backDC = BackDC();
            if (backDC != null)
            {
                Draw(backDC);
            }

        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="dc">Device Context</param>
        public virtual void Draw(object dc)
        {
            if (Visible)
            {
                Rectangle rect;
                // The clip rectangle is in the same space as GetLocation and is empty when an
                // ancestor hides this object completely. In that case the whole subtree is
                // skipped.
                GetClipRect(out rect);
                if (!rect.IsEmpty)
                {
                    // SaveState and RestoreState surround the clip, so the clip does not carry
                    // over to siblings drawn later.
                    Drawer.DrawIF.SaveState(dc);
                    Clip(dc, rect);
                    DrawPrivate(dc);
                    if (this.children != null && this.children.Count > 0)
                    {
                        // Children are drawn after this object's own DrawPrivate and in reverse
                        // list order. Index 0 is painted last and stays on top, which matches the
                        // hit-test order.
                        for (int i = this.children.Count - 1; i >= 0; i--)
                        {
                            GraphObj graph = this.children[i];
                            if (graph.Visible)
                            {
                                graph.Draw(dc);
                            }
                        }
                    }
                    Drawer.DrawIF.RestoreState(dc);
                }
            }
        }

        /// <summary>
        /// 描画の消去(背景色で塗りつぶす)
        /// </summary>
        /// <param name="dc">Device Context</param>
        public virtual void Erase(object dc)
        {
            // Fills this object's full location with its own GetBackground color. No clip is set
            // here, so parts outside its ancestors can be painted too.
            if (!Rect.IsEmpty)
            {
                Rectangle rect;
                GetLocation(out rect);
                PColor color = GetBackground();
                Drawer.DrawIF.FillRectangle(dc, color, rect);
            }
        }

        /// <summary>
        /// BackDCに描かれさらに表示領域に描画
        /// </summary>
        public virtual void Display()
        {
            // Does nothing without a pane or back DC. Otherwise it redraws this subtree into the
            // back buffer and copies only its clipped area to the display DC.
            GraphPane pane = GetPane();
            if (pane != null)
            {
                if (BackDC() != null)
                {
                    object backDC = BackDC();

                    Draw(backDC);

                    Rectangle rect;
                    GetClipRect(out rect);

                    // Both contexts get the same clip rectangle before the copy, so only the
                    // visible part of this object is transferred.
                    Drawer.DrawIF.SaveState(backDC);
                    Clip(backDC, rect);
                    if (DC() != null)
                    {
                        object dc = DC();
                        Drawer.DrawIF.SaveState(dc);
                        Clip(dc, rect);
                        Flush(dc, backDC);
                        Drawer.DrawIF.RestoreState(dc);
                    }
                    else
                    {
                        // When the pane has no display DC yet, GetDC is called on it before DC is
                        // read again.
                        pane.GetDC();
                        object dc = DC();
                        Drawer.DrawIF.SaveState(dc);
                        Clip(dc, rect);
                        Flush(dc, backDC);
                        Drawer.DrawIF.RestoreState(dc);
                    }
                    Drawer.DrawIF.RestoreState(backDC);
                }
            }
            
        }

        /// <summary>
        /// 描画制御プライベート領域
        /// </summary>
        /// <param name="dc">Device Context</param>
        public virtual void DrawPrivate(object dc)
        {
        }

        /// <summary>
        /// 表示領域に描かれた描画領域を描画 
        /// </summary>
         public virtual void Flush()
        {
            // Copies without redrawing: the back buffer must already hold the current image of
            // this object.
            object dc = DC();
            object backDC = BackDC();
            Drawer.DrawIF.SaveState(dc);
            Drawer.DrawIF.SaveState(backDC);
            if (backDC != null)
            {
                Rectangle rect;
                GetClipRect(out rect);
                if (dc != null)
                {
                    Clip(dc, rect);
                }
                Clip(backDC, rect);
                Flush(dc, backDC);
            }
            Drawer.DrawIF.RestoreState(backDC);
            Drawer.DrawIF.RestoreState(dc);
        }

        /// <summary>
        /// 表示領域に描く
        /// </summary>
        /// <param name="dc">表示領域Device Context</param>
        /// <param name="backDC">backDC</param>
        public virtual void Flush(object dc, object backDC)
        {
            // Gives the pane this object's whole location in pane space; the caller's clip limits
            // what is actually copied.
            if (!Rect.IsEmpty && backDC != null)
            {
                GraphPane pane = GetPane();
                Rectangle location;
                GetLocation(out location);
                pane.Flush(dc, location);
            }
        }

        /// <summary>
        /// 表示領域に描く
        /// </summary>
        /// <param name="rect">表示領域矩形</param>
        public virtual void Flush(Rectangle rect)
        {
            // The rectangle goes to the pane unchanged, so it must already be in pane space, like
            // the result of GetLocation. Nothing is copied unless both contexts exist.
            if (!rect.IsEmpty)
            {
                object dc = DC();
                object backDC = BackDC();
                Drawer.DrawIF.SaveState(dc);
                Drawer.DrawIF.SaveState(backDC);
                if (dc != null && backDC != null)
                {
                    Clip(dc, rect);
                    Clip(backDC, rect);
                    GetPane().Flush(dc, rect);
                }                    
                Drawer.DrawIF.RestoreState(backDC);
                Drawer.DrawIF.RestoreState(dc);
            }
        }

        /// <summary>
        /// backDC表示コピー
        /// </summary>
        /// <param name="dstX">表示領域への矩形開始位置</param>
        /// <param name="dstY">表示領域への矩形終了位置</param>
        /// <param name="srcRect">backDCからの切出し矩形</param>
        public virtual void CopyBackDC(int dstX, int dstY, Rectangle srcRect)
        {
            GetPane().CopyBackDC(dstX, dstY, srcRect);
        }

        /// <summary>
        /// クリップ
        /// </summary>
        /// <param name="dc">Device Context</param>
        public virtual void Clip(object dc)
        {
            Rectangle rect;
            GetClipRect(out rect);
            Clip(dc, rect);
        }

        /// <summary>
        /// クリッピング
        /// </summary>
        /// <param name="dc">Device Context</param>
        /// <param name="rect">切出し矩形</param>
        public virtual void Clip(object dc, Rectangle rect)
        {
            Drawer.DrawIF.Clip(dc, rect);
        }

        /// <summary>
        /// クリップ矩形の取得
        /// </summary>
        /// <param name="rect">クリップ矩形</param>
        public virtual void GetClipRect(out Rectangle rect)
        {
            // The rectangle is moved up through each ancestor's offset and shrunk to the
            // ancestor. It is empty once it leaves an ancestor.
            Rectangle location = Rect;
            for (GraphObj graph = parent; graph != null; graph = graph.parent)
            {
                Point p = graph.Transformation();
                location.Offset(-p.X, -p.Y);
                Rectangle clip;
                graph.GetRelLocation(out clip);
                // IntersectsWith is false for rectangles with no area, so a zero-size ancestor
                // also empties the result. Example: a child at (90,0,20,10) inside a parent 100
                // wide at (0,0) is clipped to (90,0,10,10).
                if (!location.IntersectsWith(clip))
                {
                    location = Rectangle.Empty;
                    break;
                }                    
                location.Intersect(clip);
            }
            rect = location;
        }
        #endregion

        #region 更新
        /// <summary>
        /// Update時の処理
        /// </summary>
        public virtual void OnUpdate(UpdateType type, object param)
        {
            // Reaches every descendant, depth first in list order, whether visible and enabled or
            // not.
            if (this.children != null)
            {
                foreach (GraphObj graph in this.children)
                {
                    graph.OnUpdate(type, param);
                }
            }
        }
        #endregion

        #region Device Context

        /// <summary>
        /// 表示領域Device Contextの取得
        /// </summary>
        /// <returns>表示領域Device Context</returns>
        public object DC()
        {
            // Reads the display DC field of the nearest GraphPane.
            return GetPane().dc;
        }

        /// <summary>
        /// BackDCの取得
        /// </summary>
        /// <returns>BackDC</returns>
        public object BackDC()
        {
            // Reads the back buffer field of the nearest GraphPane, which all drawing targets.
            return GetPane().backDC;
        }

        #endregion

        #region マウス・タイマー・タッチパネルイベント処理
        /// <summary>
        /// マウスダウン処理
        /// </summary>
        public virtual void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            // The hit test uses only visible and enabled children. The point is still in the
            // parent's coordinates here, because GetSelectedChild converts it itself.
            target = GetSelectedEVChild(point);
            if (target != null)
            {
                // Converts the point to this object's coordinates, which are the child's parent
                // coordinates, before passing it on.
                Point p = Transformation();
                point.Offset(p);
                target.MouseDown(button, point, gesture);
            }
        }

        /// <summary>
        /// マウスムーブ処理
        /// </summary>
        public virtual void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            // Skips the hit test: a press goes on following the target chosen at MouseDown, even
            // when the pointer leaves that child.
            Point p = Transformation();
            point.Offset(p);
            if (target != null)
            {
                target.MouseMove(button, point, gesture);
            }
        }

        /// <summary>
        /// マウスムーブ処理
        /// </summary>
        public virtual void MouseMove(Point point, Gesture gesture = null)
        {
            // A hidden or disabled object ignores hover moves, and its enter value stays
            // unchanged.
            if (Visible && Enable)
            {
                GraphObj hovered = GetSelectedEVChild(point);
                Point p = Transformation();
                point.Offset(p);
                // Enter and leave fire only when the hovered child changes. The old child's leave
                // runs before the new child's enter.
                if (hovered != enter)
                {
                    if (enter != null)
                    {
                        // OnLeave on the old child also passes the leave down that child's own
                        // hovered chain.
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
        }

        /// <summary>
        /// マウスアップ処理
        /// </summary>
        public virtual void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (target != null)
            {
                Point p = Transformation();
                point.Offset(p);
                // target is cleared before the call, so nothing the child does during its release
                // is routed back to it through this object.
                GraphObj tmpTarget = target;
                target = null;
                tmpTarget.MouseUp(button, point, gesture);
            }
        }

        /// <summary>
        /// ダブルクリック処理
        /// </summary>
        public virtual void MouseDoubleClick(MouseButtons button, Point point)
        {
            // Sets target like MouseDown; it stays set until a later MouseUp clears it.
            target = GetSelectedEVChild(point);
            if (target != null)
            {
                Point p = Transformation();
                point.Offset(p);
                target.MouseDoubleClick(button, point);
            }
        }

        /// <summary>
        /// OnTimer
        /// </summary>
        public virtual void OnTimer(TimerType type)
        {
            // Mouse timer ticks follow only the captured target chain. Other timer types, or a
            // mouse tick with no target, reach every enabled child in reverse list order.
            if (type == TimerType.MOUSE_TIMER && target != null)
            {
                target.OnTimer(type);
            }
            else
            {
                if (this.children != null && this.children.Count > 0)
                {
                    for (int i = this.children.Count - 1; i >= 0; i--)
                    {
                        GraphObj graph = this.children[i];
                        if (graph.Enable)
                        {
                            graph.OnTimer(type);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 配置
        /// </summary>
        public virtual void Arrange()
        {
            // A disabled object skips its whole subtree. Its own ArrangePrivate runs before its
            // children are arranged.
            if (Enable)
            {
                ArrangePrivate();
                if (this.children != null)
                {
                    foreach (GraphObj graph in this.children)
                    {
                        graph.Arrange();
                    }
                }
            }
        }

        /// <summary>
        /// 配置プライベート
        /// </summary>
        public virtual void ArrangePrivate()
        {
        }

        #endregion

        #region ラベル
        /// <summary>
        /// ラベルの描画
        /// </summary>
        public virtual void DrawLabel(object dc)
        {
        }
        /// <summary>
        /// バックグラウンド色取得
        /// </summary>
        /// <returns></returns>
        public virtual PColor GetBackground()
        {
            // Erase fills with this color, so an override changes the erase color too.
            return BackColor;
        }

        /// <summary>
        /// フォアグラウンド色取得
        /// </summary>
        /// <returns></returns>
        public virtual PColor GetForeground()
        {
            return ForeColor;
        }
        #endregion

        #region enter/leave

        /// <summary>
        /// Enter時処理
        /// </summary>
        /// <param name="point">点</param>
        public virtual void OnEnter(Point point)
        {
            // Every hovered object sets the cross cursor on its pane before the overridable
            // parameterless OnEnter runs.
            GetPane().SetCursor(CursorType.CROSS);
            OnEnter();

        }

        /// <summary>
        /// Enter時処理
        /// </summary>
        public virtual void OnEnter()
        {
        }

        /// <summary>
        /// Leave時処理
        /// </summary>
        /// <param name="point">点</param>
        public virtual void OnLeave(Point point)
        {
            // Clears the whole hovered chain below this object, so hovering the same child again
            // fires OnEnter again.
            if (enter != null)
            {
                Point p = Transformation();
                point.Offset(p);
                enter.OnLeave(point);
                enter = null;
            }
        }
        #endregion

        #region ドラッグ＆ドロップ

        /// <summary>
        /// ドラッグ＆ドロップ用描画
        /// </summary>
        /// <param name="dc">DC</param>
        /// <param name="drop">ドロップ状態ならtrue</param>
        public void DragDraw(object dc, bool drop)
        {
        }

        /// <summary>
        /// ドラッグ＆ドロッププレーン表示用クリップ
        /// </summary>
        /// <param name="dc">DC</param>
        public virtual void DragClip(object dc)
        {
            // Uses the pane's clip, not this object's own, so drag feedback can be drawn anywhere
            // in the pane.
            GetPane().Clip(dc);
        }

        /// <summary>
        /// ドラッグ＆ドロッププレーン表示用描画
        /// </summary>
        /// <param name="dc">DC</param>
        /// <param name="point">点</param>
        public virtual void DragDraw(object dc, Point point)
        {
         }

        /// <summary>
        /// ドラッグ＆ドロップ用描画の消去
        /// </summary>
        /// <param name="dc">DC</param>
        public virtual void DragErase(object dc)
        {
            // Repaints the shared drag rectangle from the back buffer through Flush(Rectangle),
            // which needs a pane-space rectangle.
            if (!dragRect.IsEmpty)
            {
                Flush(dragRect);
            }
        }

        /// <summary>
        /// ドロップ目標かをチェック
        /// </summary>
        /// <param name="src">選択オブジェクト</param>
        /// <returns>true:ドロップ目標</returns>
        public virtual bool IsDropSite(GraphObj src)
        {
            // The decision passes up the chain until an ancestor overrides this method.
            return this.parent.IsDropSite(src);
        }

        /// <summary>
        /// ドロップ処理
        /// </summary>
        /// <param name="src">選択オブジェクト</param>
        public virtual void Drop(GraphObj src)
        {
            // The drop passes up the chain in the same way as IsDropSite.
            this.parent.Drop(src);
        }

        /// <summary>
        /// ドロップ後処理
        /// </summary>
        public virtual void PostDrop()
        {
        }

        /// <summary>
        /// 選択可能かを調べて選択可能GraphObjを返す
        /// </summary>
        /// <param name="point">選択位置</param>
        /// <returns>ドロップ可能部品</returns>
        public virtual GraphObj GetDropSite(Point point)
        {
            // The point is shifted by this object's origin, as GetLocation does for Rect, and the
            // pane then searches with this object as the dragged source.
            Point origin = new Point();
            GetOrigin(ref origin);
            point.Offset(origin);
            return GetPane().GetDropSite(this, point);
        }

        /// <summary>
        /// 選択可能かを調べて選択可能GraphObjを返す
        /// </summary>
        /// <param name="src">ドラッグされたオブジェクト</param>
        /// <param name="point">選択位置</param>
        /// <returns>ドロップ可能部品</returns>
        public virtual GraphObj GetDropSite(GraphObj src, Point point)
        {
            // This object is a candidate if it accepts the source, but a matching descendant under
            // the point replaces it, so the deepest match wins.
            GraphObj site = null;
            // 自身が選択可能か調べる
            if (IsDropSite(src))
            {
                site = this;
            }
            // 子が選択可能か調べる
            GraphObj graph = GetSelectedChild(point, true, true);
            if (graph != null)
            {
                Point p = Transformation();
                point.Offset(p);
                GraphObj childSite = graph.GetDropSite(src, point);
                if (childSite != null)
                {
                    site = childSite;
                }
            }
            return site;
        }


        #endregion

        #region タイマー
        /// <summary>
        /// タイマ設定
        /// </summary>
        /// <param name="type">タイマータイプ</param>
        /// <param name="elapse">経過時間(ミリ秒)</param>
        public virtual void SetTimer(TimerType type, int elapse)
        {
            // Timers belong to the pane; without a pane the call does nothing.
            GraphPane pane = GetPane();
            if (pane != null)
            {
                pane.SetTimer(type, elapse);
            }
        }
        /// <summary>
        /// タイマ解除
        /// </summary>
        /// <param name="type">タイマータイプ</param>
        public virtual void KillTimer(TimerType type)
        {
            GraphPane pane = GetPane();
            if (pane != null)
            {
                pane.KillTimer(type);
            }
        }

        #endregion

        #region 属性設定
        /// <summary>
        /// Base attribute setters do nothing; GraphGroup overrides SetBorderWidth.
        /// </summary>
        public virtual void SetBorderWidth(int borderWidth) { }
        public virtual void SetFormat(string format) { }
        public virtual void SetFormat(DigitFormat format) { }
        public virtual void SetLabel(string label) { }
        /// <summary>
        /// The base getters return an empty string.
        /// </summary>
        public virtual string GetLabel() { return ""; }
        public virtual void SetUnit(string unit) { }
        public virtual void SetValue(Int64 value) { }
        public virtual void SetValue(double value) { }
        public virtual string GetDisplayLabel() { return ""; }
        #endregion

        #region デバッグ
        public virtual void Dump()
        {
            // Depth first with no indentation, so the nesting cannot be seen from the output
            // alone.
            Console.WriteLine("object:{0}, rect:{1}", this.GetType().ToString(), this.Rect);
            if (children != null)
            {
                foreach (GraphObj graph in children)
                {
                    graph.Dump();
                }
            }
        }
        #endregion

        #region スケーリング

        /// <summary>
        /// スケーリング
        /// </summary>
        /// <param name="print">プリントアウト</param>
        /// <param name="xScale">X軸スケーリング</param>
        /// <param name="yScale">Y軸スケーリング</param>
        public virtual void SetScale(bool print, double xScale, double yScale)
        {
            // Every descendant stores the same factors and print flag; children are visited in
            // reverse order.
            this.xScale = xScale;
            this.yScale = yScale;
            this.isPrint = print;
            if (children != null && children.Count > 0)
            {
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    children[i].SetScale(print, xScale, yScale);
                }
            }
        }

        /// <summary>
        /// X位置スケーリング
        /// </summary>
        /// <param name="x">X位置</param>
        /// <returns>スケーリング後ののX位置</returns>
        protected int XS(int x)
        {
            // The cast truncates toward zero: x=7 with scale 1.5 gives 10.
            return (int)(x * xScale);
        }

        /// <summary>
        /// Y位置スケーリング
        /// </summary>
        /// <param name="y">Y位置</param>
        /// <returns>スケーリング後ののY位置</returns>
        protected int YS(int y)
        {
            return (int)(y * yScale);
        }

        #endregion


        #region 小数点付けユーティリティ

        /// <summary>
        /// 小数点表示スタイルの取得
        /// </summary>
        /// <returns>小数点表示スタイル</returns>
        public static DeciPointType GetDecimalPointType()
        {
            return DrawSetting.deciPointType;
        }

        /// <summary>
        /// 小数点付け
        /// </summary>
        /// <param name="str">値</param>
        public static void ChangeDecimalPoint(ref string str)
        {
            ChangeDecimalPoint(DrawSetting.deciPointType, ref str);
        }

        /// <summary>
        /// 小数点付け
        /// </summary>
        /// <param name="str">値</param>
        public static void ChangeDecimalPoint(DeciPointType type, ref string str)
        {
            // Any other type leaves the string unchanged.
            switch (type)
            {
            case DeciPointType.P:       // ドット
                // Replaces every comma, not only the decimal one: "1,5" becomes "1.5".
                str = str.Replace(',', '.');
                break;
            case DeciPointType.J:       // カンマ
                str = str.Replace('.', ',');
                break;
            }
        }

        /// <summary>
        /// 指数表示を簡略化
        /// </summary>
        /// <param name="str">ShorthandExponent前の文字列</param>
        public static void ShortenExponentString(ref string str)
        {
            // Expects a sign right after E, as .NET's E format writes it, for example "1.23E+005".
            str = str.Trim();
            int index;
            if ((index = str.IndexOf('E')) >= 0)
            {
                index++;
                // A plus sign is removed, so index now points at the first digit. A minus is kept
                // and index moves past it.
                if (str[index] == '+')
                {
                    str = str.Remove(index, 1);
                }
                else
                {
                    index++;
                }
                // Removes at most two leading zeros: "1.23E+005" becomes "1.23E5", "1.23E-005"
                // becomes "1.23E-5" and "1E+000" becomes "1E0".
                if (str[index] == '0')
                {
                    str = str.Remove(index, 1);
                    if (str[index] == '0')
                    {
                        str = str.Remove(index, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Fフォーマットの変更
        /// </summary>
        /// <param name="deciPos">小数点以下桁数</param>
        /// <returns>変更後のフォーマット</returns>
        public static string MakeFFormatStr(int deciPos)
        {
            string str = "F";
            // A negative count gives plain "F" with its default digits; 2 gives "F2".
            if (deciPos >= 0)
            {
                str = string.Format("F{0}", deciPos);
            }
            return str;
        }

        /// <summary>
        /// Eフォーマットの変更
        /// </summary>
        /// <param name="deciPos">小数点以下桁数</param>
        /// <returns>変更後のフォーマット</returns>
        public static string MakeEFormatStr(int deciPos)
        {
            // A negative count gives plain "E"; 3 gives "E3".
            string str = "E";
            if (deciPos >= 0)
            {
                str = string.Format("E{0}", deciPos);
            }
            return str;
        }

        #endregion

        #region 色変更

        /// <summary>
        /// 暗い色取得
        /// </summary>
        /// <returns>暗い色</returns>
        public static PColor GetDarkColor (PColor color)
        {
            int r = color.R;
            int g = color.G;
            int b = color.B;
            // Integer scaling to 80 percent: 200 becomes 160.
            r = r * 4 / 5;
            g = g * 4 / 5;
            b = b * 4 / 5;
            return new PColor(r, g, b);
        }

        /// <summary>
        /// 明るい色取得
        /// </summary>
        /// <returns>明るい色</returns>
        public static PColor GetLightColor(PColor color)
        {
            int r = color.R;
            int g = color.G;
            int b = color.B;
            // Scaling to 125 percent, capped at 255: 100 becomes 125, and 220 becomes 275, which
            // is capped to 255.
            r = r * 5 / 4;
            g = g * 5 / 4;
            b = b * 5 / 4;
            if (r > 255)
                r = 255;
            if (g > 255)
                g = 255;
            if (b > 255)
                b = 255;
            return new PColor(r, g, b);
        }

        /// <summary>
        /// シャドウー色取得
        /// </summary>
        /// <param name="color">対象色</param>
        /// <param name="light">明るい色</param>
        /// <param name="dark">暗い色</param>
        public static void GetShadeColor(PColor color, out PColor light, out PColor dark)
        {
            // Light adds 0x3F (63) to each channel, capped at 255.
            int r = color.R + 0x3F;
            int g = color.G + 0x3F;
            int b = color.B + 0x3F;
            if (r > 255)
                r = 255;
            if (g > 255)
                g = 255;
            if (b > 255)
                b = 255;
            light = new PColor(r, g, b);
            // Dark is taken from the capped light value minus 0x7F (127), floored at 0. So 100
            // gives light 163 and dark 36, while 200 gives light 255 and dark 128.
            r = r - 0x7F;
            g = g - 0x7F;
            b = b - 0x7F;
            if (r < 0)
                r = 0;
            if (g < 0)
                g = 0;
            if (b < 0)
                b = 0;
            dark = new PColor(r, g, b);
        }

        #endregion

    }
}
