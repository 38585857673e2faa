/*
 * Builds a halo copy of a lightsaber mesh on this object and keeps it in step. The first
 * successful SetMesh adds a MeshFilter and a MeshRenderer here, copies the lightsaber's mesh and
 * applies the material with its _Thickness. Later calls only re-copy the shared mesh. SetMaterial
 * needs that first call to have succeeded.
 */
using UnityEngine;

public class HaloGenerator : MonoBehaviour {
	
	public GameObject lightsaber;
	public Material lightsaberMaterial;
	public float thickness = 0.05f;
	MeshFilter lightsaberMeshFilter;
	MeshFilter lightsaberMeshFilterOriginal;
	MeshRenderer lightsaberMeshRenderer;
	bool readed = false;
	
	void Start () {
	}
	
	public void SetMesh(){
		if(!readed){
			lightsaberMeshFilterOriginal = lightsaber.GetComponent(typeof(MeshFilter)) as MeshFilter;
			 // Returns without setting readed, so a later call tries the setup again.
			 if(lightsaberMeshFilterOriginal == null) return;
			if(lightsaberMaterial == null) return;
			lightsaberMeshRenderer = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
			lightsaberMeshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
			
			lightsaberMeshFilter.mesh = lightsaberMeshFilterOriginal.mesh;
			lightsaberMeshRenderer.material = lightsaberMaterial;
			lightsaberMeshRenderer.material.SetFloat("_Thickness", thickness);
			readed = true;
		}else{
			lightsaberMeshFilter.sharedMesh = lightsaberMeshFilterOriginal.sharedMesh;
		}
	}
	
	public void SetMaterial(Material m){
		lightsaberMeshRenderer.material = m;
		lightsaberMeshRenderer.material.SetFloat("_Thickness", thickness);
	}
}
