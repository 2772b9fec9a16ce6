/*
 * Checks the scripts around the run one at a time through the Game harness: pause and sound, the
 * sky clock, GUI sizing, the camera and objects that turn to face a point, pickups, enemies, the
 * free camera, touch input and lights. Each test builds a fresh Game, often without clicking Play,
 * then sends input or messages, waits, and asserts on transforms, clips, components found by
 * object name and saved prefs. Yaw supplies the expected heading for objects that turn to face a
 * point.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The other scripts.</summary>
public class ScriptTests
{
	/// <summary>
	/// Gives the heading in degrees from one point to another on the ground plane, measured from +z
	/// toward +x and shifted into 0 to 360. A target at +x gives 90, and one at -x gives -90 + 360
	/// = 270.
	/// </summary>
	static float Yaw(Vector3 from, Vector3 to) { return (float)((Math.Atan2(to.x - from.x, to.z - from.z) * 180 / Math.PI + 360) % 360); }

	[Fact]
	public void PauseStopsTimeAndSoundUntilContinue()
	{
		// The key sequence leaves the game paused: time scale and listener volume are 0, and the
		// player does not move during the next second.
		var g = new Game().Click("Play").Do("wait 0.5", "press Escape", "wait 0.1", "release Escape", "press Escape", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		float z = g.Player.position.z;
		g.Do("wait 1");
		Assert.Equal(z, g.Player.position.z);
		g.Click("Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		// Turning sound off from the pause menu saves volume 0, which survives Continue while time
		// resumes.
		g.Do("wait 0.1").Click("||").Click("Sound ON");
		Assert.Equal(0, PlayerPrefs.GetFloat("volume"));
		g.Click("Continue");
		Assert.Equal(0, AudioListener.volume);
		g.Click("||");
		Assert.Equal(0, Time.timeScale);
		g.Click("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GameTimeColoursTheSkyByTheHourOrByItsNumber()
	{
		int h = DateTime.Now.Hour;
		// Hours 6 to 8 map to preset 1, 9 to 17 to preset 2, 18 to 21 to preset 3 and the rest to
		// preset 4. The list is indexed from 0, and the first two presets use the black logo.
		int num = h >= 6 && h < 9 ? 1 : h >= 9 && h < 18 ? 2 : h >= 18 && h < 22 ? 3 : 4;
		var g = new Game();
		GameTimeGroup group = g.Get<GameTime>("GameController").gameTimeGroup[num - 1];
		Assert.Equal(group.c, RenderSettings.fogColor);
		Assert.Same(group.sky, RenderSettings.skybox);
		Assert.Equal(num <= 2 ? "logoBlack" : "logo", g.Runner.logo.name);
		// Setting customNum to 3 overrides the clock and selects the evening preset.
		g = new Game(setup: x => x.Get<GameTime>("GameController").customNum = 3);
		Assert.True(Game.Logged("Evening"));
		Assert.Equal("logo", g.Runner.logo.name);
	}

	[Fact]
	public void GuiSizeFollowsTheScreen()
	{
		// Each row gives width, height, dpi and the expected font size. For example, 800 by 480 at
		// 160 dpi gives a font of 40 and a window of 100, the window being 2.5 fonts in every row.
		foreach (var (w, h, dpi, font) in new[] { (800, 480, 160f, 40f), (1400, 800, 320f, 60f), (1400, 800, 200f, 50f), (1400, 800, 300f, 0f), (1100, 700, 160f, 50f), (500, 300, 160f, 20f), (480, 800, 160f, 40f) })
		{
			var g = new Game(setup: x => { Screen.width = w; Screen.height = h; Screen.dpi = dpi; });
			GuiSize size = g.Get<GuiSize>("GameController");
			Assert.Equal(font, size.fontSize);
			Assert.Equal(font * 2.5f, size.windowSize);
		}
	}

	[Fact]
	public void CamLeftSwingsTheCameraOutAndCamRightBringsItBack()
	{
		GameObject block2 = null;
		// Three seconds into level 0 the camera has swung out to x 2.5.
		var g = new Game(setup: x => { block2 = x.Cont.blocksGroup[1]; x.Level(0); }).Click("Play").Do("wait 3");
		Transform camera = g.Find("MainCamera").transform;
		Assert.Equal(2.5f, camera.localPosition.x);
		// With only the second block kind left to spawn, a run from z 27 at speed 8 brings the
		// camera back to 0 within 2.2 s.
		g.Cont.blocksGroup = new[] { block2 };
		g.Place(0, 27).Runner.speed = 8;
		g.Do("wait 2.2");
		Assert.Equal(0, camera.localPosition.x);
		g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 3");
		// With the runner stopped, the camera is still out at 5.5 s and back at 0 by 9 s, so it
		// also returns with time alone.
		g.Runner.speed = g.Runner.boost = 0;
		g.Do("wait 2.5");
		Assert.Equal(2.5f, g.Find("MainCamera").transform.localPosition.x);
		g.Do("wait 3.5");
		Assert.Equal(0, g.Find("MainCamera").transform.localPosition.x);
	}

	[Fact]
	public void CameraRotationFacesThePlayerOrTheCamera()
	{
		var g = new Game().Do("wait 0.1");
		Transform sign = g.Find("Sign").transform, board = g.Find("Billboard").transform;
		// The sign turns toward the player and the billboard toward the main camera, each to
		// within a degree of the Yaw heading.
		Assert.Equal(Yaw(sign.position, g.Player.position), sign.eulerAngles.y, 1);
		Assert.Equal(Yaw(board.position, Camera.main.transform.position), board.eulerAngles.y, 1);
	}

	[Fact]
	public void TargetRotationTurnsSmoothlyOrAtOnce()
	{
		var g = new Game().Do("wait 0.2");
		Transform turret = g.Find("Turret").transform;
		float target = Yaw(turret.position, g.Player.position);
		// Smooth turning starts at least 5 degrees off the heading and closes to within 10 degrees
		// after 3 s.
		Assert.InRange(turret.eulerAngles.y, target + 5, 359);
		g.Do("wait 3");
		Assert.InRange(turret.eulerAngles.y, target, target + 10);
		// With smoothing off and the run stopped, moving the player to x 3.5, z 40 turns the
		// turret to a yaw of 0 in one step.
		g.Get<targetRotation>("Turret").smoothRotation = false;
		g.Runner.game = false;
		g.Do("wait 1.1");
		g.Player.position = new Vector3(3.5f, 0, 40);
		g.Do("wait 0.02");
		Assert.Equal(0, turret.eulerAngles.y, 1);
	}

	[Fact]
	public void CoinsSpinSixtyDegreesASecond()
	{
		var g = new Game().AirCoin().Do("wait 1");
		// One second at 60 degrees a second gives a yaw of 60.
		Assert.Equal(60, g.Find("Coin(Clone)").transform.eulerAngles.y, 0);
	}

	[Fact]
	public void TheChestOpensWithItsRewardAndClosesBehind()
	{
		// On level 1, running in lane -2 from z 10 reaches the chest. It opens with its reward
		// shown and closes 0.8 s later, the chest sound plays for each, and three coins are added.
		var g = new Game(setup: x => x.Level(1)).Click("Play").Place(-2, 10).Do("wait 0.8");
		Assert.Equal("chest", g.Clip("Chest"));
		Assert.True(g.Find("RewardCoins").active);
		g.Do("wait 0.8");
		Assert.Equal("chestClouse", g.Clip("Chest"));
		Assert.False(g.Find("RewardCoins").active);
		Assert.Equal(2, Engine.log.FindAll(l => l == "sound chest").Count);
		Assert.Equal(3, g.Get<money>("Player").lulz);
	}

	[Fact]
	public void DamageReceiverRegainsHpAndTellsTheControllerOfAPlayerKill()
	{
		// From 100, a hit of 30 leaves 70, and 2.1 s of regain brings it to 72.
		var g = new Game().Do("send Enemy Damage 30", "wait 2.1");
		Assert.Equal(72, g.Get<DamageReceiver>("Enemy").hp);
		// A killing headshot removes the body, spawns one dead effect and makes the NPC jump; a
		// DamageEnemy kill also removes the body but leaves the NPC running.
		g.Do("send Enemy Headshot 80", "wait 0.1");
		Assert.Null(g.Find("EnemyBody"));
		Assert.Equal(1, g.Count("DeadEffect(Clone)"));
		Assert.Equal("jump", g.Clip("NPC"));

		g = new Game().Do("send Enemy DamageEnemy 100", "wait 0.5");
		Assert.Null(g.Find("EnemyBody"));
		Assert.Equal("run", g.Clip("NPC"));

		// DubstepDamage kills at once whatever its amount, leaving hp untouched at 100.
		g = new Game().Do("send Enemy DubstepDamage 1", "wait 0.1");
		Assert.Null(g.Find("EnemyBody"));
		Assert.Equal(1, g.Count("DeadEffect(Clone)"));
		Assert.Equal(100, g.Get<DamageReceiver>("Enemy").hp);
	}

	[Fact]
	public void TheNpcJumpsAndFallsBackAndHidesItsFace()
	{
		// After a jump the NPC is up at 0.5 to 2.1 and a second later is back near the ground,
		// running. Game 1 hides its face and Game 0 shows it again.
		var g = new Game().Do("send NPC NPCJump", "wait 0.1");
		Assert.InRange(g.Find("NPC").transform.position.y, 0.5f, 2.1f);
		Assert.Equal("jump", g.Clip("NPC"));
		g.Do("wait 1");
		Assert.InRange(g.Find("NPC").transform.position.y, -0.2f, 0);
		Assert.Equal("run", g.Clip("NPC"));
		g.Do("send NPC Game 1");
		Assert.False(g.Find("Face").active);
		g.Do("send NPC Game 0");
		Assert.True(g.Find("Face").active);
	}

	[Fact]
	public void FpsControlMovesByItsSpeedEachPhysicsStep()
	{
		// The free camera moves 5 units a second on each axis from x 6, z 0: one second right and
		// forward gives 11 and 5, and half a second back gives 8.5 and 2.5.
		var g = new Game().Do("axis Horizontal 1", "axis Vertical 1", "wait 1");
		Transform cam = g.Find("FreeCam").transform;
		Assert.Equal(11, cam.position.x, 1);
		Assert.Equal(5, cam.position.z, 1);
		g.Do("axis Horizontal -1", "axis Vertical -1", "wait 0.5");
		Assert.Equal(8.5f, cam.position.x, 1);
		Assert.Equal(2.5f, cam.position.z, 1);
	}

	[Fact]
	public void ATouchSendsOnMouseDownToTheObjectHit()
	{
		// The touch hits an object with no OnMouseDown receiver, so the log shows the missing
		// receiver.
		new Game().Do("touch 400 300", "wait 0.1");
		Assert.True(Game.Logged("SendMessage OnMouseDown has no receiver!"));
	}

	[Fact]
	public void TheMagnetPickupSendsAdditionToThePlayerAndGoes()
	{
		// On level 0, lane -1 at z 33 runs into the magnet pickup, which turns the magnet on and
		// removes itself.
		var g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 0.5").Place(-1, 33).Do("wait 1");
		Assert.True(g.Find("Magnet").active);
		Assert.Null(g.Find("MagnetPickup"));
	}

	[Fact]
	public void ShadowsFollowTheSavedSetting()
	{
		var g = new Game();
		// Shadows are off by default and hard when the saved Shadow setting is 1.
		Assert.Equal(LightShadows.None, g.Get<Light>("Lamp").shadows);
		g = new Game(Game.Saved(("Shadow", 1)));
		Assert.Equal(LightShadows.Hard, g.Get<Light>("Lamp").shadows);
	}

	[Fact]
	public void LightFinderAndLampsFindTheLightAndThePlayer()
	{
		var g = new Game();
		// LightFinder keeps the Lamp's own light, and Lamps keeps the Player object.
		Assert.Same(g.Get<Light>("Lamp"), g.Get<LightFinder>("Lamp").test);
		Assert.Same(g.Find("Player"), g.Get<Lamps>("Lamp").Anon);
	}
}
