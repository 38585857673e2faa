using UnityEngine;

/// <summary>
/// Runs in the editor as well as in play mode, so the grids and cubes show while the scene is being
/// edited.
/// </summary>
[ExecuteInEditMode]
public class CombinerDebug : MonoBehaviour 
{
	private Combiner dm;

	//array of colors in the grid gizmos
	public Color[] GridColors = new Color[0];
	//array of true/false for each grid gizmos. if true the drawing of the grid must be done
	public bool[] DrawGrid = new bool[0];
	//array of true/false for each cube gizmos. if true the drawing of the cube must be done
	public bool[] DrawCubes = new bool[0];
	
	//two different values for the level of the grid. to avoid that the two voxel is in the same position
	public int[] GridsY = new int[0];

//methods

	/// <summary>
	/// Gets the Combiner component from the gameObject. later Rebuild initialization
	/// </summary>
	void Awake () 
	{
		// Assumes a Combiner on the same object; without one every later call on dm throws a
		// NullReferenceException.
		dm = (Combiner)gameObject.GetComponent(typeof(Combiner));
		Rebuild();
	}
	
	/// <summary>
	/// Call each frame
	/// </summary>
	void Update () 
	{
	    // Update is only called on enabled behaviours, so this check matters only if the method is
	    // invoked directly.
	    if (!enabled)
            return;
		//if there is one different - rebuild the arrays
		if ((dm.tagsToProcess.Length!=GridColors.Length) || (dm.tagsToProcess.Length!=DrawGrid.Length)
			|| (dm.tagsToProcess.Length!=GridsY.Length) || (dm.tagsToProcess.Length!=DrawCubes.Length)) {
			
			//Initialize tables
			//one color for each different voxel tag 
			Color[] newColors = new Color[dm.tagsToProcess.Length];
			//two different values for the level of the grid, in order to avoid that the two voxel is in the same position
			bool[] newDrawGrid = new bool[dm.tagsToProcess.Length];
			// The four arrays are rebuilt together whenever any one's length differs from
			// tagsToProcess, so they always stay the same length and OnDrawGizmos can index all of
			// them by one i.
			int[] newGridsY = new int[dm.tagsToProcess.Length];
			bool[] newDrawCubes = new bool[dm.tagsToProcess.Length];
			
			// Existing entries are kept by index; the index out of range exception thrown past the
			// old length is what selects the default. Shrinking drops the tail entries.
			for (int i=0;i<newColors.Length;i++) {
				try {
					newColors[i]=GridColors[i];
				} catch {
					//if the old color does not exist
					newColors[i]=new Color();
					// New entries get a random color so neighbouring tags are easy to tell apart;
					// the alpha is left at the Color default.
					newColors[i].r = Random.RandomRange(0.0f,1.0f);
					newColors[i].g = Random.RandomRange(0.0f,1.0f);
					newColors[i].b = Random.RandomRange(0.0f,1.0f);
				}
				try {
					newDrawGrid[i]=DrawGrid[i];
				} catch {
					//if the old DrawGrid does not exist
					newDrawGrid[i]=false;
				}
				try {
					newDrawCubes[i]=DrawCubes[i];
				} catch {
					//if the old DrawCubes does not exist
					newDrawCubes[i]=false;
				}
				// Default grid levels step by ten per tag, e.g. tags 0, 1, 2 get 10, 20, 30, so
				// two grids never share a height.
				try {
					newGridsY[i]=GridsY[i];
				} catch {
					//if the old GridsY does not exist
					newGridsY[i]=i*10+10;
				}
			}
			GridColors = newColors;
			DrawGrid = newDrawGrid;
			DrawCubes = newDrawCubes;
			GridsY = newGridsY;
		}
		// The Combiner is rebuilt every frame, even when the arrays were not resized.
		Rebuild();
	}
	
	/// <summary>
	/// Update the debug structures
	/// </summary>
	void Rebuild() 
	{
		dm.Rebuild();
	}
	
	/// <summary>
	/// Function that draws gizmos in the scene - called each frame
	/// </summary>
	void OnDrawGizmos() 
	{
	    if (!enabled)
            return;
		
		// DrawGrid and DrawCubes have the same length after Update, but OnDrawGizmos can run
		// before the first Update; the empty initial arrays make the loop draw nothing in that
		// case.
		for (int i=0;i<DrawGrid.Length;i++) {
			if (DrawGrid[i])
				DrawG(i);
			if (DrawCubes[i])
				DrawC(i);
		}
	}
	
