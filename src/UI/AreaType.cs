namespace MelviRix.Graph.Core.UI
{
    // Area of a bar hit by the mouse
    public enum AreaType
    {
        /// <summary>
        /// Part of a bar hit by the mouse; None means no drag or page action is in progress.
        /// </summary>
        None = 0,
        ScrollBox = 1,
        NextPage = 2,
        PrevPage = 3,
    }
}
