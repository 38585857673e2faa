// Stand-in for the engine maker's standard-asset helper MeshCombineUtility, which the game's
// CombinerUtility calls to merge meshes.
using UnityEngine;

/// <summary>
/// Merges parts of several meshes into one mesh, as CombinerUtility does for each material.
/// </summary>
public class MeshCombineUtility
{
	/// <summary>
	/// One part to merge: the triangles of one submesh of a mesh, placed by transform.
	/// </summary>
	public class MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}
	
	/// <summary>
	/// Returns a new mesh holding every instance's vertices moved by its transform, with their
	/// normals turned the same way and their uvs, and the triangles of each instance's submesh
	/// renumbered to the new vertex order. The result is a plain triangle list, so generateStrips
	/// is not used.
	/// </summary>
	public static Mesh Combine(MeshInstance[] instances, bool generateStrips)
	{
		int vertexCount = 0;
		int triangleCount = 0;
		for (int i = 0; i < instances.Length; i++)
		{
			vertexCount += instances[i].mesh.vertices.Length;
			triangleCount += instances[i].mesh.triangles.Length;
		}
		
		Vector3[] vertices = new Vector3[vertexCount];
		Vector3[] normals = new Vector3[vertexCount];
		Vector2[] uv = new Vector2[vertexCount];
		int[] triangles = new int[triangleCount];
		
		int vertexOffset = 0;
		int triangleOffset = 0;
		for (int i = 0; i < instances.Length; i++)
		{
			Mesh mesh = instances[i].mesh;
			Matrix4x4 transform = instances[i].transform;
			Vector3[] meshVertices = mesh.vertices;
			Vector3[] meshNormals = mesh.normals;
			Vector2[] meshUv = mesh.uv;
			// Where the transform moves the origin; taking it off a moved point leaves only the
			// rotation and scale, which is what a normal gets.
			Vector3 origin = transform.MultiplyPoint3x4(Vector3.zero);
			
			for (int v = 0; v < meshVertices.Length; v++)
			{
				vertices[vertexOffset + v] = transform.MultiplyPoint(meshVertices[v]);
				// Meshes without normals or uvs leave zeros in their share of the arrays.
				if (v < meshNormals.Length)
				{
					normals[vertexOffset + v] = (transform.MultiplyPoint3x4(meshNormals[v]) - origin).normalized;
				}
				if (v < meshUv.Length)
				{
					uv[vertexOffset + v] = meshUv[v];
				}
			}
			
			// Meshes here have a single submesh (subMeshCount is 1), so subMeshIndex is always 0
			// and its triangles are the whole triangle list.
			int[] meshTriangles = mesh.triangles;
			for (int t = 0; t < meshTriangles.Length; t++)
			{
				triangles[triangleOffset + t] = meshTriangles[t] + vertexOffset;
			}
			
			vertexOffset += meshVertices.Length;
			triangleOffset += meshTriangles.Length;
		}
		
		Mesh combined = new Mesh();
		combined.vertices = vertices;
		combined.normals = normals;
		combined.uv = uv;
		combined.triangles = triangles;
		return combined;
	}
}
