using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Combines all enabled child meshes into one mesh per material, rooted in the local space of the
/// given object.
/// </summary>
public class CombinerUtility : MonoBehaviour
{

	//combines the objects passed
	//return the a list of the generated gameObjects
	public static System.Collections.Generic.List<GameObject> Combine (GameObject go) 
	{
		//return list
		System.Collections.Generic.List<GameObject> ret = new System.Collections.Generic.List<GameObject>();
		//option passed to the mesh combiner
		bool generateTriangles = false;
		
		// GetComponentsInChildren also returns the MeshFilter on go itself.
		Component[] filters = go.GetComponentsInChildren(typeof(MeshFilter));
		Matrix4x4 myTransform = go.transform.worldToLocalMatrix;
		//each material will have a table of meshes. all sub-meshes have to be stored in materials that used the right material
		Hashtable materialToMesh = new Hashtable();
		//for each MeshFilters in gameObject, let's store the info we need
		for (int i=0;i<filters.Length;i++) 
		{
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			// filter.mesh gives an instance of the mesh, so the triangle flip below changes that
			// copy and not the shared asset.
			instance.mesh = filter.mesh;
			
			//only combine if there is a mesh and a renderer enabled
			if (curRenderer!=null && curRenderer.enabled && instance.mesh != null) 
			{
				//go into child world space and transform the mesh coordinates to be in the parent's local coordinate space
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				
				GameObject varGO = filter.gameObject;
				GameObject obj = varGO;
				
			    // b ends up true when the total count of negative scale axes along the whole
			    // parent chain is odd, which means a mirrored transform and reversed winding. For
			    // each object the three toggles flip b once for one, two and three negative axes,
			    // which is the same as counting the axes.
			    bool b=false;
				while (obj != null) 
				{
					if ((obj.transform.localScale.x<0) || (obj.transform.localScale.y<0) || (obj.transform.localScale.z<0)) 
					{
						b=!b;
					}
					if (((obj.transform.localScale.x<0) && (obj.transform.localScale.y<0)) || ((obj.transform.localScale.x<0) && (obj.transform.localScale.z<0)) || ((obj.transform.localScale.z<0) && (obj.transform.localScale.y<0))) 
					{
						b=!b;
					}
					if ((obj.transform.localScale.x<0) && (obj.transform.localScale.y<0) && (obj.transform.localScale.z<0)) 
					{
						b=!b;
					}
					
					if (obj.transform.parent == null)
						obj = null;
					else
						obj = obj.transform.parent.gameObject;					
				}
				
				if (b) 
				{
					int[] tris = instance.mesh.triangles;
					// Swapping the first two indices of each triangle reverses its winding so the
					// faces point the right way after the mirrored transform is baked in.
					for (int j=0;j<instance.mesh.triangles.Length;j=j+3) 
					{
						int t1 = instance.mesh.triangles[j];
						int t2 = instance.mesh.triangles[j+1];
						tris[j]=t2;
						tris[j+1]=t1;
					}
					instance.mesh.triangles = tris;
					instance.mesh.Optimize();
				}
				
				//we have to assging a submesh to each material
				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) 
				{
					// With more materials than submeshes, the extra materials reuse the last
					// submesh; e.g. 3 materials on a 2-submesh mesh gives indices 0, 1, 1.
					instance.subMeshIndex = Math.Min(m, instance.mesh.subMeshCount-1);
			
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null) 
					{
						objects.Add(instance);	
					}
					else 
					{
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m],objects);
					}
				}
		
				// The source renderer is hidden so it is not drawn along with the combined mesh.
				curRenderer.enabled = false;
			}
		}
		
		foreach (DictionaryEntry de in materialToMesh) 
		{
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[]) elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
		
			//When there are more than 1 materials -> creation of more than one object
			//Only one object for each material
			if (materialToMesh.Count==1) 
			{
				if (go.GetComponent(typeof(MeshFilter))==null)
					go.AddComponent(typeof(MeshFilter));
				if (go.GetComponent("MeshRenderer")==null)
					go.AddComponent("MeshRenderer");
				
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangles);
				go.renderer.material = (Material)de.Key;
				go.renderer.enabled = true;
				
				ret.Add(go);
			}
			else
			{
				GameObject go2 = new GameObject("Combined mesh");
				// The child gets an identity local transform because the vertices are already in
				// go's local space.
				go2.transform.parent = go.transform;
				go2.transform.localScale = Vector3.one;
				go2.transform.localRotation = Quaternion.identity;
				go2.transform.localPosition = Vector3.zero;
				go2.AddComponent(typeof(MeshFilter));
				go2.AddComponent("MeshRenderer");
				go2.renderer.material = (Material)de.Key;
				MeshFilter filter = ( MeshFilter )go2.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances,generateTriangles);
				
				ret.Add(go2);
			}
		}
		
		return ret;
	}
}
