using MelviRix.Platform;

namespace MelviRix.Graph.Core
{
    //--- Message to notify with update ----
    public enum UpdateType
    {
        /// <summary>
        /// Update notices passed to controls.
        /// </summary>
        None,
        UpdateData,         // record at memory and draw
        /// <summary>
        /// Data is recorded now, but drawing is deferred.
        /// </summary>
        UpdateDataFlush,    // record at memory, but draw after
        UpdateSetting,      // setting updated (draw after)
    }

    // Direction of swipe
    public enum SwipeDirection
    {
        /// <summary>
        /// Bit flags, so several directions can be combined with OR.
        /// </summary>
        Right = 1,
        Left = 2,
        Up = 4,
        Down = 8,
    }
}
