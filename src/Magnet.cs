using UnityEngine;

[System.Serializable]
public class Magnet : MonoBehaviour
{
public runner pRunner;
private float magnetTime;

	/// <summary>
	/// Starts the magnet for the magnet time the shop sells, additionGroup[2].additionFloat seconds.
	/// </summary>
	public void Go()
	{
	magnetTime=pRunner.additionGroup[2].additionFloat;
	}

	void Update()
	{
	magnetTime-=Time.deltaTime;
	if(magnetTime <= 0)Disactivate();
	}

	void OnTriggerEnter(Collider other)
	{
	// Only coins receive DragInMagnet; everything else the trigger meets ignores it.
	other.SendMessage("DragInMagnet",pRunner.transform,SendMessageOptions.DontRequireReceiver);
	}

	public void Disactivate()
	{
	pRunner.additionGroup[2].additionStat=false;
	pRunner.rCont.addition=false;
	gameObject.SetActive(false);
	}
}
