using UnityEngine;
/// <summary>
/// Restores only a destroyed material; a material named "Default..." is left as it is.
/// </summary>
public class RecoverMaterialOnly : MonoBehaviour
{
   public Material originalMaterial;

   void Awake () {
      DontDestroyOnLoad (this);
   }
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
   {
	   if(gameObject.renderer.sharedMaterial == null) { //Recover if material has been destroyed
		  Debug.Log("Should recover material (RecoverMaterialOnly)");
		  gameObject.renderer.sharedMaterial = originalMaterial;
	   } 
	}
}
