// The start: does the Unity player's part (scenes, frames, clicks, the screen) for the game's
// scripts, driven by typed commands (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	public const float FrameStep = 1f / 30f;

	/// <summary>Registers the scenes the Unity project holds and loads the first one.</summary>
	public static void Start(string scene)
	{
		Host.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		Host.RegisterScene("0_main_menu", MenuScene.Build);
		Host.RegisterScene("1_story", LevelScene.BuildStory);
		Host.RegisterScene("2_survival", LevelScene.BuildSurvival);
		Host.RegisterScene("examples", ExamplesScene.Build);
		Host.LoadScene(scene);
	}

	public static void Wait(float seconds)
	{
		Host.Run(seconds, FrameStep);
	}

	static bool Clickable(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		Collider2D c2 = go.GetComponent<Collider2D>();
		return (c != null && c.enabled) || (c2 != null && c2.enabled);
	}

	public static IEnumerable<GameObject> ClickTargets()
	{
		return Host.Objects.Where(Clickable);
	}

	/// <summary>Sends OnMouseDown and OnClick to the clickable object of that name (else the first whose name starts with it).</summary>
	public static bool Click(string name)
	{
		List<GameObject> targets = ClickTargets().ToList();
		GameObject go = targets.FirstOrDefault(g => g.name == name) ?? targets.FirstOrDefault(g => g.name.StartsWith(name));
		if (go == null) return false;
		go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		if (go != null) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>The screen: every active TextMesh (red or green marked), GUI box of the last frame and sprite the game set, then what takes a click.</summary>
	public static string Look()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy))
		{
			TextMesh tm = go.GetComponent<TextMesh>();
			if (tm != null && !string.IsNullOrEmpty(tm.text) && tm.color.a > 0.01f)
				sb.AppendLine(tm.text.Replace("\n", " ") + (tm.color == Color.red ? " (red)" : tm.color == Color.green ? " (green)" : ""));
		}
		foreach (string text in Host.GuiDrawn) sb.AppendLine(text);
		// Sprites the game set: the scenes name each blank sprite after its object.
		var shown = Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<SpriteRenderer>())
			.Where(sr => sr != null && sr.sprite != null && sr.color.a > 0.01f && !sr.gameObject.name.StartsWith(sr.sprite.name));
		foreach (var parent in shown.GroupBy(sr => sr.transform.parent ?? sr.transform))
			sb.AppendLine(parent.Key.name + ": " + string.Join(" ", parent.Select(sr => sr.sprite.name)));
		sb.AppendLine("clickable: " + string.Join(", ", ClickTargets().Select(g => g.name)));
		return sb.ToString();
	}

	public static int Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "0_main_menu");
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] parts = line.Trim().Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0])
			{
				case "wait":
					float seconds;
					if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
					else Console.WriteLine("usage: wait SECONDS");
					break;
				case "click":
					if (!Click(arg)) Console.WriteLine("nothing clickable named " + arg);
					break;
				case "look":
					Console.Write(Look());
					break;
				case "quit":
					return 0;
				case "":
					break;
				default:
					Console.WriteLine("commands: wait SECONDS, click NAME, look, quit");
					break;
			}
		}
		return 0;
	}
}
