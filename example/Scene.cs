/*
 * Builds the whole scene in code, once at start and again after every level load: a game
 * controller carrying the game-wide scripts, a player with its child triggers, camera and pickups,
 * the level-block and other templates, and a few fixed objects in the world. The scripts' public
 * fields are filled here with direct references to each other's objects and components.
 * Engine.Prefab takes templates out of the scene, so only copies made by Object.Instantiate take
 * part in play; the start block is copied once straight away as the first live block.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scene as the Unity editor's scene file would: every object, component and
/// inspector field the scripts read. Art and sound are blank placeholders with a name.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Holds the same 27 entries in the same order as textsRu, so one index picks the same phrase
	/// in either language; cText is given 27 slots to match.
	/// </summary>
	static readonly string[] textsEng =
	{
		"Play", "Shop", "Exit", "Settings", "About", "Restart", "Sound ON", "Sound OFF", "Optimization: ",
		"When the game runs slowly, it lowers step by step:", "1. the view distance and fog", "2. the lighting",
		"3. antialiasing", "Mode 2 goes further:", "4. fog is turned off", "Back", "Buy shield (500)", "Custom skin",
		"Upgrade for ", " coins", "Magnet", "Magnet time: ", "New record!", "Record: ", " m", "Menu", "Revive"
	};

	static readonly string[] textsRu =
	{
		"Играть", "Магазин", "Выход", "Настройки", "Об игре", "Перезапуск", "Звук ВКЛ", "Звук ВЫКЛ", "Оптимизация: ",
		"Когда игра тормозит, она по шагам снижает:", "1. дальность обзора и туман", "2. освещение",
		"3. сглаживание", "Режим 2 идёт дальше:", "4. туман выключается", "Назад", "Купить щит (500)", "Свой скин",
		"Улучшить за ", " монет", "Магнит", "Время магнита: ", "Новый рекорд!", "Рекорд: ", " м", "Меню", "Воскреснуть"
	};

	/// <summary>
	/// The position is local to parent when one is given; without a parent it is a world position.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		var box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static Texture2D Art(string name) { return new Texture2D(1, 1) { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static AudioSource Sound(GameObject go, string clip)
	{
		var source = go.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		return source;
	}

	static GameObject Zone(GameObject block, string name, Vector3 position, Vector3 size)
	{
		GameObject go = Make(name, position, block);
		Box(go, Vector3.zero, size, true);
		return go;
	}

	static triggerEnter Trigger(GameObject block, string name, Vector3 position, Vector3 size, string message, int num)
	{
		var trigger = Zone(block, name, position, size).AddComponent<triggerEnter>();
		trigger.colTag = "Player";
		trigger.message = message;
		trigger.num = num;
		return trigger;
	}

	/// <summary>
	/// Builds both the coins laid in blocks and the parentless coin template, which runnerCont and
	/// the chest's reward receive.
	/// </summary>
	static GameObject Coin(Vector3 position, GameObject parent)
	{
		GameObject coin = Make("Coin", position, parent);
		Box(coin, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
		coin.AddComponent<CoinPickup>();
		coin.AddComponent<rotateAround>();
		return coin;
	}

	/// <summary>A level block prefab, 26 long around its origin: ground over the five lanes and a NewBlock trigger.</summary>
	static GameObject Block(string name, bool obstacles, int roadLane, float roadHeight, int fenceLane, int coinLane, string cam = "")
	{
		GameObject block = Make(name, Vector3.zero);
		// The ground is centred 0.5 below the origin and is 1 high, so its top is at y 0. It is 5
		// wide, covering x -2.5 to 2.5 (lanes -2 to 2), and 26 long, covering z -13 to 13.
		Box(block, new Vector3(0, -0.5f, 0), new Vector3(5, 1, 26), false);
		// At z 2, where the player rests at the start, and tall enough to meet a revived player coming down.
		Trigger(block, "NewBlock", new Vector3(0, 5, 2), new Vector3(5, 10, 0.5f), "NewBlock", 0);
		if (obstacles)
		{
			// The road sits on the ground because its centre is half its height up: Block1's road,
			// 1.5 high, is centred at y 0.75 and spans z 5.5 to 8.5 in lane 1.
			Box(Make("Road", new Vector3(roadLane, roadHeight / 2, 7), block, "road"), Vector3.zero, new Vector3(0.9f, roadHeight, 3), false);
			Box(Make("Fence", new Vector3(fenceLane, 0.75f, -4), block, "fence"), Vector3.zero, new Vector3(0.9f, 1.5f, 0.2f), true);
			for (int z = -9; z <= -5; z += 2) Coin(new Vector3(coinLane, 0.5f, z), block);
			// The magnet pickup goes in the lane that mirrors the road's, -1 for Block1, whose
			// road is in lane 1. Num 2 matches the index of the magnet's entry in
			// runner.additionGroup, set in Build.
			triggerEnter magnet = Trigger(block, "MagnetPickup", new Vector3(-roadLane, 0.5f, 11), new Vector3(0.6f, 0.6f, 0.6f), "Addition", 2);
			magnet.colSend = true;
			magnet.destroy = true;
			// Named by cam, CamLeft or CamRight for the two obstacle blocks; the start block has
			// no obstacles, so its empty name is never used.
			Zone(block, cam, new Vector3(0, 1, -11), new Vector3(5, 2, 0.5f));
		}
		// Removed from the scene so the block is only a template; Build copies StartBlock once and
		// hands Block1 and Block2 to runnerCont.
		Engine.Prefab(block);
		return block;
	}

	public static void Build()
	{
		RenderSettings.fog = true;
		// Fog ends at 14, just inside the camera's far clip plane of 15, so the world is fully
		// fogged before it is clipped.
		RenderSettings.fogEndDistance = 14;
		RenderSettings.ambientLight = new Color(0.6f, 0.6f, 0.6f);
		var controller = Make("GameController", Vector3.zero, null, "GameController");
		var guiS = controller.AddComponent<GuiSize>();
		var cont = controller.AddComponent<runnerCont>();
		var pauseMenu = controller.AddComponent<pause>();
		var gameTime = controller.AddComponent<GameTime>();
		AudioSource shopSound = Sound(controller, "success");

		// The player starts at z 2, over the start block's NewBlock trigger. ProtectBehaviour
		// looks up the Player tag, and the block triggers are given it as colTag.
		var player = Make("Player", new Vector3(0, 0, 2), null, "Player");
		var run = player.AddComponent<runner>();
		var mon = player.AddComponent<money>();
		player.AddComponent<Animation>();
		Sound(player, "Track 1");
		player.AddComponent<Rigidbody>();
		// The body box runs from y 0 to 2, centred 1 above the player's origin.
		Box(player, new Vector3(0, 1, 0), new Vector3(0.6f, 2, 0.6f), false);
		var body = player.AddComponent<Renderer>();
		body.material = new Material { shader = Shader.Find("Diffuse") };

		var hip = Make("Hip", new Vector3(0, 1.2f, 0), player);
		hip.AddComponent<HipTrigger>().pRunner = run;
		var belly = Make("Belly", new Vector3(0, 0.6f, 0.2f), player);
		var bellyTrigger = belly.AddComponent<belly>();
		bellyTrigger.pRanner = run;
		var shield = Make("Shield", Vector3.zero, player);
		shield.SetActive(false);
		var magnet = Make("Magnet", new Vector3(0, 0, 3), player);
		// The magnet sits 3 ahead and its box is 6 deep, so the box reaches from the player's
		// position to 6 ahead. It covers all five lanes and rises up to y 2.5.
		Box(magnet, new Vector3(0, 1, 0), new Vector3(5, 3, 6), true);
		magnet.AddComponent<Magnet>().pRunner = run;
		// Starts inactive; Magnet switches itself off again when its time runs out.
		magnet.SetActive(false);
		// The camera rides 4 behind and 3 above the player, pitched down 18 degrees.
		var camera = Make("MainCamera", new Vector3(0, 3, -4), player, "MainCamera");
		camera.transform.localEulerAngles = new Vector3(18, 0, 0);
		camera.AddComponent<Camera>().farClipPlane = 15;
		var cameraRotate = camera.AddComponent<CameraRotate>();
		cameraRotate.pos = new Vector3(2.5f, 2.5f, -3);
		cameraRotate.rot = new Vector3(15, -30, 0);
		camera.AddComponent<touchMouse>();
		bellyTrigger.cameraRot = cameraRotate;

		var joystick = Make("Joystick", Vector3.zero).AddComponent<Joystick>();

		// Only the third entry has an object and a clip. Magnet reads
		// additionGroup[2].additionFloat for its time and clears additionStat there when it stops.
		run.additionGroup = new[] { new AdditionGroup(), new AdditionGroup(), new AdditionGroup { additionObject = magnet, additionAnim = new AnimationClip { name = "magnetRun" } } };
		run.music = new[] { Clip("Track 1"), Clip("Track 2") };
		// There are six skin slots with art only in the first; skinLoad has a flag for each slot.
		run.skins = new Texture[] { Art("skin"), null, null, null, null, null };
		run.skinLoad = new bool[6];
		run.body = new Renderer[] { body };
		run.skin = new GUISkin();
		run.logo = Art("logo");
		run.adButton = Art("adButton");
		run.shopSound = shopSound;
		run.shopSounds = new[] { Clip("success"), Clip("fail") };
		run.guiS = guiS;
		run.moveTouchPad = joystick;
		run.hip = Box(hip, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f), true);
		run.belly = Box(belly, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f), true);
		run.rCont = cont;
		run.Cont = controller;
		run.cameraMain = camera;
		run.url = "";
		run.game = true;
		run.modules = new float[5];
		run.textsEng = textsEng;
		run.textsRu = textsRu;
		run.cText = new string[27];

		mon.gui = Art("coinPanel");
		mon.rCont = run;
		mon.sound = Sound(Make("CoinSound", Vector3.zero, player), "coin");
		mon.guiS = guiS;
		// Disabled, so Engine skips money's Start, Update and OnGUI until something enables it.
		mon.enabled = false;

		// Has no obstacles, so the start block gets only ground and its NewBlock trigger.
		var startBlock = Block("StartBlock", false, 0, 0, 0, 0);
		var protect = Make("Protect", Vector3.zero);
		protect.AddComponent<ProtectBehaviour>();
		Engine.Prefab(protect);
		var coin = Coin(Vector3.zero, null);
		Engine.Prefab(coin);
		cont.player = player;
		cont.pRunner = run;
		cont.aDead = Make("RecordMarker", Vector3.zero).transform;
		// Block1 has its road in lane 1 at 1.5 high, its fence in lane -2 and coins in lane 0.
		// Block2 has its road in lane -1 at 0.9 high, its fence in lane 2 and coins in lane 1.
		cont.blocksGroup = new[] { Block("Block1", true, 1, 1.5f, -2, 0, "CamLeft"), Block("Block2", true, -1, 0.9f, 2, 1, "CamRight") };
		cont.directBlock = startBlock;
		// The only live copy of the start block, placed at the origin; the template itself stays
		// out of the scene.
		cont.currentBlock = (GameObject)Object.Instantiate(startBlock, Vector3.zero, Quaternion.identity);
		cont.protectPrefab = protect;
		cont.anonProtect = shield;
		cont.lulzPrefab = coin;
		cont.pointTexture = Art("pointPanel");
		cont.window = Art("window");
		cont.guiSettings = guiS;
		cont.optC = new Color(0.3f, 0.3f, 0.3f);

		pauseMenu.r = run;
		pauseMenu.skin = new[] { new GUISkin(), new GUISkin() };
		pauseMenu.guiS = guiS;
		pauseMenu.window = Art("pauseWindow");

		gameTime.logoBlack = Art("logoBlack");
		gameTime.runner = run;
		gameTime.gameTimeGroup = new[]
		{
			new GameTimeGroup { name = "Morning", sky = new Material { name = "MorningSky" }, c = new Color(0.9f, 0.7f, 0.6f) },
			new GameTimeGroup { name = "Day", sky = new Material { name = "DaySky" }, c = new Color(0.7f, 0.8f, 1f) },
			new GameTimeGroup { name = "Evening", sky = new Material { name = "EveningSky" }, c = new Color(0.8f, 0.4f, 0.3f) },
			new GameTimeGroup { name = "Night", sky = new Material { name = "NightSky" }, c = new Color(0.1f, 0.1f, 0.2f) }
		};

		var chestObject = Make("Chest", new Vector3(-2, 0, 14));
		Box(chestObject, new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1), true);
		chestObject.AddComponent<Animation>();
		var chestScript = chestObject.AddComponent<chest>();
		// Chest keeps only the clip; the AudioSource made for it stays on the chest object.
		chestScript.sound = Sound(chestObject, "chest").clip;
		chestScript.RewardCoins = Make("RewardCoins", new Vector3(0, 1, 0), chestObject);
		var reward = chestScript.RewardCoins.AddComponent<instanteMoney>();
		reward.CoinPrefab = coin;
		reward.lulzNumber = 3;
		chestScript.RewardCoins.SetActive(false);

		var npc = Make("NPC", new Vector3(3.5f, 0, 8), null, "MissionController");
		npc.AddComponent<Animation>();
		var npcScript = npc.AddComponent<NpcCharacter>();
		npcScript.runner = run;
		npcScript.face = Make("Face", new Vector3(0, 1.8f, 0), npc);

		var enemy = Make("Enemy", new Vector3(-3.5f, 0, 8)).AddComponent<DamageReceiver>();
		enemy.body = Make("EnemyBody", Vector3.zero, enemy.gameObject);
		enemy.dead = Make("DeadEffect", Vector3.zero);
		Engine.Prefab(enemy.dead);
		enemy.controllerSendMessage = true;
		enemy.controllerMessage = "NPCJump";
		enemy.messageHimself = "";

		var lamp = Make("Lamp", new Vector3(3.5f, 4, 0));
		lamp.AddComponent<Light>().shadows = LightShadows.Soft;
		lamp.AddComponent<ShawdowSetting>();
		lamp.AddComponent<LightFinder>();
		lamp.AddComponent<Lamps>();

		Make("Sign", new Vector3(3.5f, 1, 20)).AddComponent<CameraRotation>().FindPlayer = true;
		Make("Billboard", new Vector3(-3.5f, 1, 20)).AddComponent<CameraRotation>().CameraRotate = true;
		Make("Turret", new Vector3(3.5f, 1, 30)).AddComponent<targetRotation>().target = player.transform;
		var freeCam = Make("FreeCam", new Vector3(6, 5, 0)).AddComponent<fps_control>();
		freeCam.speed = 0.1f;
		freeCam.PlayerPos = new float[2];
	}
}
