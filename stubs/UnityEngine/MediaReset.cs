// Stand-in for the Unity engine: what EngineHost.Reset clears of the media parts (recorded GUI labels and gizmos).
namespace UnityEngine
{
    public static partial class EngineHost
    {
        static partial void ResetMedia()
        {
            GUI.Reset();
            Gizmos.Calls.Clear();
            Gizmos.color = Color.white;
        }
    }
}
