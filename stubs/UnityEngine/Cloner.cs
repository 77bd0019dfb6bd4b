// Stand-in for Unity's Object.Instantiate: copies a GameObject hierarchy with every component's
// fields (but events and [NonSerialized] ones), pointing references inside the copied hierarchy
// at their copies (see ENGINE.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original == null ? null : original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");

			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> sources = new List<GameObject>();
			Collect(source, sources);
			foreach (GameObject g in sources)
			{
				GameObject c = new GameObject(g.name);
				c.tag = g.tag;
				c.layer = g.layer;
				map[g] = c;
				map[g.transform] = c.transform;
			}
			GameObject root = (GameObject)map[source];
			root.name = source.name + "(Clone)";

			// Components first, so that fields can point at any of them.
			foreach (GameObject g in sources)
			{
				GameObject c = (GameObject)map[g];
				foreach (Component comp in g.components)
				{
					if (comp.destroyed || comp is Transform) continue;
					Component nc = (Component)Activator.CreateInstance(comp.GetType());
					c.Attach(nc);
					map[comp] = nc;
				}
			}
			foreach (GameObject g in sources)
			{
				GameObject c = (GameObject)map[g];
				Transform t = g.transform, nt = c.transform;
				if (g != source) nt.SetParentRaw((Transform)map[t.parent]);
				nt.localPosition = t.localPosition;
				nt.localRotation = t.localRotation;
				nt.localScale = t.localScale;
				foreach (Component comp in g.components)
					if (!comp.destroyed && !(comp is Transform)) CopyFields(comp, (Component)map[comp], map);
			}
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;

			foreach (GameObject g in sources)
				if (!g.activeSelf) ((GameObject)map[g]).SetActiveRaw(false);
			if (source.activeSelf && !Host.building)
				Host.Activate(root);

			return (Object)map[original];
		}

		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform child in g.transform.Children) Collect(child.gameObject, into);
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// This stub copies every instance field, private ones without [SerializeField]
					// included, and keeps non-Unity values such as List<int> or dictionaries as
					// the same shared instance. Unity instead copies only public and
					// [SerializeField] fields of serializable types and gives the clone its own
					// lists and arrays.
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Material m) return new Material(m);
			if (value is Array arr && IsUnityRefType(arr.GetType().GetElementType()))
			{
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && IsUnityRefType(value.GetType().GetGenericArguments()[0]))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in list) copy.Add(Remap(o, map));
				return copy;
			}
			return value;
		}

		static bool IsUnityRefType(Type t)
		{
			return typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t) || t.IsAssignableFrom(typeof(Component));
		}
	}
}
