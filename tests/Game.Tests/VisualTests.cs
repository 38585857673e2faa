using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Camera, cinematics, colour effects, mesh combining and GUI animation. Nothing is drawn, so each
/// test reads the state the game code leaves: material colours, positions, meshes.
/// </summary>
public class VisualTests
{
	private const float Eps = 0.01f;

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	private static void AssertNear(Vector3 expected, Vector3 actual, float eps)
	{
		Assert.True(Vector3.Distance(expected, actual) < eps, "expected " + expected + " got " + actual);
	}

	[Fact]
	public void NeonTintMovesToItsSecondColourAndBack()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject neon = new GameObject("neon");
		neon.AddComponent(typeof(MeshRenderer));
		neon.AddComponent(typeof(RandomColor));
		neon.AddComponent(typeof(Neon));
		Engine.EndScene();

		// Neon's first configuration: red, alpha 80 to 40 (of 255) over 500 ms with no variation;
		// 50 ms frames make a leg 10 frames long.
		List<float> alpha = new List<float>();
		for (int i = 0; i < 22; i++)
		{
			Engine.Frame();
			alpha.Add(neon.renderer.material.GetColor("_TintColor").a);
		}
		Assert.Equal(247 / 255f, neon.renderer.material.GetColor("_TintColor").r, 3);
		Assert.Equal(80 / 255f, alpha[0], 3);
		Assert.Equal(60 / 255f, alpha[5], 3);
		Assert.Equal(40 / 255f, alpha[10], 3);
		Assert.Equal(60 / 255f, alpha[16], 3);
		Assert.Equal(80 / 255f, alpha[21], 3);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CinematicPlayedByNameMovesItsObjectAlongTheSplineAndStopsAtTheEnd()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject box = new GameObject("box");
		GameObject manager = new GameObject("Cinematics");
		manager.AddComponent(typeof(CinematicManager));
		GameObject intro = Child("intro", manager);
		intro.AddComponent(typeof(Cinematic));
		GameObject mover = Child("mover", intro);
		Vector3[] nodes = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 0) };
		for (int i = 0; i < nodes.Length; i++)
		{
			GameObject node = Child("n" + i, mover);
			node.transform.position = nodes[i];
			((CinObjectNode)node.AddComponent(typeof(CinObjectNode))).frameTo = 10 * i;
		}
		CinMovObject cin = (CinMovObject)mover.AddComponent(typeof(CinMovObject));
		cin.objectToTransform = box;
		Engine.EndScene();
		Engine.Frame();

		CinematicManager.PlayCinematic("intro");
		// The last node is reached at frame 30 at 30 fps: one second, 20 frames of 50 ms. The
		// curve runs from the second node to the third, bulging beyond the straight line z = 10.
		Engine.Frame();
		AssertNear(new Vector3(0.4f, 0, 10.31f), box.transform.position, 0.02f);
		for (int i = 1; i < 10; i++)
			Engine.Frame();
		AssertNear(new Vector3(5, 0, 11.25f), box.transform.position, 0.1f);
		for (int i = 0; i < 15; i++)
			Engine.Frame();
		AssertNear(nodes[2], box.transform.position, Eps);
		Assert.True(CinematicManager.GetCinematic("intro").IsPlaying());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CombinerMergesTaggedMeshesIntoOneMeshPerCell()
	{
		Engine.Reset();
		Engine.BeginScene();
		Material stone = new Material(Shader.Find("Diffuse"));
		List<GameObject> walls = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			GameObject wall = new GameObject("wall" + i);
			wall.tag = "Wall";
			wall.transform.position = new Vector3(1 + i, 0, 0);
			Mesh mesh = new Mesh();
			mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) };
			mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) };
			mesh.triangles = new int[] { 0, 1, 2 };
			((MeshFilter)wall.AddComponent(typeof(MeshFilter))).sharedMesh = mesh;
			((Renderer)wall.AddComponent(typeof(MeshRenderer))).sharedMaterial = stone;
			walls.Add(wall);
		}
		Combiner combiner = (Combiner)new GameObject("Level").AddComponent(typeof(Combiner));
		combiner.tagsToProcess = new string[] { "Wall" };
		combiner.gridSizes = new Vector3[] { new Vector3(50, 50, 50) };
		combiner.gridOffsets = new Vector3[] { new Vector3(1, 1, 1) };
		Engine.EndScene();
		Engine.Frame();

		// Both walls fall in one cell, placed at the corner (0, -1, -1) of the pulled-back bounds.
		GameObject cell = GameObject.Find("Wall_0");
		Assert.NotNull(cell);
		AssertNear(new Vector3(0, -1, -1), cell.transform.position, Eps);
		Mesh combined = ((MeshFilter)cell.GetComponent(typeof(MeshFilter))).mesh;
		Vector3[] v = combined.vertices;
		Assert.Equal(6, v.Length);
		AssertNear(new Vector3(1, 1, 1), v[0], Eps);
		AssertNear(new Vector3(3, 1, 1), v[4], Eps);
		Assert.Equal(new int[] { 0, 1, 2, 3, 4, 5 }, combined.triangles);
		Assert.Equal(new Vector2(1, 0), combined.uv[4]);
		Assert.Same(stone, cell.renderer.sharedMaterial);
		Assert.True(cell.renderer.enabled);
		Assert.False(walls[0].renderer.enabled);
		Assert.False(walls[1].renderer.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EyeBirdCameraKeepsItsOffsetFromThePlayer()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject player = new GameObject("hero");
		player.tag = "Player";
		player.transform.position = new Vector3(10, 0, 20);
		GameObject cam = new GameObject("camera");
		Camera camera = (Camera)cam.AddComponent(typeof(Camera));
		cam.AddComponent(typeof(CameraEyeBird));
		Engine.EndScene();
		Engine.Frame();

		// 3 above and 6.5 behind, looking down 24.1 degrees through a 40 degree field of view.
		AssertNear(new Vector3(10, 3, 13.5f), cam.transform.position, Eps);
		Assert.Equal(40f, camera.fieldOfView);
		player.transform.position = new Vector3(14, 1, 30);
		Engine.Frame();
		AssertNear(new Vector3(14, 4, 23.5f), cam.transform.position, Eps);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void InterferenceSweepsDownTheScreenAndStartsOver()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject band = new GameObject("interference");
		GuiTexture texture = (GuiTexture)band.AddComponent(typeof(GuiTexture));
		texture.height = 100;
		band.AddComponent(typeof(AnimInterference));
		Engine.EndScene();

		// One sweep takes slideDuration (1 s, 20 frames) from y = -100 towards the bottom,
		// y = 500; the frame that ends it starts the next one from the top.
		List<int> y = new List<int>();
		for (int i = 0; i < 30; i++)
		{
			Engine.Frame();
			y.Add(texture.y);
		}
		Assert.Equal(-100, y[0]);
		Assert.InRange(y[10], 190, 210);
		int restart = 1;
		while (y[restart] >= y[restart - 1])
			restart++;
		Assert.InRange(restart, 20, 21);
		Assert.InRange(y[restart - 1], 460, 500);
		Assert.Equal(-100, y[restart]);
		Assert.InRange(y[29], 100, 300);
		Assert.Empty(Engine.Exceptions);
	}
}
