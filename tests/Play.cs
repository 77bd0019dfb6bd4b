using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the player as a user would, from a fresh process state and an empty save folder.</summary>
public static class Play
{
	/// <summary>Starts the player at a scene with new singletons; a save file's lines may be given.</summary>
	public static void Fresh(string scene = "0_main_menu", string settings = null)
	{
		foreach (Type t in new[] { typeof(DataManager), typeof(DataStorage), typeof(SoundStorage) })
			t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		string config = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "td-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
		if (settings != null) File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "settings"), settings);
		Player.Start(scene);
	}

	/// <summary>A save file's lines: progress up to a bastion, with the stars of each level.</summary>
	public static string Save(int topBastion, string stars = "00000000000000000000")
	{
		return "topBastion=" + topBastion + "\nseason=0\nlevel=0\nlevelStars=" + stars + "\n";
	}

	/// <summary>The object of that name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		return Host.Objects.Where(g => g.name == name).OrderByDescending(g => g.activeInHierarchy).FirstOrDefault();
	}

	public static string SaveFile
	{
		get { return File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "settings")); }
	}

	public static void Wait(float seconds) { Player.Wait(seconds); }

	public static void Click(string name) { Assert.True(Player.Click(name), "nothing clickable named " + name); }

	public static string Look() { return Player.Look(); }

	/// <summary>The screen's lines, for texts that must stand alone on a line.</summary>
	public static string[] Lines() { return Player.Look().Split('\n'); }
}

/// <summary>Watches the console for the test's length: an exception or error printed by the engine fails the test.</summary>
public class ConsoleWatch : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	public ConsoleWatch() { Console.SetOut(log); }

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.DoesNotContain("Error:", log.ToString());
	}
}
