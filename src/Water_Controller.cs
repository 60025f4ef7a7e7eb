/*
 * Scrolls the main texture by AnimSpeed per second; the default value moves it one texture width
 * each second.
 */
using UnityEngine;

public class Water_Controller : MonoBehaviour 
{
	public Vector2 AnimSpeed = new Vector2 (1,0);
	private Vector2 uvOffset = Vector2.zero;
	
	
	private void LateUpdate ()
	{
		uvOffset += AnimSpeed * Time.deltaTime;
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", uvOffset);
	}
}
