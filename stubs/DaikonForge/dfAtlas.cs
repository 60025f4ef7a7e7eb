// Stand-in for Daikon Forge GUI's dfAtlas: the sprite atlas a dfSprite names; it holds no art here.
using UnityEngine;

public class dfAtlas : MonoBehaviour
{
}
