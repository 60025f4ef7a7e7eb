/*
 * Holds inspector settings: a material index, mesh filters and a material.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour
{
    public int m_Mat_Index = 0;
    public MeshFilter[] meshFilters;
    public Material material;

}
