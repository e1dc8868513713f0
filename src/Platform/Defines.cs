namespace MelviRix.Platform
{
    // Fill of a group's frame
    public enum FillMode
    {
        WHITE,
        FILL,
        FillWithFGTone,
    }

    // Horizontal placement of text and images
    public enum Alignment
    {
        Left,
        Center,
        Right,
    }

    // Pointer shapes set through the pane
    public enum CursorType
    {
        Arrow,
        CROSS,
        HSplitter,      // left-right splitter
        TopBottom,      // top-bottom splitter
    }

    // Mouse buttons, valued as in Windows Forms so its MouseButtons can be cast
    public enum MouseButtons
    {
        Left = 0x100000,
    }

    // Decimal point style
    public enum DeciPointType
    {
        P,      // dot
        J,      // comma
    }

    /// <summary>
    /// Timer ids. Scroll, Proceed and UIBarTimer repeat a press, so they share MOUSE_TIMER's value,
    /// which GraphObj.OnTimer sends only down the pressed chain.
    /// </summary>
    public enum TimerType
    {
        MOUSE_TIMER = 1,
        GraphTimerFlash = 2,
        Scroll = MOUSE_TIMER,
        Proceed = MOUSE_TIMER,
        UIBarTimer = MOUSE_TIMER,
    }

    /// <summary>
    /// Settings shared by every drawing.
    /// </summary>
    public static class DrawSetting
    {
        public static int fontNormalSize = 12;      // pixels
        public static DeciPointType deciPointType = DeciPointType.P;
    }
}

namespace MelviRix
{
    // Text style; declared here so that it is found before System.Drawing.FontStyle
    public enum FontStyle
    {
        NORMAL,
    }
}
