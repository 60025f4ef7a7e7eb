using UnityEngine;

public class PoolTimerManager : MonoBehaviour
{
    /// <summary>
    /// Delay before a break, in seconds.
    /// </summary>
    const float BreakTime1      = 2.0f; // ini delay break detik
    float PoolTime1;        // Time txngyna
    bool ResetTime1;        // Dah reset blom
}
