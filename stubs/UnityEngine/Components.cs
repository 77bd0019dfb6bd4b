// Stand-ins for Unity's built-in components. Rendering, sound and animation are not rebuilt:
// these keep the state the game's scripts set and read (see ENGINE.md).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// A mass of 1: an impulse or a velocity change adds the force, the others a frame's worth of it.
			velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public struct Ray { }

	public struct RaycastHit { }

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Starts not playing even when playOnAwake is true, unlike Unity, which starts such a
		/// system on its own when its object becomes active.
		/// </summary>
		bool playing;
		public bool enableEmission = true;
		public bool playOnAwake = true;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public AnimationClip clip;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[System.NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					if (clip == null || clip.name != name) return null;
					AddClip(clip, name);
					s = states[name];
				}
				return s;
			}
		}

		void AddClip(AnimationClip c, string name)
		{
			states[name] = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode };
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			if (this[name] == null) return false;
			playing = name;
			return true;
		}
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float startedAt = -1f;
		bool playing;

		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }

		public bool isPlaying
		{
			// Measured in Time.time, which Time.timeScale scales, so a sped-up game ends clips
			// early here. Unity's audio playback does not follow timeScale.
			get { return playing && clip != null && (loop || Time.time < startedAt + clip.length); }
		}
	}

	public class TextAsset : Object
	{
		public string text;
		public override string ToString() { return text; }
	}
}
