using UnityEngine;

/// <summary>
/// Holds the meshes and material to combine; Start does nothing with them yet.
/// </summary>
public class MeshCombine : MonoBehaviour {
    public MeshFilter[] meshFilters;
    public Material material;
	// Use this for initialization
	void Start () {

        
	
	}
	
}
