// Stand-in for Daikon Forge GUI's dfControl: the state every control keeps (enabled, visible,
// opacity, position); nothing is drawn and no input reaches it.
using UnityEngine;

/// <summary>
/// IsEnabled and IsVisible are the control's own flags (true at first); they do not look at the
/// GameObject's activity or at parent controls, so a caller that hides a panel sets both and
/// SetActive together, as the game's scripts do. Opacity stays between 0 and 1.
/// </summary>
public abstract class dfControl : MonoBehaviour
{
    float opacity = 1f;

    public bool IsEnabled { get; set; } = true;

    public bool IsVisible { get; set; } = true;

    public float Opacity
    {
        get { return opacity; }
        set { opacity = Mathf.Clamp01(value); }
    }

    /// <summary>Position relative to the parent control, in pixels; y grows downward.</summary>
    public Vector3 Position { get; set; }
}
