using UnityEngine;
/// <summary>
/// Restores the material first, then the texture on whatever material is left.
/// </summary>
public class RecoverTexture : MonoBehaviour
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
      if (_mr.sharedMaterial == null || _mr.sharedMaterial.name.StartsWith("Default")) { //Recover if material has been destroyed or replaced by a default one
         Debug.Log("Should recover material");
         _mr.sharedMaterial = originalMaterial;
                    
      }
      // Runs after the material restore above, so a material restored this frame is checked for a
      // missing texture too.
      if (_mr.sharedMaterial != null && (_mr.sharedMaterial.mainTexture == null || _mr.sharedMaterial.name.StartsWith("Default"))) { //Recover if texture has been destroyed
         Debug.Log("Should recover texture");
       	 // Writing mainTexture on sharedMaterial changes the material asset itself, so every
       	 // renderer using that material sees the new texture.
       	 _mr.sharedMaterial.mainTexture = originalTexture;
      }
	}
}
