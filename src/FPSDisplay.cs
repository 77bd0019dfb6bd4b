/*
 * Counts frames in roughly one-second windows, publishes the last window's count in the static FPS
 * and draws it on screen.
 */
using UnityEngine;

public class FPSDisplay: MonoBehaviour
{
	public static int FPS;
	public float timeA;
	public int fps;
	public int lastFPS;
	
	private void Start()
	{
		timeA = Time.time;
		DontDestroyOnLoad(this);
	}
	
	private void Update()
	{
		if (Time.time - timeA <= 1)
			fps++;
		else
		{
			lastFPS = fps + 1;
			timeA = Time.time;
			fps = 0;
		}	
		FPS = lastFPS;
	}
	
	private void OnGUI()
	{
		GUI.Box(new Rect(10, 100, 200, 25), "FPS: " + FPS);
	}
}
