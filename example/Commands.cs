/*
 * Turns each line the host types into engine input or a printout of the scene, and advances the
 * game in frames of 1/rate seconds, 0.02 s at the starting rate of 50. Frame runs every frame, and
 * right after a frame that asked for a level load it empties the scene, builds it again and runs
 * one more frame. Commands that only queue input (axis, press, release, touch, move, lift) run no
 * frame, so their effect appears at the next wait, click or type.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads the host's typed commands, one a line, and runs the frames they ask for.
/// </summary>
public class Commands
{
	float rate = 50;

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>Runs one frame of 1/rate seconds; a LoadLevel builds the scene afresh after it.</summary>
	public void Frame()
	{
		Engine.Frame(1 / rate);
		if (!Engine.loadLevel) return;
		Engine.Clear();
		Scene.Build();
		Engine.Frame(1 / rate);
	}

	/// <summary>Carries out one command line; false once the game has quit.</summary>
	public bool Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		GameObject target = w.Length > 1 ? Engine.Find(w[1]) : null;
		switch (w[0])
		{
			case "wait":
				// At rate 50, wait 0.5 gives 25 frames; a wait under half a frame rounds to none,
				// and the loop stops early once the game quits.
				for (int i = (int)Math.Round(Number(w[1]) * rate); i > 0 && !Engine.quit; i--) Frame();
				break;
			case "rate": rate = Number(w[1]); break;
			// The first frame's OnGUI can take the click before Engine.Frame clears it; the second
			// frame draws the screen again after whatever the click changed.
			case "click": Engine.Click(Number(w[1]), Number(w[2])); Frame(); Frame(); break;
			// Takes all the text after the first "type" in the line, so spaces inside the typed
			// text are kept.
			case "type": Engine.Type(line.Substring(line.IndexOf("type", StringComparison.Ordinal) + 4).Trim()); Frame(); Frame(); break;
			case "axis": Engine.SetAxis(w[1], Number(w[2])); break;
			case "press": Engine.Press(w[1]); break;
			case "release": Engine.Release(w[1]); break;
			case "touch":
			case "move": Engine.Touch(Number(w[1]), Number(w[2])); break;
			case "lift": Engine.Lift(); break;
			case "screen": foreach (var drawn in Engine.screen) Console.WriteLine(drawn); break;
			case "send":
				if (target == null) Console.WriteLine("no object " + w[1]);
				else if (w.Length > 3) target.SendMessage(w[2], float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? (object)v : w[3]);
				else target.SendMessage(w[2]);
				break;
			case "look":
				if (target == null) { Console.WriteLine("no object " + w[1]); break; }
				Animation animation = target.animation;
				Console.WriteLine(target.name + (target.active ? "" : " (inactive)") + " position " + target.transform.position + " rotation " + target.transform.eulerAngles
					+ (animation != null && animation.playing != null ? " clip " + animation.playing.name : ""));
				break;
			default: Console.WriteLine("unknown command " + w[0]); break;
		}
		return !Engine.quit;
	}
}
