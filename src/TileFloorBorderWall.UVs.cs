using UnityEngine;

public partial class TileFloorBorderWall : MonoBehaviour {
	/// <summary>
	/// Shows texture flavor textureFlavor of an atlas of flavorsPerRow columns by flavorsPerCol
	/// rows. originalMesh's uvs lie in the cell of flavor 0; flavors are numbered along a row
	/// first, and the uvs are moved by whole cells: right for columns, and up for rows, or down
	/// with useNegativeVOffsets. The filter gets a new mesh, so originalMesh keeps its uvs.
	/// </summary>
	private void setUVs() {
		_prevTextureFlavor = textureFlavor;
		
		if(_mf == null){
			_mf = (MeshFilter)GetComponent(typeof(MeshFilter));
		}
		// Without a mesh set in the inspector the filter's own mesh is the original.
		if(originalMesh == null){
			originalMesh = _mf.sharedMesh;
		}
		
		float cellWidth = 1.0f / flavorsPerRow;
		float cellHeight = 1.0f / flavorsPerCol;
		int column = textureFlavor % flavorsPerRow;
		int row = textureFlavor / flavorsPerRow;
		
		// Flavor 3 on a 2x2 atlas is column 1, row 1: an offset of (0.5, 0.5), or (0.5, -0.5).
		Vector2 offset = new Vector2(column * cellWidth, row * cellHeight);
		if(useNegativeVOffsets){
			offset.y = -offset.y;
		}
		
		Vector2[] originalUVs = originalMesh.uv;
		Vector2[] uvs = new Vector2[originalUVs.Length];
		for(int i = 0; i < uvs.Length; i++){
			uvs[i] = new Vector2(originalUVs[i].x + offset.x, originalUVs[i].y + offset.y);
		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = originalMesh.vertices;
		mesh.normals = originalMesh.normals;
		mesh.uv = uvs;
		mesh.triangles = originalMesh.triangles;
		_mf.mesh = mesh;
	}
}
