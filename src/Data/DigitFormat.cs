namespace MelviRix.Data.Core
{
    /// <summary>
    /// Number format handed to GraphObj.SetFormat; the controls here keep no format of their own.
    /// </summary>
    public class DigitFormat
    {
    }
}
