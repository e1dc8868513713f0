using System.Drawing;
using MelviRix.Platform;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// Gesture基底クラス
    /// </summary>
    public class Gesture
    {
        /// <summary>
        /// Location is in the coordinate space of whatever receives the gesture; GraphObj handlers
        /// shift their point argument into each child's space, but not this property.
        /// </summary>
        public Point Location { get; set; }         // 座標
    }

    /// <summary>
    /// ドラッグジェスチャクラス
    /// </summary>
    public class PanGesture : Gesture
    {
        public Point Translation { get; set; }      // 移動量
        public int Touches { get; set; }            // 指本数
        public PointF Velocity { get; set; }         // 移動速度
    }

    /// <summary>
    /// スワイプジェスチャクラス
    /// </summary>
    public class SwipeGesture : Gesture
    {
        public SwipeDirection Direction { get; set; }   // スワイプ方向
    }

    /// <summary>
    /// ピンチジェスチャクラス
    /// </summary>
    public class PinchGesture : Gesture
    {
        public float Scale { get; set; }            // 拡大縮小率
        public float Velocity { get; set; }         // 拡大縮小速度
    }

    /// <summary>
    /// タップジェスチャクラス
    /// </summary>
    public class TapGesture : Gesture
    {
        /// <summary>
        /// 1 means a single tap and 2 a double tap.
        /// </summary>
        public int TapNum { get; set; }             // タップ回数 1:シングルタップ 2:ダブルタップ
    }
}
