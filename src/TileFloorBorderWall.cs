/*
 * Applies a texture flavour to a border wall mesh through setUVs, once at start and again in edit
 * mode whenever textureFlavor differs from _prevTextureFlavor.
 */
using UnityEngine;

[ExecuteInEditMode]
public partial class TileFloorBorderWall : MonoBehaviour {
	public bool borderEnabled = true;
	public string borderName;
	public int textureFlavor = 0;
	public int flavorsPerRow = 2;
	public int flavorsPerCol = 2;
	public Mesh originalMesh;
	private int _prevTextureFlavor;
	
	private MeshFilter _mf; 
	public bool useNegativeVOffsets = false;
	
	// Use this for initialization
	void Start () {
		setUVs();
	}
	
	// Update is called once per frame
	void Update () {
		if(!Application.isPlaying){
			if(_prevTextureFlavor != textureFlavor){
				setUVs();
			}
		}
	}
}
