using UnityEngine;

[AddComponentMenu("")] // Hide in menu
[RequireComponent (typeof(Camera))]
public class ImageEffectBase : MonoBehaviour {

    public Shader shader;
    Material m_Material;

    // Called when start
    protected void Start(){
        // Disable if we don't support image effects
        if (!SystemInfo.supportsImageEffects) {
            // A disabled component gets no OnRenderImage calls.
            enabled = false;
            return;
        }
		
        // Disable the image effect if the shader can't
        // run on the users graphics card
        if (!shader.isSupported) {
            enabled = false;
        }
    }
		
    protected Material material {
        get {
            // Makes sure we exist
            if (m_Material == null) {
                // The material is created on first use, and again after OnDisable has destroyed
                // it.
                m_Material = new Material(shader);
                // It is neither saved with the scene nor unloaded automatically, so OnDisable must
                // destroy it.
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
			
            return m_Material;
        }
    }

    // Called when we are disabled to cleanup
    protected void OnDisable() {
        if (m_Material) {
            DestroyImmediate(m_Material);
        }
    }
}
