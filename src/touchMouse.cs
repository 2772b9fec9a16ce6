/*
 * Turns each new touch into a ray from this object's camera and sends OnMouseDown to the first
 * object hit.
 */
using UnityEngine;

[System.Serializable]
public class touchMouse : MonoBehaviour
{
public RaycastHit hit;

	void Update()
	{
		for(int i=0;i<Input.touchCount;i++)
		{
		
		if(Input.GetTouch(i).phase==TouchPhase.Began)
		{
		Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
		if (Physics.Raycast(ray, out hit))
		{
		// The target needs an OnMouseDown handler, or SendMessage logs an error.
		hit.transform.gameObject.SendMessage("OnMouseDown");
		} 	
		}

		}
	}
}
