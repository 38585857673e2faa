using UnityEngine;
public class RecoverTexturePreloader : MonoBehaviour
{
   public Material originalMaterial;
   public Texture originalTexture;
   MeshRenderer _mr;

   void Awake () {
      DontDestroyOnLoad (this);
   }
	// Use this for initialization
	void Start ()
	{
            _mr = gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
	}
	
	// Update is called once per frame
	void Update ()
   {
      if (_mr.sharedMaterial == null) { //Recover if material has been destroyed
         Debug.Log("Should recover material");
         _mr.sharedMaterial = originalMaterial;
                    
      }

	  // This check reads the name without a null test, so it depends on the restore above leaving
	  // a non-null material.
	  if (_mr.sharedMaterial.name.StartsWith("Default")) { //Recover if material has been replaced by a default one
         Debug.Log("Should recover material");
         _mr.sharedMaterial = originalMaterial;
                    
      }
      // Both checks above may have set the material this frame; this runs afterwards, on the
      // result.
      if (_mr.sharedMaterial != null && _mr.sharedMaterial.mainTexture == null) { //Recover if texture has been destroyed
         Debug.Log("Should recover texture");
       	 _mr.sharedMaterial.mainTexture = originalTexture;
      }
	}
}
