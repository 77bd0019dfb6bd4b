// Stand-ins for Unity's static services: Time, Screen, Application, Resources, Physics, Debug,
// Gizmos, GUI and the WWW download, with the behaviour ENGINE.md describes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeSinceLevelLoad;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Writable and preset to 1024 by 768, unlike Unity, where both are read-only and report
		/// the real screen.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		/// <summary>The player of the machine's OS.</summary>
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }

		/// <summary>As Unity's Linux player: under XDG_CONFIG_HOME, else ~/.config.</summary>
		public static string persistentDataPath
		{
			get
			{
				string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
				if (string.IsNullOrEmpty(config)) config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
				string dir = Path.Combine(config, "unity3d", "DefaultCompany", "TowerDefense");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>Loads at the end of the current frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }

		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static GameObject holder;

		public static Object Load(string path)
		{
			Object found;
			if (loaded.TryGetValue(path, out found) && !found.destroyed) return found;
			string dir = Path.Combine(Application.dataPath, "Resources");
			string file = Directory.Exists(dir)
				? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
					Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path)
				: null;
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml":
				case ".txt":
					found = new TextAsset { name = name, text = File.ReadAllText(file) };
					break;
				case ".wav":
				case ".ogg":
					// Only a .wav file gets a length, from its header's byte rate; an .ogg clip
					// always reports 0, unlike Unity, which gives the clip's real length.
					found = new AudioClip { name = name, length = ClipLength(file) };
					break;
				case ".prefab":
					if (holder == null) { holder = new GameObject("Resources"); holder.SetActive(false); holder.keep = true; }
					// A prefab loads as an empty GameObject with only its name, unlike Unity,
					// which loads the prefab's components and children.
					GameObject template = new GameObject(name);
					template.transform.SetParentRaw(holder.transform);
					found = template;
					break;
				default:
					return null;
			}
			loaded[path] = found;
			return found;
		}

		static float ClipLength(string file)
		{
			byte[] b = File.ReadAllBytes(file);
			if (b.Length < 44 || Path.GetExtension(file).ToLowerInvariant() != ".wav") return 0f;
			int byteRate = BitConverter.ToInt32(b, 28);
			return byteRate > 0 ? (b.Length - 44) / (float)byteRate : 0f;
		}
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.owner.activeInHierarchy; }

		static IEnumerable<Collider> All()
		{
			return Host.objects.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider>()).Where(Live).ToList();
		}

		internal static void Bounds(Collider c, out Vector3 min, out Vector3 max)
		{
			BoxCollider box = c as BoxCollider;
			// Every collider is tested as an axis-aligned box that ignores rotation, and a non-box
			// collider as a unit cube, unlike Unity, which uses each collider's real shape.
			Vector3 center = c.transform.TransformPoint(box != null ? box.center : Vector3.zero);
			Vector3 s = c.transform.lossyScale;
			Vector3 size = box != null ? box.size : Vector3.one;
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f;
			min = center - half;
			max = center + half;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.owner.layer)) == 0) continue;
				Vector3 min, max;
				Bounds(c, out min, out max);
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if ((nearest - position).sqrMagnitude <= radius * radius) hits.Add(c);
			}
			return hits.ToArray();
		}

		/// <summary>Moves rigidbodies and sends OnTriggerEnter to a trigger when another collider starts to overlap it.</summary>
		internal static void Step()
		{
			foreach (GameObject go in Host.objects.ToList())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null) go.transform.position += rb.velocity * Time.deltaTime;
			}
			List<Collider> all = All().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in all.Where(c => c.isTrigger))
			{
				Vector3 tmin, tmax;
				Bounds(trigger, out tmin, out tmax);
				foreach (Collider other in all)
				{
					if (other == trigger || other.owner == trigger.owner) continue;
					Vector3 omin, omax;
					Bounds(other, out omin, out omax);
					if (omin.x > tmax.x || omax.x < tmin.x || omin.y > tmax.y || omax.y < tmin.y || omin.z > tmax.z || omax.z < tmin.z) continue;
					now.Add((trigger, other));
					// Only the trigger's object is told, unlike Unity, which also sends
					// OnTriggerEnter to the other collider's object.
					if (!touching.Contains((trigger, other)) && Live(trigger) && Live(other))
						trigger.owner.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		/// <summary>
		/// Both do nothing here; in Unity, DrawLine draws in the Scene view and Break pauses the
		/// editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void Break() { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static void Box(Rect position, string text) { Host.guiDrawing.Add(text); }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// <summary>A real HTTP request (HttpClient); done once the response has been read.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			task = Fetch(form == null ? new HttpRequestMessage(HttpMethod.Get, url)
				: new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) });
		}

		async Task Fetch(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
				text = string.Empty;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
	}
}
