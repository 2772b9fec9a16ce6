/*
 * Each test starts a fresh Game, drives it through menu clicks and commands, and checks the
 * controller and player scripts, PlayerPrefs, files in the data folder, the engine log and the
 * drawn screen. Saved state is set up by Game.Saved, which writes PlayerPrefs into a new temporary
 * folder; that folder is then passed to the Game constructor so the start reads it back.
 * PlayerPrefs, AudioListener, RenderSettings and QualitySettings are static and shared between
 * Game instances. Because of this, a test that builds a second Game sees what the first one saved
 * only when it reuses the same data folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menus, saved state and quality, and their rules.</summary>
public class MenuTests
{
	[Fact]
	public void AShieldCostsMoreThanFiveHundredCoins()
	{
		// With 501 coins, the 500-coin shield leaves 1 coin. It lands in additionGroup[1] and is
		// persisted as amountProtective, with the coins saved as well.
		var g = new Game(Game.Saved(("lulz", 501))).Click("Shop").Click("Buy shield (500)");
		Assert.Equal(1, g.Cont.lulz);
		Assert.Equal(1, g.Runner.additionGroup[1].additionInt);
		Assert.Equal(1, PlayerPrefs.GetInt("amountProtective"));
		Assert.Equal(1, PlayerPrefs.GetInt("lulz"));
		Assert.True(Game.Logged("sound success"));
		// Exactly 500 is not enough, because the price has to be exceeded. The failed purchase
		// logs the fail sound and offers the advert button.
		g = new Game(Game.Saved(("lulz", 500))).Click("Shop").Click("Buy shield (500)");
		Assert.Equal(500, g.Cont.lulz);
		Assert.Equal(0, PlayerPrefs.GetInt("amountProtective"));
		Assert.True(Game.Logged("sound fail"));
		Assert.True(g.Shows("adButton"));
	}

	[Fact]
	public void TheMagnetUpgradeDoublesItsPriceUpToThirtySeconds()
	{
		// 1001 coins pays the first 1000-coin upgrade, leaving 1 coin and raising magnetTime from
		// 5 to 10.
		var g = new Game(Game.Saved(("lulz", 1001))).Click("Shop").Click("Magnet");
		Assert.True(g.Shows("Magnet time: 5 + 5"));
		g.Click("Upgrade for 1000 coins");
		Assert.Equal(10, PlayerPrefs.GetFloat("magnetTime"));
		Assert.Equal(1, PlayerPrefs.GetInt("lulz"));
		// The short wait lets the menu draw again so that it shows the new price.
		g.Do("wait 0.1");
		Assert.True(g.Shows("Upgrade for 2000 coins"));
		// The price doubles with each 5 seconds of magnet time: 10 gives 2000, 15 gives 4000, 20
		// gives 8000 and 25 gives 16000. additionFloat is set directly to skip paying for each
		// step.
		foreach (var (time, price) in new[] { (15, 4000), (20, 8000), (25, 16000) })
		{
			g.Runner.additionGroup[2].additionFloat = time;
			g.Do("wait 0.1");
			Assert.True(g.Shows("Upgrade for " + price + " coins"));
		}
		// At 30 seconds the magnet is at its cap, so neither the time line nor any Upgrade button
		// is drawn.
		g.Runner.additionGroup[2].additionFloat = 30;
		g.Do("wait 0.1");
		Assert.False(g.Shows("Magnet time: 30 + 5"));
		Assert.DoesNotContain(Engine.screen, d => d.text.StartsWith("Upgrade"));
	}

	[Fact]
	public void TheAdvertScreenGivesAHundredCoins()
	{
		// A fresh game has 0 coins, so the shield purchase fails and shows adButton. Clicking it
		// shows the advert stub's log line and grants 100 coins, which are saved at once.
		var g = new Game().Click("Shop").Click("Buy shield (500)").Click("adButton");
		Assert.True(Game.Logged("advert shown"));
		Assert.Equal(100, g.Cont.lulz);
		Assert.Equal(100, PlayerPrefs.GetInt("lulz"));
		g.Click("Back");
		Assert.True(g.Shows("Play"));
	}

	static string Png(Game g)
	{
		// A blank 2x3 PNG in the game's own data folder, given as a file URL. The WWW stub reads
		// such a URL from disk instead of downloading it.
		string file = Path.Combine(g.data, "download.png");
		File.WriteAllBytes(file, new Texture2D(2, 3).EncodeToPNG());
		return "file://" + file;
	}

	[Fact]
	public void InstallingASkinChargesAndSavesItInSlotOne()
	{
		var g = new Game(Game.Saved(("lulz", 2500)));
		string url = Png(g);
		// The wait gives the download time to complete before it is checked. A body texture 2
		// pixels wide proves the downloaded image was applied.
		g.Click("Custom skin").Do("type " + url).Click("Install (1000 coin)").Do("wait 0.1");
		Assert.Equal(2, g.Runner.body[0].material.mainTexture.width);
		Assert.Equal(1500, PlayerPrefs.GetInt("lulz"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentSkin"));
		Assert.True(File.Exists(Path.Combine(g.data, "CustomSkin1.png")));
		// The second install goes into slot 2 and takes coins from 1500 to 500. The third install,
		// with only 500 left, fails like the shield purchase does.
		g.Do("type " + url).Click("Install (1000 coin)").Do("wait 0.1");
		Assert.True(File.Exists(Path.Combine(g.data, "CustomSkin2.png")));
		Assert.Equal(500, g.Cont.lulz);
		g.Do("type " + url).Click("Install (1000 coin)").Do("wait 0.1");
		Assert.Equal(500, g.Cont.lulz);
		Assert.True(Game.Logged("sound fail"));
		Assert.True(g.Shows("adButton"));
	}

	[Fact]
	public void AFailedSkinDownloadChargesNothing()
	{
		// The missing file makes the download fail. No coins are taken, the body keeps its
		// built-in texture named skin, and the Install button stays on screen.
		var g = new Game(Game.Saved(("lulz", 1500))).Click("Custom skin").Do("type file:///no/such/skin.png").Click("Install (1000 coin)").Do("wait 0.1");
		Assert.Equal(1500, g.Cont.lulz);
		Assert.Equal("skin", g.Runner.body[0].material.mainTexture.name);
		Assert.False(File.Exists(Path.Combine(g.data, "CustomSkin1.png")));
		Assert.True(g.Shows("Install (1000 coin)"));
	}

	[Fact]
	public void TransparencyResetAndOldSkins()
	{
		string dir = Game.Saved();
		File.WriteAllBytes(Path.Combine(dir, "CustomSkin1.png"), new Texture2D(4, 4).EncodeToPNG());
		// The saved folder already holds a 4x4 CustomSkin1.png for Old Skins to install. The
		// transparency toggle switches the body shader and saves 1.
		var g = new Game(dir).Click("Custom skin").Click("Transparency: False");
		Assert.Equal("Transparent/Diffuse", g.Runner.body[0].material.shader.name);
		Assert.Equal(1, PlayerPrefs.GetInt("transparency"));
		g.Click("Old Skins").Click("Install");
		Assert.Equal(4, g.Runner.body[0].material.mainTexture.width);
		Assert.True(g.Shows("Installed"));
		// Reset returns the built-in texture and the Diffuse shader and clears currentSkin to 0.
		g.Click("Back").Click("Reset");
		Assert.Equal("skin", g.Runner.body[0].material.mainTexture.name);
		Assert.Equal("Diffuse", g.Runner.body[0].material.shader.name);
		Assert.Equal(0, PlayerPrefs.GetInt("currentSkin"));
		g.Click("Custom skin").Click("Old Skins").Click("Del");
		Assert.False(File.Exists(Path.Combine(dir, "CustomSkin1.png")));
		g.Do("wait 0.1");
		// After slot 1 is deleted, the Old Skins list shows Null for 5 entries.
		Assert.Equal(5, Engine.screen.FindAll(d => d.text == "Null").Count);
	}

	[Fact]
	public void MusicPicksATrackAndLinksToTheSongs()
	{
		var g = new Game().Click("Music");
		Assert.True(g.Shows("All trademarks mentioned herein belong to their respective owners."));
		// Track 2 is saved as musicSelect 1, counting from 0, and picking a track leaves the
		// volume at 1.
		g.Click("Track 2");
		Assert.Equal("Track 2", g.Find("Player").audio.clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt("musicSelect"));
		Assert.Equal(1, AudioListener.volume);
		g.Click("Buy songs");
		Assert.Contains(Engine.log, l => l.StartsWith("OpenURL https://play.google.com/store/music"));
		g.Click("Back");
		Assert.True(g.Shows("Play"));
	}

	[Fact]
	public void SettingsSoundOptimizationAboutAndRestart()
	{
		// The label shows the current state, so clicking Sound ON mutes the game, saves volume 0
		// and relabels the button Sound OFF.
		var g = new Game().Click("Settings").Click("Sound ON");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetFloat("volume"));
		g.Click("Sound OFF");
		Assert.Equal(1, PlayerPrefs.GetFloat("volume"));
		// The optimization mode cycles 0 to 1 to 2 and back to 0, and it is saved on each click.
		// Its help text gains the fog line from mode 1 onward.
		g.Click("Optimization: 0");
		Assert.Equal(1, PlayerPrefs.GetInt("optimizationCont"));
		Assert.True(g.Shows("1. the view distance and fog"));
		Assert.False(g.Shows("4. fog is turned off"));
		g.Click("Optimization: 1");
		Assert.True(g.Shows("4. fog is turned off"));
		g.Click("Optimization: 2");
		Assert.Equal(0, PlayerPrefs.GetInt("optimizationCont"));
		g.Click("About").Click("Twitter").Click("VK");
		Assert.True(Game.Logged("OpenURL https://twitter.com/exampleuser"));
		Assert.True(Game.Logged("OpenURL https://vk.com/example_lab"));
		Assert.True(g.Shows("All trademarks mentioned herein belong to their respective owners."));
		GameObject player = g.Find("Player");
		// Restart rebuilds the scene, so Find returns a new Player object, and the main menu comes
		// back.
		g.Click("Back").Click("Restart");
		Assert.NotSame(player, g.Find("Player"));
		Assert.True(g.Shows("Play"));
	}

	[Fact]
	public void RateAndExitFromTheMainMenu()
	{
		var g = new Game().Click("Rate Google Play, bro :3");
		Assert.True(Game.Logged("OpenURL market://details?id=com.example.MineRunner"));
		g.Click("Exit");
		// After Exit the command reader refuses to run any more commands.
		Assert.False(g.commands.Run("wait 1"));
	}

	[Fact]
	public void AStartReadsWhatWasSaved()
	{
		// Every saved key is set to a value other than its default, so each assertion below proves
		// the start actually read that key.
		string dir = Game.Saved(("volume", 1f), ("musicSelect", 1), ("amountProtective", 3), ("magnetTime", 15f), ("transparency", 1),
			("record", 50), ("lulz", 42), ("optimizationCont", 2), ("currentSkin", 1));
		File.WriteAllBytes(Path.Combine(dir, "CustomSkin1.png"), new Texture2D(4, 4).EncodeToPNG());
		var g = new Game(dir);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("Track 2", g.Find("Player").audio.clip.name);
		Assert.Equal(3, g.Runner.additionGroup[1].additionInt);
		Assert.Equal(15, g.Runner.additionGroup[2].additionFloat);
		Assert.True(g.Runner.skinLoad[1]);
		Assert.Equal(4, g.Runner.body[0].material.mainTexture.width);
		Assert.Equal("Transparent/Diffuse", g.Runner.body[0].material.shader.name);
		Assert.Equal(50, g.Cont.record);
		Assert.Equal(42, g.Cont.lulz);
		Assert.Equal(2, g.Cont.optimizationCont);

		// In a fresh folder the magnet time is the default 5. Muting and then starting again in
		// the same folder shows the volume being read back, and magnetTime reads 5 because a start
		// writes the default.
		g = new Game();
		Assert.Equal(5, g.Runner.additionGroup[2].additionFloat);
		Assert.Equal(1, AudioListener.volume);
		g.Click("Settings").Click("Sound ON");
		new Game(g.data);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(5, PlayerPrefs.GetFloat("magnetTime"));
	}

	[Fact]
	public void RussianSystemsGetTheRussianTexts()
	{
		string lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			// A Ukrainian locale also gets the Russian texts. The finally block restores LANG so
			// the next Game shows English again.
			Environment.SetEnvironmentVariable("LANG", "uk_UA.UTF-8");
			Assert.True(new Game().Shows("Играть"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("LANG", lang);
		}
		Assert.True(new Game().Shows("Play"));
	}

	[Fact]
	public void SlowFramesRaiseTheOptimizationLevelAsFarAsTheModeAllows()
	{
		// At rate 10 the frames are slow, so the level climbs over time: 2 at 14 seconds, 3 at 20,
		// and 5 by 42. Level 3 sets the ambient light to optC and turns antialiasing off, and
		// level 5 turns fog off.
		var g = new Game(Game.Saved(("optimizationCont", 2))).Do("rate 10", "wait 14");
		Assert.Equal(2, g.Cont.optimization);
		g.Do("wait 6");
		Assert.Equal(3, g.Cont.optimization);
		Assert.Equal(g.Cont.optC, RenderSettings.ambientLight);
		Assert.Equal(0, QualitySettings.antiAliasing);
		g.Do("wait 22");
		Assert.Equal(5, g.Cont.optimization);
		Assert.False(RenderSettings.fog);

		// Mode 1 stops the climb at level 3, and mode 0, the default, keeps level 0 however slow
		// the frames are.
		g = new Game(Game.Saved(("optimizationCont", 1))).Do("rate 10", "wait 35");
		Assert.Equal(3, g.Cont.optimization);
		g = new Game().Do("rate 10", "wait 8");
		Assert.Equal(0, g.Cont.optimization);
	}

	[Fact]
	public void FastFramesLowerTheLevelAndTheFogEases()
	{
		var g = new Game();
		// At the default frame rate, level 2 drops to 1 within 7.5 seconds and antialiasing comes
		// back at 2. The fog end then grows by about 3 per second.
		g.Cont.optimization = 2;
		g.Do("wait 7.5");
		Assert.Equal(1, g.Cont.optimization);
		Assert.Equal(2, QualitySettings.antiAliasing);
		float fog = RenderSettings.fogEndDistance;
		g.Do("wait 1");
		Assert.Equal(fog + 3, RenderSettings.fogEndDistance, 1);
		g.Do("wait 6");
		// At level 0 the fog end settles near 24 and the camera's far clip plane near 30.
		Assert.Equal(0, g.Cont.optimization);
		Assert.Equal(24, RenderSettings.fogEndDistance, 0);
		Assert.Equal(30, Camera.main.farClipPlane, 0);
	}

	[Fact]
	public void DevFunctionShowsFpsAndLevel()
	{
		var g = new Game();
		g.Cont.devFunction = true;
		// The default frame rate reads 50 against the displayed limit of 45.
		g.Click("Play").Do("wait 1.5");
		Assert.True(g.Shows("FPS (limit:45): 50"));
		Assert.True(g.Shows("Optimization Level: 0"));
	}

	[Fact]
	public void ShopMovesTheCameraToTheShopView()
	{
		// After 1.1 seconds the camera's move has finished, so its local position equals the shop
		// view exactly.
		var g = new Game().Do("send GameController Shop", "wait 1.1");
		Vector3 p = g.Find("MainCamera").transform.localPosition;
		Assert.Equal((1.2f, -2.8f, -3.8f), (p.x, p.y, p.z));
	}
}
