using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the host: its scene, its command reader and a data folder of its own.</summary>
public class Game
{
	public readonly Commands commands = new Commands();
	public readonly string data;

	public Game(string data = null, bool touch = false, Action<Game> setup = null)
	{
		this.data = data ?? Directory.CreateTempSubdirectory().FullName;
		Engine.Clear();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Screen.width = 800; Screen.height = 480; Screen.dpi = 160;
		Application.isEditor = !touch;
		Application.persistentDataPath = this.data;
		Scene.Build();
		setup?.Invoke(this);
		commands.Frame();
	}

	/// <summary>Saved values, written before a game starts.</summary>
	public static string Saved(params (string key, object value)[] values)
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		Application.persistentDataPath = dir;
		foreach (var (key, value) in values)
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetFloat(key, Convert.ToSingle(value));
		return dir;
	}

	public Game Do(params string[] lines) { foreach (var line in lines) commands.Run(line); return this; }
	public GameObject Find(string name) { return Engine.Find(name); }
	public T Get<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
	public int Count(string name) { return Engine.scene.Count(go => go.name == name); }
	public runner Runner { get { return Get<runner>("Player"); } }
	public runnerCont Cont { get { return Get<runnerCont>("GameController"); } }
	public Transform Player { get { return Find("Player").transform; } }
	public string Clip(string name) { return Find(name).animation.playing?.name; }
	public bool Shows(string text) { return Engine.screen.Any(d => d.text == text); }
	public Rect Drawn(string text) { return Engine.screen.First(d => d.text == text).rect; }
	public static bool Logged(string line) { return Engine.log.Contains(line); }

	public Game Click(string text)
	{
		Rect r = Drawn(text);
		return Do(FormattableString.Invariant($"click {r.x + r.width / 2} {r.y + r.height / 2}"));
	}

	/// <summary>Only this level block is spawned from now on; in setup, before the first frame spawns one.</summary>
	public Game Level(int block) { Cont.blocksGroup = new[] { Cont.blocksGroup[block] }; return this; }

	/// <summary>Has the controller place an air coin, with the player stopped out of its reach.</summary>
	public Game AirCoin()
	{
		Runner.game = false;
		Player.position = new Vector3(5, 0, 2);
		return Do("send GameController AirLulzAdd");
	}

	/// <summary>Puts the player in a lane at z, on the ground.</summary>
	public Game Place(int lane, float z)
	{
		Runner.posStat = lane;
		Player.position = new Vector3(lane, 0, z);
		return this;
	}
}
