using UnityEngine;

/// <summary>
/// The UI camera; gives the screen's size in pixels.
/// </summary>
public class Camera2D : MonoBehaviour
{
	public static Camera2D Instance;

	public Size Screen2D
	{
		get { return new Size(Screen.width, Screen.height); }
	}

	void Awake()
	{
		Instance = this;
	}
}
