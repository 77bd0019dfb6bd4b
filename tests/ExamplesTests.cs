using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ExamplesTests : IDisposable
{
	readonly TextWriter console = Console.Out;

	public void Dispose() { Console.SetOut(console); }

	static GameObject Find(string name) { return Host.Objects.First(g => g.name == name); }

	static string Label(string slot) { return Find(slot).transform.FindChild("label").GetComponent<TextMesh>().text; }

	/// <summary>Starts the scene with the cursor empty, returning what the scripts print.</summary>
	static StringWriter Start()
	{
		typeof(UIItemSlot).GetField("mDraggedItem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Play.Fresh("examples");
		return log;
	}

	static void Reload(int width, int height)
	{
		Start();
		Screen.width = width;
		Screen.height = height;
		Application.LoadLevel("examples");
		Play.Wait(0.1f);
	}

	[Fact]
	public void InventoryEquipsByIdSwapsBySlotAndHoldsTheAttachment()
	{
		StringWriter log = Start();
		Play.Wait(0.1f);
		Assert.Contains("Can't resolve the item ID of 7", log.ToString());
		Assert.Null(Find("Hero").GetComponent<EquipItems>());
		Assert.EndsWith(" Sword", Label("slotWeapon"));
		Assert.EndsWith(" Shield", Label("slotShield"));
		Assert.Equal("", Label("slotBody"));
		Assert.Contains("(sword in hand)", Play.Look());

		Play.Click("slotWeapon");
		Play.Click("bag0");
		Play.Wait(0.1f);
		Assert.Equal("", Label("slotWeapon"));
		Assert.EndsWith(" Sword", Label("bag0"));
		Assert.Equal(0, Find("hand").transform.childCount);

		for (int i = 0; i < 40; i++) Play.Click("btnEquipRandom");
		Play.Wait(0.1f);
		Assert.NotEqual("", Label("slotBody"));
		Assert.NotEqual("", Label("slotWeapon"));
		Assert.Equal("SwordModel(Clone)", Find("hand").transform.GetChild(0).name);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void FadeFpsScreenRatioAndBallLauncherWork()
	{
		StringWriter log = Start();
		Play.Wait(0.4f);
		Assert.True(FadeScreen.Instance.IsFading);
		Assert.DoesNotContain("Fade complete!", log.ToString());
		Play.Wait(0.3f);
		Assert.Single(log.ToString().Split('\n'), l => l == "Fade complete!");
		Assert.Equal(1f, FadeScreen.Instance.Opacity);

		Play.Click("ballLauncher");
		Transform ball = Find("ball(Clone)").transform;
		Assert.Equal(new Vector3(0, -2, 0), ball.position);
		Play.Wait(2f);
		Assert.Equal(0f, ball.position.x, 3);
		Assert.Equal(-2f, ball.position.y, 3);
		Assert.InRange(ball.position.z, 9.9f, 10.1f);

		string screen = Play.Look();
		Assert.InRange(FPSDisplay.FPS, 29, 33);
		Assert.Contains("FPS: " + FPSDisplay.FPS, screen);
		Assert.Contains("Resolution:1024x768", screen);
		Assert.Contains("Aspect ratio:r4_3", screen);
		Assert.Equal("bg_normal", Find("Background").GetComponent<GUITexture>().texture.name);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void A16By10ScreenGetsTheWideImageFittedToItsHeight()
	{
		Reload(1280, 800);
		Assert.Contains("Resolution:1280x800", Play.Look());
		Assert.Contains("Aspect ratio:r16_10", Play.Look());
		GUITexture bg = Host.Objects.Last(g => g.name == "Background").GetComponent<GUITexture>();
		Assert.Equal("bg_wide", bg.texture.name);
		Assert.Equal(800f, bg.pixelInset.height);
	}

	[Fact]
	public void A5By4ScreenKeepsTheNormalImage()
	{
		Reload(1280, 1024);
		GUITexture bg = Host.Objects.Last(g => g.name == "Background").GetComponent<GUITexture>();
		Assert.Equal("bg_normal", bg.texture.name);
		Assert.Equal(1280f, bg.pixelInset.width);
	}
}
