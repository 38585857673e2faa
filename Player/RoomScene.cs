using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static GameObject BuildMainGuiPrefab(GameObject master) { return null; }
	static void BuildRoom(string name) { }
}
