using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static void BuildSplash() { }
	static void BuildGameOver() { }
	static void BuildMissionComplete() { }
}
