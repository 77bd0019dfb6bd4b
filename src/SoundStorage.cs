using UnityEngine;

/// <summary>
/// Lazily created singleton that plays clips, by Resources name or as given, on a GameObject's
/// AudioSource at the mobile volume.
/// </summary>
public class SoundStorage
{
	public enum SoundType
	{
		Music,
		Effects
	}

	private static SoundStorage instance;

	public static SoundStorage Instance {
		get {
			if (instance == null) {
				instance = new SoundStorage ();
			}
			return instance;
		}
	}

	public void PlayEffect(string name, GameObject go)
	{
		Play(Resources.Load(name) as AudioClip, go, false);
	}

	public void PlayEffect(AudioClip clip, GameObject go, bool loop = false)
	{
		Play(clip, go, loop);
	}

	/// <summary>
	/// Music and effects alike play at DataManager's VolumeMobile.
	/// </summary>
	public void PlayMobile(string name, GameObject go, SoundType type = SoundType.Effects, bool loop = false)
	{
		Play(Resources.Load(name) as AudioClip, go, loop);
	}

	public void PlayMusic(string name, GameObject go, bool loop = false)
	{
		Play(Resources.Load(name) as AudioClip, go, loop);
	}

	/// <summary>
	/// Adds an AudioSource when the object has none. A missing clip plays nothing.
	/// </summary>
	private void Play(AudioClip clip, GameObject go, bool loop)
	{
		if (clip == null) return;
		AudioSource source = go.GetComponent<AudioSource>();
		if (source == null) source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.volume = DataManager.Instance.VolumeMobile;
		source.Play();
	}
}
