// Stand-in for the Unity engine: Camera (a marker component; nothing is rendered).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
