// Stand-in for the engine maker's standard-asset helper ImageEffects, which the game's
// EdgeDetectEffect calls; it binds the source image and draws nothing.
using UnityEngine;

/// <summary>
/// Helper for image effects: copies a source image into a destination through a material.
/// </summary>
public class ImageEffects
{
	/// <summary>
	/// Binds source as the material's _MainTex, the input of the effect's shader. Nothing is
	/// drawn, so destination is left as it is.
	/// </summary>
	public static void BlitWithMaterial(Material material, RenderTexture source, RenderTexture destination)
	{
		material.SetTexture("_MainTex", source);
	}
}
