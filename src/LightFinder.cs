/*
 * Finds one Light in the scene at start and keeps it in test.
 */
using UnityEngine;

[System.Serializable]
public class LightFinder : MonoBehaviour
{
public Light test;

	void Start()
	{
	test= (Light)FindObjectOfType(typeof(Light));
	}

	void Update()
	{

	}
}
