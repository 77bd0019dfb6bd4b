using UnityEngine;

public static class LevelScene
{
	public static void BuildStory() { }
	public static void BuildSurvival() { }
}
