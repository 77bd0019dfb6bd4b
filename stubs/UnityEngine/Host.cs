// Stand-in for the Unity player's runtime: the object list, message dispatch, the frame loop,
// coroutines, invokes, deferred destruction and scene loading. The player program registers the
// scenes and drives the frames (see ENGINE.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the object list and runs each frame's messages, invokes, coroutines, deferred
	/// destruction and queued scene loads. A coroutine resumes only once its wait has passed. Each
	/// frame advances time by the step the caller passes in, whereas Unity measures the time each
	/// frame really took.
	/// </summary>
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal string method;
		float resumeAt = -1;
		WWW waitWWW;
		Coroutine waitCo;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
		internal bool Ready
		{
			get
			{
				if (resumeAt >= 0 && Time.time < resumeAt) return false;
				if (waitWWW != null && !waitWWW.isDone) return false;
				if (waitCo != null && !waitCo.done) return false;
				return true;
			}
		}

		// Runs the routine until its next yield; a nested IEnumerator runs at once, as in Unity.
		internal void Step()
		{
			resumeAt = -1; waitWWW = null; waitCo = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				else if (y is WWW www) waitWWW = www;
				else if (y is Coroutine co) waitCo = co;
				return;
			}
		}
	}

	public static class Host
	{
		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool building;
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>Set by Application.Quit; the player ends when it sees it.</summary>
		public static bool QuitRequested;

		/// <summary>Texts drawn by GUI calls during the last frame.</summary>
		public static List<string> GuiDrawn = new List<string>();
		internal static List<string> guiDrawing = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds a scene in place of the current one, as Application.LoadLevel does at the end of a frame.</summary>
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			int first = objects.Count;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToList())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Wake(mb);
		}

		/// <summary>Forgets every object, scene and timer (for tests that start over).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (!go.destroyed) DestroyNow(go);
			objects.Clear(); invokes.Clear(); pendingDestroy.Clear();
			pendingLevel = null; QuitRequested = false;
			Time.time = 0; Time.timeSinceLevelLoad = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Physics.Reset();
		}

		/// <summary>Runs frames of the given step for that many seconds of real time.</summary>
		public static void Run(float seconds, float step = 1f / 30f)
		{
			for (float t = 0; t < seconds - step / 2 && !QuitRequested; t += step) Frame(step);
		}

		public static void Frame(float realStep)
		{
			Time.deltaTime = realStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && !mb.starting && Runs(mb)) { mb.starting = true; Call(mb, "Start"); mb.started = true; }

			foreach (PendingInvoke inv in invokes.ToList())
			{
				if (inv.due > Time.time || !invokes.Contains(inv)) continue;
				if (inv.repeat > 0) inv.due += Math.Max(inv.repeat, 0.0001f); else invokes.Remove(inv);
				if (!inv.target.destroyed) Call(inv.target, inv.method);
			}

			live = LiveBehaviours();
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "Update");
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				foreach (Coroutine co in mb.coroutines.ToList())
					if (!co.done && co.Ready && !mb.destroyed && mb.owner.activeInHierarchy) co.Step();
				mb.coroutines.RemoveAll(c => c.done);
			}
			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && Runs(mb)) Call(mb, "LateUpdate");

			// Physics steps here once per frame, after LateUpdate, and this loop sends no
			// FixedUpdate, whereas Unity runs its physics step and FixedUpdate before Update,
			// possibly several times in one frame.
			Physics.Step();

			guiDrawing = new List<string>();
			// OnGUI is sent once per frame here, whereas Unity sends it at least twice per frame,
			// once for layout and once for repaint, and again for each input event.
			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && Runs(mb)) Call(mb, "OnGUI");
			GuiDrawn = guiDrawing;

			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}

			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.owner.activeInHierarchy; }

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == args || (args == 1 && m.GetParameters().Length == 0)));
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Sends a message by name, printing any exception as Unity's console does.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine && !mb.destroyed && mb.owner.activeInHierarchy) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return true;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (!mb.destroyed && mb.enabled && mb.owner.activeInHierarchy) Call(mb, "OnEnable");
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.Children.ToList())
				if (child.gameObject.activeSelf)
					foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		internal static void Activate(GameObject go)
		{
			if (building) return;
			foreach (GameObject g in Subtree(go).ToList())
				foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
					if (!g.destroyed && g.activeInHierarchy) Wake(mb);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (GameObject g in Subtree(go).ToList())
				foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
				{
					if (mb.awoken && mb.enabled && !building) Call(mb, "OnDisable");
					foreach (Coroutine co in mb.coroutines) co.done = true;
					mb.coroutines.Clear();
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.Children.ToList()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				go.transform.SetParentRaw(null);
				foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) { DestroyComponent(comp, comp.owner.activeInHierarchy); comp.owner.components.Remove(comp); }
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (active && mb.awoken && mb.enabled) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
				foreach (Coroutine co in mb.coroutines) co.done = true;
				invokes.RemoveAll(i => i.target == (object)mb);
			}
			c.destroyed = true;
		}
	}
}
