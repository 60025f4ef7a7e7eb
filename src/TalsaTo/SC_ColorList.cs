namespace TalsaTo
{
    /// <summary>
    /// The colours a simple collider can be drawn in; BrateVo maps each to a Color.
    /// </summary>
    public enum SC_ColorList
    {
        White,
        Blue,
        Cyan,
        Magenta,
        Red,
        Yellow,
        Green,
        Black
    }
}
