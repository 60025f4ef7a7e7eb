/*
 * Holds a public IsLoaded flag for other code; nothing here sets it.
 */
using UnityEngine;


public class MyLoader : MonoBehaviour
{

    public bool IsLoaded;  
}
