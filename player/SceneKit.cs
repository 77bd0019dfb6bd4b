// Builds the objects of the scenes the Unity project would hold (scenes are not written as
// files). Art is blank: empty sprites, textures and clips.
using UnityEngine;

public static class SceneKit
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>An inactive root: objects under it are prefabs, never awake, copied active.</summary>
	public static Transform PrefabRoot()
	{
		GameObject root = new GameObject("Prefabs");
		root.SetActive(false);
		return root.transform;
	}

	public static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	public static SpriteRenderer SpriteObj(string name, Transform parent, float x = 0, float y = 0)
	{
		SpriteRenderer sr = Add<SpriteRenderer>(name, parent, x, y);
		sr.sprite = Sprite(name);
		return sr;
	}

	public static AudioClip Clip(string name)
	{
		return Resources.Load(name) as AudioClip ?? new AudioClip { name = name };
	}

	public static Label2D Label(string name, Transform parent, float x, float y, string text = "")
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<TextMesh>().text = text;
		return go.AddComponent<Label2D>();
	}

	/// <summary>A sprite with a 2D collider and a caption child, the shape Button2D expects.</summary>
	public static T Button<T>(string name, Transform parent, float x, float y, string caption = "") where T : Button2D, new()
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = Sprite(name);
		go.AddComponent<BoxCollider2D>();
		Add<TextMesh>("caption", go.transform).text = caption;
		T btn = go.AddComponent<T>();
		btn.itemWidth = 200;
		btn.itemHeight = 60;
		return btn;
	}

	public static Button2D Button(string name, Transform parent, float x, float y, Button2D.Tags tag = Button2D.Tags.Story, string caption = "")
	{
		Button2D btn = Button<Button2D>(name, parent, x, y, caption);
		btn.Tag = tag;
		return btn;
	}

	public static T Panel<T>(string name, Transform parent, float x, float y, int width, int height) where T : GameObject2D, new()
	{
		T panel = Add<T>(name, parent, x, y);
		panel.itemWidth = width;
		panel.itemHeight = height;
		return panel;
	}

	/// <summary>Main camera (tag MainCamera) with the 2D UI camera.</summary>
	public static Camera Camera()
	{
		GameObject go = Obj("Main Camera", null, 0, 0, -10);
		go.tag = "MainCamera";
		go.AddComponent<Camera2D>();
		return go.AddComponent<Camera>();
	}

	/// <summary>Full-view fade overlay drawn by its renderer, with a collider that blocks input while fading.</summary>
	public static FadeScreen Fade(FadeScreen.Type type)
	{
		GameObject go = Obj("FadeScreen");
		go.AddComponent<MeshRenderer>().enabled = false;
		FadeScreen fade = go.AddComponent<FadeScreen>();
		fade.splash = go.AddComponent<GUITexture>();
		fade.splash.enabled = false;
		fade.type = type;
		fade.duration = 1f;
		fade.splashScreen = new Texture2D(256, 256);
		fade.blackPixel = new Texture2D(1, 1);
		fade.colliderScreen = Add<BoxCollider>("fadeBlocker", go.transform);
		fade.colliderScreen.enabled = false;
		return fade;
	}

	public static Messages Messages()
	{
		return Add<Messages>("Messages");
	}
}
