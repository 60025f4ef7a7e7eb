/*
 * On each enable, hides every m_SignCollection entry and shows one at random. The list must not be
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Traffic_Signs : MonoBehaviour 
{
	public int Index;
	public List<GameObject> m_SignCollection;

	void OnEnable()
	{
		foreach (GameObject obj in m_SignCollection) 
		{
			obj.SetActive(false);		
		}

		Index = Random.Range(0,m_SignCollection.Count);

		m_SignCollection [Index].SetActive (true);
	}
}
