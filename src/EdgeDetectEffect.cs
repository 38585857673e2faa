/*
 * Filters each rendered camera image through the inherited shader material, controlled by one
 * threshold value.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Edge Detection")]
[ExecuteInEditMode]
public class EdgeDetectEffect : ImageEffectBase
{
    public float threshold = 0.2f;
	
	// Postprocess the image
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Squared before upload, so the default 0.2 reaches the shader as 0.04.
		material.SetFloat("_Treshold", threshold*threshold);
		ImageEffects.BlitWithMaterial (material, source, destination);
	}
}
