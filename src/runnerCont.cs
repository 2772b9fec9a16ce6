/*
 * Coordinates a run. It scores from the player's z position, streams level blocks, manages the
 * shield, revives the player, and returns to the menu with the record and currency saved. Each
 * second the FPS coroutine samples the frame rate, and every few seconds it calls Optimization,
 * which moves one quality step down or up. Fog end and far clip plane ease toward the targets that
 * Optimization sets.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class runnerCont : MonoBehaviour
{		
	public GameObject player;
	private Transform playerT;
	public runner pRunner;
	public Transform aDead;
	public GameObject[] blocksGroup;
	public GameObject directBlock;
	public GameObject currentBlock;
	private GameObject protect;
	public GameObject protectPrefab;
	public GameObject anonProtect;
	public GameObject lulzPrefab;
	private GameObject CurrentLulzPrefab;
	/// <summary>
	/// Kept until the next NewBlock, so at most two spawned blocks exist.
	/// </summary>
	private GameObject oldBlock;
	public int point;
	public int record;
	public float fps;
	private int publicFps;
	private int stepFps;
	public float limitFPS = 45;
	public Color optC;
	private Color startC;
	public bool devFunction;
	private bool fpsStat;
	/// <summary>
	/// Quality step from 0 to 5; higher means fewer effects.
	/// </summary>
	public int optimization;
	/// <summary>
	/// At 0, quality is never lowered; at 1, steps stop at 3; above 1, steps 4 and 5 are also
	/// allowed.
	/// </summary>
	public int optimizationCont;
	private float cbt;
	public Texture pointTexture;
	public GUIStyle TextStyle=new GUIStyle();
	public Texture window;
	public bool addition;
	private float deltaTime;
	private float targetFog=14;
	private float targetFar=15;
	public int lulz;
	public GuiSize guiSettings;

	/// <summary>
	/// Number of FPS cycles between Optimization calls; raised to 10 at step 4.
	/// </summary>
	private int circle=5;
	
	void Start()
	{
		VungleAndroid.init("YOUR_VUNGLE_APP_ID");
		startC=RenderSettings.ambientLight;

		TextStyle.fontSize=(int)guiSettings.fontSize;

		record=PlayerPrefs.GetInt("record");
		// The best-run marker appears only past 100 and sits at record+2, because point is the
		// rounded z minus 2.
		if(record >100)
		{
		Vector3 pos=aDead.position;
		pos.z=record+2;
		aDead.position=pos;
		}else aDead.gameObject.SetActive(false);

		lulz=PlayerPrefs.GetInt("lulz");

		optimizationCont=PlayerPrefs.GetInt("optimizationCont");

		Application.targetFrameRate=(int)limitFPS;
		playerT=player.transform;
		fpsStat=true;

		RenderSettings.ambientLight=startC;
	}
	
	void Update()
	{	
	deltaTime=Time.deltaTime;
	// Taken from one frame only; for example, 0.025 s gives 40.
	fps=1/(deltaTime);

	// fpsStat stays false while the coroutine waits, so at most one FPS coroutine runs.
	if(fpsStat)StartCoroutine(FPS());
	// For example, z=57.4 rounds to 57, giving 55.
	point =(int)(Mathf.Round(playerT.position.z)-2);

	// Both values move 3 units per second toward their targets.
	if(targetFog > RenderSettings.fogEndDistance)RenderSettings.fogEndDistance+=Time.deltaTime*3;	
	if(targetFog < RenderSettings.fogEndDistance)RenderSettings.fogEndDistance-=Time.deltaTime*3;	

	if(targetFar > Camera.main.farClipPlane)Camera.main.farClipPlane+=Time.deltaTime*3;	
	if(targetFar < Camera.main.farClipPlane)Camera.main.farClipPlane-=Time.deltaTime*3;	

	}

	public void NewBlock()
	{

	if(oldBlock !=null)Destroy(oldBlock);	
	oldBlock=currentBlock;
	// The next block goes 26 units past the current one; a block at z=52 gives 78.
	cbt=currentBlock.transform.position.z+26;

	// blocksGroup must not be empty; the integer Random.Range excludes the upper bound, so any
	// index it gives is valid.
	currentBlock=(GameObject)Instantiate(blocksGroup[Random.Range(0,blocksGroup.Length)],new Vector3(0,0,cbt),Quaternion.identity);

	}
	
	void OnGUI()
	{
		// The HUD is hidden while point is zero, which is the case after Menu resets it.
		if(point !=0)
		{
		GUI.DrawTexture(new Rect(Screen.width-guiSettings.windowSize*2, 0, guiSettings.windowSize*2, guiSettings.windowSize), pointTexture);
		GUI.Label(new Rect(Screen.width-guiSettings.windowSize*1.5f,guiSettings.windowSize*0.33f, guiSettings.windowSize, guiSettings.windowSize), string.Empty+point,TextStyle);

		GUI.DrawTexture(new Rect(Screen.width-guiSettings.windowSize,guiSettings.windowSize*1.05f, guiSettings.windowSize, guiSettings.windowSize), window);
		// Entry 1 of additionGroup is the same entry whose additionStat ProtectAdd and
		// ProtectDestroy set.
		GUI.Label(new Rect(Screen.width-guiSettings.windowSize*0.95f,guiSettings.windowSize*1.35f, guiSettings.windowSize, guiSettings.windowSize), string.Empty+pRunner.additionGroup[1].additionInt,TextStyle);

		if(devFunction)
		{
		GUI.Label(new Rect(20,100,200,50), "FPS (limit:"+limitFPS+"): "+publicFps);
		GUI.Label(new Rect(Screen.width-guiSettings.windowSize*1.2f,guiSettings.windowSize,guiSettings.windowSize,guiSettings.windowSize/2), "Optimization Level: "+optimization);
		}
		}
	
	}

	/// <summary>
	/// Lifts the player to y=5 over two seconds with revivaling set. Then it adds a shield of 50,
	/// restarts the game, and zeroes vertical velocity so no fall speed carries over.
	/// </summary>
	public IEnumerator Revival()
	{
	VungleAndroid.displayAdvert();
	pRunner.revival=true;
	ProtectDestroy();
	iTween.MoveTo(player,new Vector3(playerT.position.x,5,playerT.position.z),2);
	player.animation.CrossFade("idle",1);
	player.audio.Play();
	pRunner.catchTime=0;
	pRunner.catchAnon=false;
	pRunner.revivaling=true;
	pRunner.hip.enabled=true;
	yield return new WaitForSeconds(2);
	ProtectAdd(50);
	pRunner.StartGame();
	Vector3 pV=player.rigidbody.velocity;
	pV.y=0;
	player.rigidbody.velocity=pV;
	pRunner.revivaling=false;
	yield break;
	}

public void ProtectAdd(float v)
	{
	// Clears any existing shield so only one instance exists.
	ProtectDestroy();
	anonProtect.SetActive(true);
	protect=(GameObject)Instantiate(protectPrefab,new Vector3(0,0,playerT.position.z),Quaternion.identity);
	ProtectBehaviour protectBehaviour=(ProtectBehaviour)protect.GetComponent(typeof(ProtectBehaviour));
	protectBehaviour.Protect(v);		
	pRunner.additionGroup[1].additionStat=true;
	}

public void ProtectDestroy()
	{
	if(protect !=null)
	{
	Destroy(protect);
		if(pRunner.additionGroup[1].additionStat)
		{
		pRunner.additionGroup[1].additionStat=false;
		addition=false;
		}
	}	
	anonProtect.SetActive(false);
	}

public void AirLulzAdd()
	{
	// The integer range gives x from -2 to 1.
	CurrentLulzPrefab=(GameObject)Instantiate(lulzPrefab,new Vector3(Random.Range(-2,2),0,playerT.position.z),Quaternion.identity);
	}

public void AirLulzDestroy(int v)
	{
	Destroy(CurrentLulzPrefab);
		// Only v of 1 spawns a replacement.
		if(v==1)AirLulzAdd();
	}

public void GameOver()
	{
	ProtectDestroy();
	}

public IEnumerator FPS()
	{
	fpsStat=false;
	if(devFunction)publicFps=(int)Mathf.Round(fps);
	yield return new WaitForSeconds(1);
	fpsStat=true;
	stepFps++;

		// With circle at 5, Optimization runs on the sixth cycle, roughly every six seconds.
		if(stepFps >circle)
		{stepFps=0;
		Optimization();
		}
	yield break;
	}

public void Optimization()
	{
		// Levels are tested from highest to lowest, so each call moves at most one step. For
		// example, 3 becomes 4, and the test for 4 has already passed. Level 5 is final.
		if(fps <18 && optimizationCont >0)
		{
			if(optimizationCont >1)
			{
				if(optimization ==4)
				{
				RenderSettings.fog=false;
				optimization=5;
				Debug.Log("optimization "+optimization);
				}

				if(optimization ==3)
				{
				optimization=4;
				circle =10;
				Debug.Log("optimization "+optimization);
				}
			}
			

			if(optimization ==2)
			{
			RenderSettings.ambientLight=optC;
			QualitySettings.antiAliasing=0;
			optimization=3;
			Debug.Log("optimization "+optimization);
			}

			if(optimization ==1)
			{
			targetFog=14;
			targetFar=15;
			optimization=2;
			Debug.Log("optimization "+optimization);
			}

			if(optimization ==0)
			{
			optimization=1;
			Debug.Log("optimization "+optimization);
			}
		}

	// Only levels 2 and 1 are undone, one per call: 2 becomes 1, and the next call sets 0.
	if(fps >40)
	{
		if(optimization ==1)
		{
		optimization=0;
		}

		if(optimization ==2)
		{
		// The targets start at 14 and 15 and reach 24 and 30 only through this step.
		targetFog=24;
		targetFar=30;
		optimization=1;
		QualitySettings.antiAliasing=2;
		}

	}
	}

	public IEnumerator Menu()
	{
	// The run's lulz must be added before the money component is reset below.
	lulz+=((money)player.GetComponent(typeof(money))).lulz;

	if(point>record)
	{
	record=point;
	PlayerPrefs.SetInt("record",record);
	}
	PlayerPrefs.SetInt("lulz",lulz);

	if(oldBlock !=null)Destroy(oldBlock);	
	if(currentBlock !=null)Destroy(currentBlock);
	VungleAndroid.init("YOUR_VUNGLE_APP_ID");
	currentBlock=(GameObject)Instantiate(directBlock,new Vector3(0,0,0),Quaternion.identity);

	money mon=(money)player.GetComponent(typeof(money));
	mon.lulz=0;

	point=0;
	iTween.MoveTo(player,new Vector3(0,1,2),1);
	player.animation.CrossFade("idle",1);
	player.audio.Stop();
	cbt=0;
	pRunner.speed=0;
	pRunner.boost=0;
	pRunner.posStat=0;
	pRunner.revival=false;
	yield return new WaitForSeconds(1);

		// The marker is re-shown only after the one-second wait, and only for a record above 100.
		if(record >100)
		{
		Vector3 pos=aDead.position;
		pos.z=record+2;
		aDead.position=pos;
		aDead.gameObject.SetActive(true);
		}
	pRunner.game=true;
	yield break;
	}

public void Shop()
{
// Moves the camera in local space to the shop position over one second.
iTween.MoveTo(Camera.main.gameObject,iTween.Hash("position",pRunner.shopCamPos,"islocal",true,"time",1));
}

}
