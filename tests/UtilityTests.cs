/*
 * Tests the utility classes: hashing, the no-repeat number drawer, the XML readers, the WWW-based
 * HTTP loader against a local echo server, and the fade overlay. The fade and HTTP tests reset the
 * host and step simulated frames through `Host.Run` and `Host.Frame`. The helpers build a
 * one-camera fade scene, write temporary XML files, pump frames until a condition holds, and run a
 * loader coroutine up to its callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// An empty behaviour that exists only to host the loader coroutine.
/// </summary>
public class Runner : MonoBehaviour { }

public class UtilityTests
{
	const string Xml = "<root><a>one</a><a>two</a><b>x<![CDATA[cd]]></b></root>";

	[Fact]
	public void Crypto_Md5LowerHmacUpperAndByteToString()
	{
		// MD5 comes back as lowercase hex of the UTF-8 bytes, while the HMAC-SHA512 with a UTF-8
		// key comes back as uppercase hex, as `ByteToString` also gives.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypto.genHashMD5("abc"));
		Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("café"))).ToLowerInvariant(), Crypto.genHashMD5("café"));
		byte[] mac = HMACSHA512.HashData(Encoding.UTF8.GetBytes("kéy"), Encoding.UTF8.GetBytes("msg"));
		Assert.Equal(Convert.ToHexString(mac), Crypto.genHashSHA512("msg", "kéy"));
		Assert.Equal("000AFF", Crypto.ByteToString(new byte[] { 0, 10, 255 }));
	}

	[Fact]
	public void Randomizer_DrawsEachOnceResetsSemiAndNormalizes()
	{
		Randomizer r = new Randomizer(1, 5);
		// Five draws from 1 to 5 return every number exactly once.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Enumerable.Range(0, 5).Select(i => r.getRandom()).OrderBy(n => n));
		r.reset();
		Assert.Equal(5, r.nrLeft);
		int unchecked_ = r.getRandom(true);
		// An unchecked draw records nothing: `nrLeft` stays 5 and `asked` stays empty, and only
		// `lastNumber` changes.
		Assert.True(r.nrLeft == 5 && r.asked.Count == 0 && r.lastNumber == unchecked_);
		for (int i = 0, last = r.lastNumber; i < 50; i++, last = r.lastNumber)
			Assert.NotEqual(last, r.getSemi());
		// Each value is scaled by ten to the given digit count and kept as an integer, e.g.
		// 3.14159 with 2 digits gives 314 and 2 with 3 digits gives 2000.
		Assert.Equal(new[] { 314, -150, 2000, 125 }, new[] { Randomizer.normalizeFloat(3.14159f, 2),
			Randomizer.normalizeFloat(-1.5f, 2), Randomizer.normalizeFloat(2f, 3), Randomizer.normalizeFloat(1.25f, 2) });
	}

	[Fact]
	public void HttpLoader_GetsAndPostsThroughWwwThenReports()
	{
		using Server srv = new Server();
		// `forceNoCache` appends an `r` parameter of digits to the query; the finally block clears
		// this static flag again so later tests see plain URLs.
		HTTPLoader.forceNoCache = true;
		try
		{
			HTTPLoader get = new HTTPLoader(srv.Url + "data?id=3");
			Assert.Matches(@"^GET \?id=3&r=\d+ $", Load(get, srv).content);
			WWWForm form = new WWWForm();
			form.AddField("name", "ann");
			form.AddField("score", "7");
			HTTPLoader.HTTPResult post = Load(new HTTPLoader(srv.Url + "save", form), srv);
			Assert.Matches(@"^POST \?r=\d+ name=ann&score=7$", post.content);
			Assert.Equal("", post.error);
		}
		finally { HTTPLoader.forceNoCache = false; }
		// `dispatchEvent` is fed a finished WWW directly without `load()`, and this reports the
		// echo "GET  " with a null error rather than an empty one.
		HTTPLoader d = new HTTPLoader(srv.Url);
		HTTPLoader.HTTPResult? got = null;
		d.LoadComplete += x => got = x;
		WWW www = new WWW(srv.Url + "x");
		Pump(() => www.isDone);
		d.dispatchEvent(www);
		Assert.Equal(("GET  ", (string)null), (got.Value.content, got.Value.error));
	}

	[Fact]
	public void HandlingXml_ReadsFilesStringsAndResources()
	{
		string path = TempXml();
		Assert.Equal("two", HandlingXML.ReadFromXML(path, "/root/a", 1));
		Assert.Equal(2, HandlingXML.GetNodeLength(path, "/root/a"));
		Assert.Equal(new[] { "one", "two" }, HandlingXML.ReadFromXML(path, "/root/a"));
		Assert.Equal("xcd", HandlingXML.ReadFromXMLString(Xml, "/root/b", 0));
		// Entry 11 of the menu items in the `EN_TD` resource is the Story label.
		Assert.Equal("Story", HandlingXML.ReadFromResources("EN_TD", "/language/menu/item")[11]);
		// With no path given, every text node comes back in document order, with the CDATA folded
		// into the text of b.
		Assert.Equal(new[] { "one", "two", "x" }, HandlingXML.ReadFromXML(path)?.Cast<string>());
	}

	[Fact]
	public void FadeScreen_FadesWithEasingsEventsAndBothDrawModes()
	{
		FadeScreen f = FadeScene(false);
		List<string> log = new List<string>();
		f.FadeComplete += () => log.Add("done");
		f.FadeCompleteWithType += t => log.Add(t.ToString());
		f.FadeCompleteWithTarget += g => log.Add(g.name);
		Host.Run(0.5f);
		Assert.InRange(f.Opacity, 0.45f, 0.55f);
		// Halfway through a linear 1 s In fade, the opacity is about 0.5, and the collider, quad
		// and splash are all on.
		Assert.True(f.IsFading && f.colliderScreen.enabled && f.renderer.enabled && f.splash.enabled);
		Assert.Equal((f.Opacity, f.Opacity), (f.renderer.material.color.a, f.splash.color.a));
		Assert.Equal(new Rect(384, 256, 256, 256), f.splash.pixelInset);
		Assert.Equal(new Vector3(0, 0, -9), f.transform.position);
		Host.Run(0.6f);
		// On completion `FadeComplete` fires before the typed event; when a target is given, its
		// name follows.
		Assert.Equal(new[] { "done", "In" }, log);
		// After an In fade the quad stays drawn but the collider is released.
		Assert.True(f.Opacity > 0.95f && f.renderer.enabled && !f.colliderScreen.enabled && !f.IsFading);
		f.FadeOut(Camera.main.gameObject);
		Host.Run(1.1f);
		Assert.Equal(new[] { "done", "In", "done", "Out", "Main Camera" }, log);
		Assert.True(f.Opacity < 0.05f && !f.renderer.enabled && !f.splash.enabled);
		// Mid-fade, an In fade runs on the In curve and an Out fade on the Out curve: both at a quarter.
		f.Fade(FadeScreen.Type.In, 1f, FadeScreen.Easing.Quad);
		Host.Run(0.5f, 0.005f);
		// For the In curve, 0.5 squared gives 0.25.
		Assert.Equal(0.25f, f.Opacity, 0.03f);
		Host.Run(0.6f, 0.005f);
		f.Fade(FadeScreen.Type.Out, 1f, FadeScreen.Easing.Quad);
		Host.Run(0.5f, 0.005f);
		Assert.Equal(0.25f, f.Opacity, 0.03f);
		foreach (FadeScreen.Type type in new[] { FadeScreen.Type.In, FadeScreen.Type.Out })
			foreach (FadeScreen.Easing e in Enum.GetValues<FadeScreen.Easing>())
			{
				f.Fade(type, 0.5f, e);
				Host.Run(0.6f, 0.005f);
				Assert.Equal(type == FadeScreen.Type.In ? 1f : 0f, f.Opacity, 0.05f);
				// Each of these fades must log one entry after its type, since the type is read
				// from the second-to-last place.
				Assert.Equal(type.ToString(), log[log.Count - 2]);
			}
		f.BlackScreen = true;
		// Setting `BlackScreen` jumps straight to opacity 1 or 0 with no fade running, and
		// switches the collider with it.
		Assert.True(f.Opacity == 1 && f.colliderScreen.enabled && f.renderer.enabled && f.renderer.material.color.a == 1);
		f.BlackScreen = false;
		Assert.True(f.Opacity == 0 && !f.colliderScreen.enabled && f.renderer.material.color.a == 0);
		// A fade with no splash image still runs.
		f.renderer.enabled = false;
		f.splashScreen = null;
		f.FadeIn();
		Host.Run(0.6f);
		Assert.True(f.Opacity > 0.9f && !f.IsFading);

		FadeScreen g = FadeScene(true);
		Host.Run(0.5f);
		// In `OnGUI` mode the opacity goes to `GUI.color` at depth 0, and the quad and splash stay
		// off.
		Assert.Equal(g.Opacity, GUI.color.a);
		Assert.InRange(g.Opacity, 0.45f, 0.55f);
		Assert.True(GUI.depth == 0 && !g.renderer.enabled && !g.splash.enabled);
	}

	// --- The rules those jobs rest on ---

	[Fact]
	public void Randomizer_ThrowsOnceExhaustedButUncheckedDrawsGoOn_SwappedBoundsCount()
	{
		// A range with only 3 in it allows one checked draw; after that, checked draws throw, and
		// unchecked draws keep returning 3.
		Randomizer r = new Randomizer(new NumberRange { min = 3, max = 3 });
		Assert.Equal(3, r.getRandom());
		Assert.Throws<Exception>(() => r.getRandom());
		Assert.Throws<Exception>(() => r.getRandom(false));
		Assert.Equal(3, r.getRandom(true));
		Randomizer s = new Randomizer(4, 2);
		// Bounds given high to low still cover 2, 3 and 4.
		Assert.Equal(new[] { 2, 3, 4 }, Enumerable.Range(0, 3).Select(i => s.getRandom()).OrderBy(n => n));
	}

	[Fact]
	public void HandlingXml_NoMatchEmpty_MissingFileNull_MissingResourceThrows_BackslashesNormalised()
	{
		Assert.Equal("", HandlingXML.ReadFromXMLString(Xml, "/root/zzz", 0));
		Assert.Null(HandlingXML.ReadFromXML("/nonexistent/dir/none.xml"));
		Assert.Throws<NullReferenceException>(() => HandlingXML.ReadFromResources("NO_SUCH_FILE", "/a"));
		// The path with backslashes in place of slashes still reads the file.
		Assert.Equal("one", HandlingXML.ReadFromXML(TempXml().Replace("/", "\\"), "/root/a", 0));
	}

	[Fact]
	public void HttpLoader_ErrorStatusGivesErrorAndNoContent()
	{
		using Server srv = new Server();
		HTTPLoader.HTTPResult r = Load(new HTTPLoader(srv.Url + "missing"), srv);
		// A 404 leaves the content empty and puts the status line into `error`.
		Assert.Equal(("", "404 Not Found"), (r.content, r.error));
	}

	[Fact]
	public void FadeScreen_InOutRisesThenReturnsToZeroAndReportsInOut()
	{
		FadeScreen f = FadeScene(false);
		List<FadeScreen.Type> types = new List<FadeScreen.Type>();
		f.FadeCompleteWithType += types.Add;
		// The awake In fade completes first, so the later counts start from opacity 1.
		Host.Run(1.1f);
		f.FadeInOut(2f);
		float peak = 0;
		// Sixty frames of 1/30 s make up the 2 s `FadeInOut`; the peak must pass 0.99 before the
		// opacity falls back under 0.1.
		for (int i = 0; i < 60; i++) { Host.Frame(1f / 30f); peak = Math.Max(peak, f.Opacity); }
		Assert.True(peak > 0.99f && f.Opacity < 0.1f);
		Host.Run(0.2f);
		Assert.Equal(new[] { FadeScreen.Type.In, FadeScreen.Type.InOut }, types);
		Assert.True(!f.renderer.enabled && !f.colliderScreen.enabled);
	}

	// --- Helpers ---

	static string TempXml()
	{
		// A new GUID in each name keeps files from separate calls from colliding.
		string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hx-" + Guid.NewGuid().ToString("N") + ".xml");
		File.WriteAllText(path, Xml);
		return path;
	}

	/// <summary>A fresh scene holding a main camera and the player's fade overlay (In, 1 s, played on awake).</summary>
	static FadeScreen FadeScene(bool onGui)
	{
		Host.Reset();
		FadeScreen f = null;
		// The scene is forced to linear easing, so the opacity at a given time is simply the
		// elapsed fraction.
		Host.RegisterScene("utility_fade", () => { SceneKit.Camera(); f = SceneKit.Fade(FadeScreen.Type.In); f.easing = FadeScreen.Easing.Linear; f.usingOnGUI = onGui; });
		Host.LoadScene("utility_fade");
		return f;
	}

	static void Pump(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		// Frames are stepped at 1/30 s, with a short real sleep so the network work can land, and
		// the loop stops after 10 s of wall time.
		while (!done() && sw.ElapsedMilliseconds < 10000) { Host.Frame(1f / 30f); Thread.Sleep(3); }
		Assert.True(done(), "timed out");
	}

	/// <summary>Runs load() once the listener has answered: nothing at 0.5 s, the result just after.</summary>
	static HTTPLoader.HTTPResult Load(HTTPLoader loader, Server srv)
	{
		Host.Reset();
		HTTPLoader.HTTPResult? res = null;
		loader.LoadComplete += x => res = x;
		srv.Served.Reset();
		new GameObject("http").AddComponent<Runner>().StartCoroutine(loader.load());
		// `Served` is set once the server has read the request; the 200 ms sleep gives the reply
		// time to arrive before frames are stepped.
		Assert.True(srv.Served.Wait(5000));
		Thread.Sleep(200);
		Host.Run(0.5f);
		Assert.Null(res);
		Pump(() => res != null);
		// The result must arrive within about 0.2 s of game time after the 0.5 s mark.
		Assert.InRange(Time.time, 0.5f, 0.7f);
		return res.Value;
	}

	/// <summary>Echoes "METHOD QUERY BODY"; /missing answers 404.</summary>
	sealed class Server : IDisposable
	{
		readonly HttpListener http = new HttpListener();
		public readonly string Url;
		public readonly ManualResetEventSlim Served = new ManualResetEventSlim();

		public Server()
		{
			// Binding port 0 lets the system pick a free port, which is freed again and then
			// handed to `HttpListener`.
			TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
			tcp.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/";
			tcp.Stop();
			http.Prefixes.Add(Url);
			http.Start();
			new Thread(() =>
			{
				try
				{
					for (;;)
					{
						// After `Dispose` closes the listener, `GetContext` throws, and the empty
						// catch ends the thread.
						HttpListenerContext c = http.GetContext();
						string body = new StreamReader(c.Request.InputStream).ReadToEnd();
						Served.Set();
						byte[] reply = Encoding.UTF8.GetBytes(c.Request.HttpMethod + " " + c.Request.Url.Query + " " + body);
						// Only the path /missing answers 404; any other path returns 200 with the
						// echo.
						c.Response.StatusCode = c.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
						c.Response.OutputStream.Write(reply, 0, reply.Length);
						c.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
		}

		public void Dispose() { http.Close(); }
	}
}
