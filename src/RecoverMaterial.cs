using UnityEngine;
/// <summary>
/// Each frame, puts originalMaterial back on the SkinnedMeshRenderer when its material is gone or
/// its name starts with "Default".
/// </summary>
public class RecoverMaterial : MonoBehaviour
{
   public Material originalMaterial;
   SkinnedMeshRenderer _smr;

   void Awake () {
      // DontDestroyOnLoad(this) keeps the component alive across scene loads.
      DontDestroyOnLoad (this);
   }
	// Use this for initialization
	void Start ()
	{
            _smr = gameObject.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
	}
	
	// Update is called once per frame
	void Update ()
   {
      if (_smr.sharedMaterial == null || _smr.sharedMaterial.name.StartsWith("Default")) { //Recover if material has been destroyed or replaced by a default one
         Debug.Log("Should recover material");
         _smr.sharedMaterial = originalMaterial;
                    
      }
	}

   public void RecoverNow() {
	   // Looks the renderer up again, so this works even when called before Start has run.
	   _smr = gameObject.GetComponent(typeof (SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		if(_smr != null) {
			_smr.sharedMaterial = originalMaterial;
		}
   }
}
