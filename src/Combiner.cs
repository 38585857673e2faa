using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Combiner : MonoBehaviour 
{
	/// <summary>
	/// Stays true until Start runs, so CalculateGrid only builds cell objects at runtime.
	/// </summary>
	private bool isEditor = true;
	public GameObject ParentObject;
	public string[] tagsToProcess = new string[0];
	public string[] goNamesToExclude = new string[0];

	public Vector3[] gridSizes = new Vector3[0];
	public Vector3[] gridOffsets = new Vector3[0];
	
	private List<GameObject[]> gameObjects;
	
	private List<GameObject>[][] grids;
	private List<Vector3[]> gridsMinMax;

	private Hashtable meshFilters;

	// Use this for initialization
	void Start () 
	{
		isEditor = false;
		if(ParentObject == null)
		{
			ParentObject = gameObject;
		}
		// The debug component is turned off once real combining starts.
		CombinerDebug debug = (CombinerDebug)(this.gameObject.GetComponent(typeof(CombinerDebug)));
		if(debug != null)
		{
			debug.enabled = false;
		}
		Init();
	}

	/// <summary>
	/// Init the combine process.
	/// </summary>
	private void Init()
	{
		gameObjects = new List<GameObject[]>();
		// One grid array per tag, indexed the same as tagsToProcess, gridSizes and gridOffsets,
		// which must be at least as long.
		grids = new List<GameObject>[tagsToProcess.Length][];
		gridsMinMax = new List<Vector3[]>();

		meshFilters = new Hashtable();
		
		for(int pos = 0; pos < tagsToProcess.Length; pos++)
		{
			GameObject[] objs = GameObject.FindGameObjectsWithTag(tagsToProcess[pos]);
			List<GameObject> gos = new List<GameObject>();
			for(int j = 0; j < objs.Length; j++)
			{
				Component[] childs = objs[j].GetComponentsInChildren(typeof(MeshFilter));
				for(int k = 0; k < childs.Length; k++)
				{
					// A mesh filter found under more than one tag is kept only by the first tag.
					if(!meshFilters.ContainsKey(childs[k]))
					{
						bool found = false;
						for(int i = 0; i < goNamesToExclude.Length; i ++)
						{
							if(childs[k].gameObject.name == goNamesToExclude[i])
							{
								found = true;
								break;
							}
						}
						if(!found)
						{
							meshFilters.Add(childs[k],childs[k].gameObject);
							gos.Add(childs[k].gameObject);
						}
					}
				}
			}
			
			// One empty tag stops the whole process, and later tags are not processed.
			if(gos.Count == 0)
			{
				Debug.Log("Combiner error. There is not objects to combine. Script aborted.");
				return;
			}
			
			gameObjects.Add(gos.ToArray());
			
			CalculateGrid(pos);
		}
	}

	/// <summary>
	/// Calculates the grid.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void CalculateGrid(int pos)
	{
		GameObject[] gos = gameObjects[pos];
		
		// gridsMinMax is appended in tag order, so its index matches pos only while no earlier tag
		// was skipped.
		gridsMinMax.Add(CalculateMinMax(gos,pos));
		
		Vector3[] minMax = GetMinMax(pos);
		int[] gridSize = GetGridSize(pos);
		
		int rows = gridSize[0];
		// Index 1 holds the column count, used with rows to build the y and z strides.
		int columns = gridSize[1];
		int size = gridSize[3];
		
		grids[pos] = new List<GameObject>[size];
		
		for(int i = 0; i < gos.Length; i++)
		{
			Vector3 dif = gos[i].transform.position - minMax[0];
			int row = (int)Mathf.Floor(dif.x / gridSizes[pos].x);
			int column = (int)Mathf.Floor(dif.y / gridSizes[pos].y);
			int depth = (int)Mathf.Floor(dif.z / gridSizes[pos].z);
			// Cell index is built from the x, y and z cells with the strides set above; a cell is
			// only created once an object lands in it.
			if(grids[pos][row + column * rows + depth * rows * columns] == null)
			{
				grids[pos][row + column * rows + depth * rows * columns] = new List<GameObject>();
			}
			grids[pos][row + column * rows + depth * rows * columns].Add(gos[i]);
		}
		
		for(int i = 0; i < grids[pos].Length; i++)
		{
			if(grids[pos][i] != null && grids[pos][i].Count > 0)
			{
				// The first object in the cell sets where the parent object is placed, snapped
				// down to the cell's corner.
				Vector3 position = grids[pos][i][0].transform.position - minMax[0];
				
				string name = tagsToProcess[pos] + "_" + i;
				
				if(!isEditor)
				{
					GameObject go = new GameObject();
					
					go.transform.parent = this.ParentObject.transform;
					go.name = name;
					go.transform.position = new Vector3(
						minMax[0].x + Mathf.Floor (position.x / gridSizes[pos].x) * gridSizes[pos].x,
						minMax[0].y + Mathf.Floor (position.y / gridSizes[pos].y) * gridSizes[pos].y,
						minMax[0].z + Mathf.Floor (position.z / gridSizes[pos].z) * gridSizes[pos].z );
					
					for(int j = 0; j < grids[pos][i].Count; j++)
					{
						// Objects are moved under the cell object before combining, since Combine
						// works on that object.
						grids[pos][i][j].transform.parent = go.transform;
					}
					
					// Can't combine a single object
					if(grids[pos][i].Count > 1)
					{
						CombinerUtility.Combine(go);
					}
				}
			}
		}
	}

	/// <summary>
	/// Calculates the minimum and maximums extends of the objects vector.
	/// </summary>
	/// <returns>The minimum and maximums extends of the objects vector.</returns>
	/// <param name="gos">Objects.</param>
	/// <param name="pos">Position.</param>
	private Vector3[] CalculateMinMax(GameObject[] gos, int pos)
	{
		if(gos == null || gos.Length == 0)
		{
			return null;
		}
		// The minimum is pulled back by the offset's absolute value on each axis, leaving margin
		// before the first cell.
		Vector3 min = new Vector3(
			gos[0].transform.position.x - Mathf.Abs(gridOffsets[pos].x),
			gos[0].transform.position.y - Mathf.Abs(gridOffsets[pos].y),
			gos[0].transform.position.z - Mathf.Abs(gridOffsets[pos].z));
		// The maximum uses object pivots with no offset.
		Vector3 max = new Vector3(gos[0].transform.position.x,gos[0].transform.position.y,gos[0].transform.position.z);
		for(int i = 1; i < gos.Length; i++)
		{
			max.x = Mathf.Max(max.x, gos[i].transform.position.x);
			max.y = Mathf.Max(max.y, gos[i].transform.position.y);
			max.z = Mathf.Max(max.z, gos[i].transform.position.z);
			
			min.x = Mathf.Min(min.x, gos[i].transform.position.x - Mathf.Abs(gridOffsets[pos].x));
			min.y = Mathf.Min(min.y, gos[i].transform.position.y - Mathf.Abs(gridOffsets[pos].y));
			min.z = Mathf.Min(min.z, gos[i].transform.position.z - Mathf.Abs(gridOffsets[pos].z));
		}
		
		Vector3[] aux = new Vector3[2];
		aux[0] = min;
		aux[1] = max;
		
		return aux;
	}
	
	//------------------------- PUBLIC METHODS ----------------------------------
	/// <summary>
	/// Rebuild the the combined meshes.
	/// </summary>
	public void Rebuild()
	{
		Init();
	}
	
	/// <summary>
	/// Gets the minimum and maximums extends of all combined objects. This can be usefull to set up the objects container camera.
	/// </summary>
	/// <returns>The minimum and maximums extends of the combined objects vector.</returns>
	/// <param name="pos">Position.</param>
	public Vector3[] GetMinMax(int pos)
	{
		return gridsMinMax[pos];
	}
	
	/// <summary>
	/// Returns the total objects combined grid size in cellsize units.
	/// </summary>
	/// <returns>The grid size.</returns>
	/// <param name="pos">Position.</param>
	public int[] GetGridSize(int pos)
	{
		Vector3[] aux = GetMinMax(pos);
		Vector3 dif = aux[1] - aux[0];
		// Cell counts are the floored span plus one, e.g. a 25-unit span with 10-unit cells gives 3.
		// A zero span gives 1 on that axis.
		int rows = (int)Mathf.Floor(dif.x / gridSizes[pos].x) + 1;
		int columns = (int)Mathf.Floor(dif.y / gridSizes[pos].y) + 1;
		int depth = (int)Mathf.Floor(dif.z / gridSizes[pos].z) + 1;
		int[] r = new int[4];
		r[0] = rows;
		r[1] = columns;
		r[2] = depth;
		r[3] = rows * columns * depth;
		return r;
	}
	
	/// <summary>
	/// Return all gameobjects combined with the tag in the tagsToProcess indexed by pos.
	/// </summary>
	/// <returns>The game objects by position.</returns>
	/// <param name="pos">Position.</param>
	public GameObject[] GetGameObjectsByPos(int pos)
	{
		return gameObjects[pos];
	}
}
