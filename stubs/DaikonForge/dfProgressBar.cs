// Stand-in for Daikon Forge GUI's dfProgressBar: a value kept between 0 and MaxValue.
using UnityEngine;

public class dfProgressBar : dfControl
{
    float maxValue = 1f;
    float rawValue;

    /// <summary>Lowering MaxValue below Value lowers Value with it; a negative maximum counts as 0.</summary>
    public float MaxValue
    {
        get { return maxValue; }
        set
        {
            maxValue = Mathf.Max(0f, value);
            rawValue = Mathf.Clamp(rawValue, 0f, maxValue);
        }
    }

    public float Value
    {
        get { return rawValue; }
        set { rawValue = Mathf.Clamp(value, 0f, maxValue); }
    }
}
