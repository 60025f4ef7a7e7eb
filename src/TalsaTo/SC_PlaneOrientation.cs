namespace TalsaTo
{
    /// <summary>
    /// The plane a rectangle collider lies in. XZ_Local turns with the object; the other two stay
    /// axis aligned.
    /// </summary>
    public enum SC_PlaneOrientation
    {
        XZ_Local,
        YZ_Norm_Right,
        XY_Norm_Fwd
    }
}
