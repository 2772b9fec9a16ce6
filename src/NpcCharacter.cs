/*
 * Runs a scripted jump for a character while the runner's game flag is set. NPCJump enables the
 * component and raises it to two units above its starting height, after which it sinks back and
 * disables itself. While the flag is off, it plays idle instead.
 */
using UnityEngine;

[System.Serializable]
public class NpcCharacter : MonoBehaviour
{
public bool jump;
private float startY;
public GameObject face;
public runner runner;

	void Start()
	{
	startY=transform.position.y;
	}

	void Update()
	{
	if(runner.game)
	{
		if(jump)
		{
			if(transform.position.y < startY+2)
			{
			// Rise speed grows with height; at y=0 it climbs 10 units per second.
			float y=transform.position.y+Time.deltaTime*(transform.position.y+10);
			Vector3 pos=transform.position;
			pos.y=y;
			transform.position=pos;
			animation.CrossFade("jump",0.3f);
			}else
			{
			jump=false;
			animation.CrossFade("fall",0.3f);
			}
		}else
		if(transform.position.y > startY)
		{
		float y=transform.position.y-Time.deltaTime*(transform.position.y+5);
		Vector3 pos=transform.position;
		pos.y=y;
		transform.position=pos;
		}else
		{
		// This branch is also reached on the first game frame by a resting character, so it plays
		// run and stops updating until NPCJump re-enables it.
		animation.CrossFade("run",0.3f);
		this.enabled=false;
		}
	}else
	{
	animation.CrossFade("idle",0.3f);
	}
	}

	public void NPCJump()
	{
	this.enabled=true;
	if(jump == false)jump=true;
	}

	public void Game(bool v)
	{
	// The face object is hidden while v is true.
	if(face !=null)face.SetActive(!v);
	}
}
