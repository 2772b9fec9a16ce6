/*
 * Handles trigger contacts for the player's body collider. Tags and names are checked in order, so
 * only the first match acts: road clings, fence ends the game, camera triggers switch the camera
 * side, and house triggers set or clear inHouse.
 */
using UnityEngine;

[System.Serializable]
public class belly : MonoBehaviour
{
public runner pRanner;
public CameraRotate cameraRot;
public bool inHouse;
	void Start()
	{
	
	}

	void OnTriggerEnter(Collider other )
	{	
		if(other.gameObject.CompareTag("road"))
		{StartCoroutine(pRanner.Clung());
		}
		else
		if(other.gameObject.CompareTag("fence"))
		 {
		  pRanner.GameOver();
		 }
		 else
		 if(other.gameObject.name=="CamLeft")
		 {
		 cameraRot.CamPos(false);
		 }
		  else
		 if(other.gameObject.name=="CamRight")
		 {
		 cameraRot.CamPos(true);
		 }
		 else
		 if(other.gameObject.name=="houseTriggerEnter")
		 {
		 inHouse=true;
		 }
		 else
		 if(other.gameObject.name=="houseTriggerExit")
		 {
		 inHouse=false;
		 }
		
	}
}
