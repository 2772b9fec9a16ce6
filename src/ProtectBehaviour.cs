using UnityEngine;

[System.Serializable]
public class ProtectBehaviour : MonoBehaviour
{
private float distance;
private Transform player;

	/// <summary>
	/// The shield lasts until the player has run v past the z where it was placed.
	/// </summary>
	public void Protect(float v)
	{
	distance=v;
	player=GameObject.FindWithTag("Player").transform;
	}

	void Update()
	{
		if(player.position.z-transform.position.z > distance)
		{
		runnerCont rCont=(runnerCont)GameObject.FindWithTag("GameController").GetComponent(typeof(runnerCont));
		rCont.ProtectDestroy();
		}
	}
}