	/// <summary>
	/// Draws the grid gizmos
	/// </summary>
	/// <param name='pos'>Position in the arrays of the grids. Because there can be more than one grid. Actually, each voxel has its own grid</param>
	void DrawG(int pos)
	{
		// A fresh Color is built so the gizmo is always drawn fully opaque, whatever alpha the
		// stored color has.
		Color col = new Color(GridColors[pos].r,GridColors[pos].g,GridColors[pos].b);
		Gizmos.color = col;
		
		// Only element 0 of the returned array is used, as the minimum corner the grid starts
		// from.
		Vector3[] differentYs = dm.GetMinMax(pos);
		
		int[] gridSizesInt = dm.GetGridSize(pos);
		int gridSizeX = gridSizesInt[0];
		int gridSizeY = gridSizesInt[1];
		int gridSizeZ = gridSizesInt[2];
		
		// The loops use <= so a grid of N cells draws N+1 lines per axis; e.g. size 3 draws lines
		// at 0, 1, 2 and 3 cell widths.
		for (int i=0; i<=gridSizeX; i++)
		{
			Vector3 lowerVECT = new Vector3();
			Vector3 upperVECT = new Vector3();
			
			for (int k=0; k<=gridSizeZ; k++)
			{
				// Vertical lines, one per (i, k) grid corner, running the full grid height.
				lowerVECT.x = differentYs[0].x + (dm.gridSizes[pos].x * i);
				lowerVECT.y = differentYs[0].y;
				lowerVECT.z = differentYs[0].z + (dm.gridSizes[pos].z * k);

				upperVECT.x = differentYs[0].x + (dm.gridSizes[pos].x * i);
				upperVECT.y = differentYs[0].y + (dm.gridSizes[pos].y * gridSizeY);
				upperVECT.z = differentYs[0].z + (dm.gridSizes[pos].z * k);
				
				Gizmos.DrawLine(lowerVECT, upperVECT);
				
				for (int l=0; l<=gridSizeY; l++)
				{
					// Lines along Z at each X column and Y level; these do not depend on k, so the
					// same line is drawn again for every k.
					lowerVECT.x = differentYs[0].x + (dm.gridSizes[pos].x * i);
					lowerVECT.y = differentYs[0].y + (dm.gridSizes[pos].y * l);
					lowerVECT.z = differentYs[0].z;
	
					upperVECT.x = differentYs[0].x + (dm.gridSizes[pos].x * i);
					upperVECT.y = differentYs[0].y + (dm.gridSizes[pos].y * l);
					upperVECT.z = differentYs[0].z + (dm.gridSizes[pos].z * gridSizeZ);
					
					Gizmos.DrawLine(lowerVECT, upperVECT);
					
					// Lines along X at each Z row and Y level; they do not depend on i, so each is
					// drawn again for every i.
					lowerVECT.x = differentYs[0].x;
					lowerVECT.y = differentYs[0].y + (dm.gridSizes[pos].y * l);
					lowerVECT.z = differentYs[0].z + (dm.gridSizes[pos].z * k);
	
					upperVECT.x = differentYs[0].x + (dm.gridSizes[pos].x * gridSizeX);
					upperVECT.y = differentYs[0].y + (dm.gridSizes[pos].y * l);
					upperVECT.z = differentYs[0].z + (dm.gridSizes[pos].z * k);
					
					Gizmos.DrawLine(lowerVECT, upperVECT);
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the cube gizmos
	/// </summary>
	/// <param name='pos'>Position in the arrays of the cubes. Because there can be more than one cubes. Actually, each voxel has its own cubes</param>
	void DrawC(int pos)
	{
		Color col = new Color(GridColors[pos].r,GridColors[pos].g,GridColors[pos].b);
		Gizmos.color = col;
		
		GameObject[] gObjects = dm.GetGameObjectsByPos(pos);
		for (int i=0;i<gObjects.Length;i++) {
			MeshFilter meshF = (MeshFilter)gObjects[i].GetComponent(typeof(MeshFilter));
			if (meshF!=null) {
				Mesh ms = meshF.sharedMesh;
				Bounds bo = ms.bounds;
				// The cube is placed at the world position plus the mesh bounds centre, ignoring
				// rotation and scale, and is always one unit in size.
				Vector3 vect = bo.center + gObjects[i].transform.position;
				Vector3 vect2 = new Vector3(1.0f,1.0f,1.0f);
				Gizmos.DrawCube(vect,vect2);
			}
		}
	}
}
