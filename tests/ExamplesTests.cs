/*
 * Plays the examples scene and checks its inventory slots, screen fade, frame-rate and resolution
 * readouts, ball launcher and the background picked by screen ratio. Start clears the static
 * dragged item before each fresh load, so an item left on the cursor by another test cannot carry
 * over. Tests then click objects by name and read slot labels, the logged console text and the
 * screen text from Play.Look.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ExamplesTests : ConsoleWatch
{
	/// <summary>
	/// Reads the text of the slot's child named label; a missing label makes FindChild return null,
	/// and the call then throws rather than returning empty.
	/// </summary>
	static string Label(string slot) { return Play.Find(slot).transform.FindChild("label").GetComponent<TextMesh>().text; }

	/// <summary>Starts the scene with the cursor empty.</summary>
	static void Start()
	{
		typeof(UIItemSlot).GetField("mDraggedItem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Play.Fresh("examples");
	}

	static void Reload(int width, int height)
	{
		Start();
		// The size is set after Start and the level is loaded again, so the new size is in place
		// when the scene's objects start; the short wait lets the pending load run at the end of
		// the frame.
		Screen.width = width;
		Screen.height = height;
		Application.LoadLevel("examples");
		Play.Wait(0.1f);
	}

	[Fact]
	public void InventoryEquipsByIdSwapsBySlotAndHoldsTheAttachment()
	{
		Start();
		Play.Wait(0.1f);
		Assert.Contains("Can't resolve the item ID of 7", log.ToString());
		Assert.Null(Play.Find("Hero").GetComponent<EquipItems>());
		Assert.EndsWith(" Sword", Label("slotWeapon"));
		Assert.EndsWith(" Shield", Label("slotShield"));
		Assert.Equal("", Label("slotBody"));
		Assert.Contains("(sword in hand)", Play.Look());

		Play.Click("slotWeapon");
		Play.Click("bag0");
		Play.Wait(0.1f);
		Assert.Equal("", Label("slotWeapon"));
		Assert.EndsWith(" Sword", Label("bag0"));
		Assert.Equal(0, Play.Find("hand").transform.childCount);

		for (int i = 0; i < 40; i++) Play.Click("btnEquipRandom");
		Play.Wait(0.1f);
		Assert.NotEqual("", Label("slotBody"));
		Assert.NotEqual("", Label("slotWeapon"));
		Assert.Equal("SwordModel(Clone)", Play.Find("hand").transform.GetChild(0).name);
	}

	[Fact]
	public void FadeFpsScreenRatioAndBallLauncherWork()
	{
		Start();
		Play.Wait(0.4f);
		Assert.True(FadeScreen.Instance.IsFading);
		Assert.DoesNotContain("Fade complete!", log.ToString());
		Play.Wait(0.3f);
		Assert.Single(log.ToString().Split('\n'), l => l == "Fade complete!");
		Assert.Equal(1f, FadeScreen.Instance.Opacity);

		// Turned to face +x: the ball starts 1 above the launcher and flies along its forward axis.
		Transform launcher = Play.Find("ballLauncher").transform;
		launcher.rotation = Quaternion.Euler(0, 90, 0);
		Play.Click("ballLauncher");
		Transform ball = Play.Find("ball(Clone)").transform;
		Assert.Equal(new Vector3(0, -2, 0), ball.position);
		Assert.Contains("(ball)", Play.Lines());
		Play.Wait(2f);
		// An x near 10 after 2 s means about 5 units per second along +x, with y and z unchanged.
		Assert.InRange(ball.position.x, 9.9f, 10.1f);
		Assert.Equal(-2f, ball.position.y, 3);
		Assert.Equal(0f, ball.position.z, 3);

		string screen = Play.Look();
		Assert.InRange(FPSDisplay.FPS, 29, 33);
		Assert.Contains("FPS: " + FPSDisplay.FPS, screen);
		Assert.Contains("Resolution:1024x768", screen);
		Assert.Contains("Aspect ratio:r4_3", screen);
		Assert.Equal("bg_normal", Play.Find("Background").GetComponent<GUITexture>().texture.name);
	}

	[Fact]
	public void A16By10ScreenGetsTheWideImageFittedToItsHeight()
	{
		Reload(1280, 800);
		Assert.Contains("Resolution:1280x800", Play.Look());
		Assert.Contains("Aspect ratio:r16_10", Play.Look());
		// Of the objects named Background, the last listed is read; 1280/800 = 1.6 is the 16:10
		// ratio, and the wide image is scaled to the full 800 height.
		GUITexture bg = Host.Objects.Last(g => g.name == "Background").GetComponent<GUITexture>();
		Assert.Equal("bg_wide", bg.texture.name);
		Assert.Equal(800f, bg.pixelInset.height);
	}

	[Fact]
	public void A5By4ScreenKeepsTheNormalImage()
	{
		Reload(1280, 1024);
		// 1280/1024 = 1.25 is the 5:4 ratio, which keeps bg_normal stretched to the full 1280
		// width.
		GUITexture bg = Host.Objects.Last(g => g.name == "Background").GetComponent<GUITexture>();
		Assert.Equal("bg_normal", bg.texture.name);
		Assert.Equal(1280f, bg.pixelInset.width);
	}
}
