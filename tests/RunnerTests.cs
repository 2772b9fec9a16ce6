/*
 * Checks the endless run end to end through the Game harness. Each test builds a fresh Game,
 * clicks Play, drives input, timed waits and sent messages as script steps, then asserts on the
 * runner, the player transform, animation clips and saved prefs. Tests that need a known layout
 * call Level in setup. Place(lane, z) puts the player where a given obstacle or coin is reached a
 * known time later. The expected positions rest on a start at z 2 and on lanes one unit apart,
 * from -2 to 2.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run itself and the rules it rests on.</summary>
public class RunnerTests
{
	[Fact]
	public void PlayStartsTheRunFromTheMenu()
	{
		var g = new Game();
		Assert.True(g.Shows("Play"));
		Assert.False(g.Shows("coinPanel"));
		// A tenth of a second after the click the run is live: speed starts at 5, the run clip and
		// the first music track play, and the run's coin count starts at 0.
		g.Click("Play").Do("wait 0.1");
		Assert.True(g.Shows("coinPanel"));
		Assert.Equal(5, g.Runner.speed, 1);
		Assert.Equal("run", g.Clip("Player"));
		Assert.True(Game.Logged("sound Track 1"));
		Assert.Equal(0, g.Get<money>("Player").lulz);
		Assert.False(g.Shows("Play"));
	}

	[Fact]
	public void RunningMovesForwardFasterUpToEight()
	{
		// From the start at z 2, two seconds at about 5 units a second gives z near 12, while
		// speed has only crept up by 0.05 to 0.15.
		var g = new Game().Click("Play").Do("wait 2");
		Assert.InRange(g.Player.position.z, 12, 12.5f);
		Assert.InRange(g.Runner.speed, 5.05f, 5.15f);
		// The distance score lags the player: for z 12.2, rounding gives 12, so the point must be
		// 9 or 10.
		Assert.InRange(g.Cont.point, Mathf.Round(g.Player.position.z) - 3, Mathf.Round(g.Player.position.z) - 2);
		Assert.True(g.Shows(g.Cont.point.ToString()));
		// Engine pitch tracks speed at a factor of 0.6, so speed 5.1 gives a pitch of about 3.06.
		Assert.Equal(g.Runner.speed * 0.6f, g.Find("Player").audio.pitch, 2);
		// A large boost drives speed to its cap within half a second, and the next half second
		// must not raise it, so the cap lies between 8 and 9.
		g.Runner.boost = 50;
		g.Do("wait 0.5");
		float top = g.Runner.speed;
		g.Do("wait 0.5");
		Assert.InRange(top, 8, 9);
		Assert.Equal(top, g.Runner.speed);
	}

	[Fact]
	public void HorizontalMovesOneLaneAPressWithinTheFiveLanes()
	{
		// Holding the axis moves only one lane, so after 0.6 s the player is in lane 1 at x 1
		// rather than further out.
		var g = new Game().Click("Play").Do("axis Horizontal 1", "wait 0.6");
		Assert.Equal(1, g.Runner.posStat);
		Assert.Equal(1, g.Player.position.x);
		// The axis must return to 0 before the next press counts; the second press from lane 1
		// reaches lane 2, and the third is stopped at the outer lane.
		g.Do("axis Horizontal 0", "wait 0.1", "axis Horizontal 1", "wait 0.4", "axis Horizontal 0", "wait 0.1", "axis Horizontal 1", "wait 0.4");
		Assert.Equal(2, g.Runner.posStat);
		Assert.Equal(2, g.Player.position.x);
		// At the left edge a left press leaves the lane unchanged.
		g.Runner.posStat = -2;
		g.Do("axis Horizontal -1", "wait 0.6");
		Assert.Equal(-2, g.Runner.posStat);
	}

	[Fact]
	public void TheJoystickDrivesTheLanesOnTouch()
	{
		// A touch followed by a 60 pixel drag to the right acts like one right press, and lifting
		// the finger must not move the runner back.
		var g = new Game(touch: true).Click("Play").Do("touch 400 300", "wait 0.1", "move 460 300", "wait 0.2");
		Assert.Equal(1, g.Runner.posStat);
		g.Do("lift", "wait 0.5");
		Assert.Equal(1, g.Runner.posStat);
	}

	[Fact]
	public void VerticalUpJumpsAndDownRolls()
	{
		// After a second of running, an up press leaves the ground, and the airborne player shows
		// the fall clip.
		var g = new Game().Click("Play").Do("wait 1", "axis Vertical 1", "wait 0.1", "axis Vertical 0");
		Assert.InRange(g.Player.position.y, 0.3f, 1);
		Assert.Equal("fall", g.Clip("Player"));
		// A down press on the ground rolls: the belly collider is off during the roll and back on,
		// with the run clip, within a second.
		g.Do("wait 1.5", "axis Vertical -1", "wait 0.1", "axis Vertical 0");
		Assert.Equal(0, g.Player.position.y, 2);
		Assert.Equal("rollRun", g.Clip("Player"));
		Assert.False(g.Runner.belly.enabled);
		g.Do("wait 1");
		Assert.True(g.Runner.belly.enabled);
		Assert.Equal("run", g.Clip("Player"));
	}

	[Fact]
	public void TheHipOnARoadCatchesAndEndsASlowRun()
	{
		// Level 0 with the player in lane 1 at z 30 runs into a hip at speed 8 within 0.6 s; the
		// catch holds for about a second, then the run goes on at a reduced speed of 4.5 to 7.
		var g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 0.5").Place(1, 30);
		g.Runner.speed = 8;
		g.Do("wait 0.6");
		Assert.True(g.Runner.catchAnon);
		Assert.Equal("catch", g.Clip("Player"));
		g.Do("wait 1");
		Assert.True(g.Runner.game);
		Assert.False(g.Runner.catchAnon);
		Assert.InRange(g.Runner.speed, 4.5f, 7);
		// A second catch at the same place ends the run with the full catch clip.
		g.Place(1, 30).Do("wait 1");
		Assert.False(g.Runner.game);
		Assert.Equal("catchFull", g.Clip("Player"));
	}

	[Fact]
	public void TheBellyOnALowRoadClings()
	{
		// On level 1 in lane -1 the belly clings instead: no catch state starts, but speed still
		// drops below 8.
		var g = new Game(setup: x => x.Level(1)).Click("Play").Do("wait 0.5").Place(-1, 30);
		g.Runner.speed = 8;
		g.Do("wait 0.6");
		Assert.Equal("clungRun", g.Clip("Player"));
		Assert.False(g.Runner.catchAnon);
		Assert.InRange(g.Runner.speed, 4.5f, 7.9f);
	}

	[Fact]
	public void FencesFallsAndKillEndTheRun()
	{
		// Three separate ends are checked: a fence on level 0 in lane -2 near z 20, a drop to y
		// -6, and a Kill message.
		var g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 0.5").Place(-2, 20).Do("wait 0.6");
		Assert.False(g.Runner.game);
		g = new Game().Click("Play").Do("wait 0.5");
		g.Player.position = new Vector3(0, -6, 5);
		g.Do("wait 0.1");
		Assert.False(g.Runner.game);
		g = new Game().Click("Play").Do("wait 0.5", "send Player Kill", "wait 0.1");
		Assert.False(g.Runner.game);
	}

	[Fact]
	public void TheShieldStopsGameOverButNotAFall()
	{
		// With 150 of shield, GameOver and Kill are both absorbed and no catch starts, yet a fall
		// to y -6 still ends the run.
		var g = new Game().Click("Play").Do("wait 0.5", "send GameController ProtectAdd 150", "send Player GameOver", "send Player Kill", "wait 0.5");
		Assert.True(g.Runner.game);
		Assert.False(g.Runner.catchAnon);
		g.Player.position = new Vector3(0, -6, 5);
		g.Do("wait 0.1");
		Assert.False(g.Runner.game);
	}

	[Fact]
	public void NewBlocksAreSpawnedAheadAndOnlyTwoStay()
	{
		var g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 0.5");
		// Blocks sit 26 apart: after 5.7 s more a second Block1 stands at 52, only those two
		// remain, and the start block is gone.
		Assert.Equal(26, g.Find("Block1(Clone)").transform.position.z);
		g.Do("wait 5.7");
		Assert.Equal(new float[] { 26, 52 }, Engine.scene.Where(o => o.name == "Block1(Clone)").Select(o => o.transform.position.z));
		Assert.Null(g.Find("StartBlock(Clone)"));
	}

	[Fact]
	public void CoinsCountAndCountDoubleAboveSevenAndAHalf()
	{
		// Running 4.5 s through level 0 collects three coins.
		var g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 4.5");
		Assert.Equal(3, g.Get<money>("Player").lulz);
		Assert.True(Game.Logged("sound coin"));
		// The same three coins count once each when reached from z 12 at speed 7.5 with boost off,
		// but double from z 10 at speed 8, giving 6, and the 2X mark is then drawn near x 5.
		g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 0.5").Place(0, 12);
		g.Runner.speed = 7.5f;
		g.Runner.boost = 0;
		g.Do("wait 1.2");
		Assert.Equal(3, g.Get<money>("Player").lulz);
		g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 0.5").Place(0, 10);
		g.Runner.speed = 8;
		g.Do("wait 1.5");
		Assert.Equal(6, g.Get<money>("Player").lulz);
		Assert.Equal(5, g.Drawn("2X").x, 1);
	}

	[Fact]
	public void AirCoinsArePlacedAndReplaced()
	{
		// AirCoin places one coin at z 2 with x from -2 to 1. AirLulzDestroy removes it and spawns
		// one replacement, so the count stays 1, and the old object compares false once destroyed.
		var g = new Game().AirCoin().Do("wait 0.1");
		GameObject first = g.Find("Coin(Clone)");
		Assert.Equal(2, first.transform.position.z);
		Assert.InRange(first.transform.position.x, -2, 1);
		g.Do("send GameController AirLulzDestroy 1", "wait 0.1");
		Assert.Equal(1, g.Count("Coin(Clone)"));
		Assert.False(first);
	}

	[Fact]
	public void HoldingFireSpendsAShieldThatLastsAHundredAndFifty()
	{
		// Holding Fire1 for half a second is too short. A full second spends one of the two saved
		// shields, writes the new count of 1 to PlayerPrefs.txt and shows the shield.
		var g = new Game(Game.Saved(("amountProtective", 2))).Click("Play").Do("press Fire1", "wait 0.5", "release Fire1", "wait 0.1");
		Assert.False(g.Find("Shield").active);
		g.Do("press Fire1", "wait 1", "release Fire1");
		Assert.Equal(1, g.Runner.additionGroup[1].additionInt);
		Assert.Contains("amountProtective\tint\t1", File.ReadAllLines(Path.Combine(g.data, "PlayerPrefs.txt")));
		Assert.True(g.Find("Shield").active);
		// The shield is measured from where its Protect object spawned: 149 units on it is still
		// active, and 0.4 s later, about 2 units past 150, it and its object are gone.
		float start = g.Find("Protect(Clone)").transform.position.z;
		g.Player.position = new Vector3(0, 0, start + 149);
		g.Do("wait 0.1");
		Assert.True(g.Runner.additionGroup[1].additionStat);
		g.Do("wait 0.4");
		Assert.False(g.Runner.additionGroup[1].additionStat);
		Assert.False(g.Find("Shield").active);
		Assert.Equal(0, g.Count("Protect(Clone)"));
	}

	[Fact]
	public void FourQuickTapsSpendAShieldOnTouch()
	{
		var g = new Game(Game.Saved(("amountProtective", 1)), touch: true).Click("Play");
		// Four taps of 0.1 s each spend the only saved shield, leaving 0 in stock and the shield
		// active.
		for (int i = 0; i < 4; i++) g.Do("touch 400 300", "wait 0.05", "lift", "wait 0.05");
		Assert.Equal(0, g.Runner.additionGroup[1].additionInt);
		Assert.True(g.Runner.additionGroup[1].additionStat);
	}

	[Fact]
	public void TheMagnetPullsCoinsForItsTimeAndStopsAtGameOver()
	{
		// In lane 2 at z 4, Addition 2 turns the magnet on. Over 4.5 s it gathers three coins
		// while the player stays at x 2, and it is off by about 5.2 s.
		var g = new Game(setup: x => x.Level(0)).Click("Play").Do("wait 0.1").Place(2, 4).Do("send Player Addition 2", "wait 0.1");
		Assert.True(g.Find("Magnet").active);
		Assert.Equal("magnetRun", g.Clip("Player"));
		g.Do("wait 4.5");
		Assert.Equal(3, g.Get<money>("Player").lulz);
		Assert.Equal(2, g.Player.position.x);
		g.Do("wait 0.6");
		Assert.False(g.Find("Magnet").active);
		Assert.False(g.Runner.additionGroup[2].additionStat);
		Assert.False(g.Cont.addition);
		// GameOver switches a fresh magnet off at once.
		g.Do("send Player Addition 2", "wait 0.1", "send Player GameOver");
		Assert.False(g.Find("Magnet").active);
	}

	[Fact]
	public void GameOverMenuBanksTheRunAndSavesTheRecord()
	{
		// Saved coins of 10 plus 7 from the run give 17 after Menu. The beaten record is shown and
		// stored, and the player returns to z 2 at rest with the start block back.
		var g = new Game(Game.Saved(("lulz", 10))).Click("Play").Do("wait 1");
		g.Get<money>("Player").lulz = 7;
		g.Do("send Player GameOver", "wait 5");
		Assert.True(g.Shows("New record!"));
		int point = g.Cont.point;
		g.Click("Menu").Do("wait 1.5");
		Assert.Equal(point, PlayerPrefs.GetInt("record"));
		Assert.Equal(17, PlayerPrefs.GetInt("lulz"));
		Assert.Equal(2, g.Player.position.z, 1);
		Assert.Equal(0, g.Runner.speed);
		Assert.True(g.Shows("Play"));
		Assert.NotNull(g.Find("StartBlock(Clone)"));
		Assert.False(g.Find("RecordMarker").active);
		// A new run after Menu starts on the ground.
		g.Click("Play").Do("wait 2");
		Assert.True(g.Runner.game);
		Assert.Equal(0, g.Player.position.y, 2);

		// A saved record of 120 puts the marker at z 122, two ahead to match the start at z 2.
		// After a run reaching z 132 the marker moves to 132 and stays visible.
		g = new Game(Game.Saved(("record", 120))).Click("Play").Do("send Player GameOver", "wait 5");
		Assert.True(g.Shows("Record: 120 m"));
		Assert.Equal(122, g.Find("RecordMarker").transform.position.z);
		g.Player.position = new Vector3(0, 0, 132);
		g.Do("wait 0.1").Click("Menu").Do("wait 1.5");
		Assert.Equal(132, g.Find("RecordMarker").transform.position.z);
		Assert.True(g.Find("RecordMarker").active);
	}

	[Fact]
	public void ReviveShowsTheAdvertAndResumesWithAShield()
	{
		// After GameOver, Revive shows the advert and lifts the player to y 1 to 5. About 2 s
		// later the run resumes at speed 5 with the shield on, and blocks keep spawning. A second
		// end after the revive offers Menu but not Revive.
		var g = new Game().Click("Play").Do("wait 4.9", "send Player GameOver", "wait 5").Click("Revive").Do("wait 1");
		Assert.True(Game.Logged("advert shown"));
		Assert.InRange(g.Player.position.y, 1, 5);
		g.Do("wait 1.1");
		Assert.True(g.Runner.game);
		Assert.Equal(5, g.Runner.speed, 1);
		Assert.True(g.Find("Shield").active);
		g.Do("wait 4");
		Assert.Equal(0, g.Player.position.y, 2);
		Assert.Contains(Engine.scene, o => o.name.StartsWith("Block") && o.transform.position.z == 52);
		g.Player.position = new Vector3(0, -6, 50);
		g.Do("wait 5");
		Assert.True(g.Shows("Menu"));
		Assert.False(g.Shows("Revive"));
	}
}
