/*
 * Keeps one randomly picked child of this object at start and destroys its other children.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Control Scripts/Ctrl_RandomObject")]
public class Ctrl_RandomObject : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        int numOfChildren = transform.childCount;
        // Integer Range excludes the maximum, so choice runs from 0 to count minus one.
        int choice = Random.Range(0,numOfChildren);
        for (int i=0; i<numOfChildren; i++)
        {
            if (i != choice)
            {
                Destroy(gameObject.transform.GetChild(i).gameObject);
            }
        }
	}
}
