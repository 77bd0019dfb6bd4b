using UnityEngine;

public static class ExamplesScene
{
	public static void Build() { }
}
