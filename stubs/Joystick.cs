// Stand-in for the Joystick script of Unity's mobile standard assets: a touch pad that reads the
// first finger from Input.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public int tapCount;
	Vector2 origin;

	void Update()
	{
		if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			ResetSize();
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began) origin = touch.position;
		float unit = Screen.height / 10f;
		position = new Vector2(Mathf.Clamp((touch.position.x - origin.x) / unit, -1, 1), Mathf.Clamp((touch.position.y - origin.y) / unit, -1, 1));
		tapCount = touch.tapCount;
	}

	public void ResetSize()
	{
		position = Vector2.zero;
		tapCount = 0;
	}
}
