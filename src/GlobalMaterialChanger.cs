/*
 * At Start, assigns materialReplacement to every renderer under rootGameObject. It does nothing if
 * either field is unset.
 */
using UnityEngine;

public class GlobalMaterialChanger : MonoBehaviour {
	public GameObject rootGameObject;
	public Material materialReplacement;
	
	// Use this for initialization
	void Start () {
		if(rootGameObject == null)
		{
			return;	
		}
		
		if(materialReplacement == null)
		{
			return;	
		}
		
		RecursiveMaterialChanger(rootGameObject, materialReplacement);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Depth-first: a parent's renderer is set before its children, and objects without a renderer
	/// are still descended into.
	/// </summary>
	void RecursiveMaterialChanger(GameObject parent, Material mat)
	{
		
		int countChildren = parent.transform.GetChildCount();
		
		if(parent.renderer != null)
		{
			parent.renderer.material = mat;
		}
		
		for(int i = 0 ; i < countChildren ; i ++)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			RecursiveMaterialChanger(child, mat);
		}
	}
}
