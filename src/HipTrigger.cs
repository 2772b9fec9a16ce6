/*
 * Reacts to trigger contacts for the runner's hip collider: a "road" collider starts the runner's
 * FixJump coroutine, and a "fence" collider ends the game.
 */
using UnityEngine;

[System.Serializable]
public class HipTrigger : MonoBehaviour
{
public runner pRunner;

	void Start()
	{

	}

	void OnTriggerEnter(Collider other )
	{
		if(other.gameObject.CompareTag("road"))
		{StartCoroutine(pRunner.FixJump());
		}
		
		if(other.gameObject.CompareTag("fence"))
		 {
		  pRunner.GameOver();
		 }
	}
}
