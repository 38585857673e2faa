using UnityEngine;

/* This script simply renders some animated textures to show a simple but nice looking water
 */

// This script makes it possible to see the water in action from the Editor
[ExecuteInEditMode]

public class WaterSimple : MonoBehaviour {
    /// <summary>
    /// Runs every frame, also in the Editor because of ExecuteInEditMode. It writes into the shared
    /// material, so every object using that material animates together.
    /// </summary>
    void Update () {
		// Without a renderer there is nothing to animate, so the frame is skipped quietly.
		if (!renderer) return;
		
		// sharedMaterial avoids creating a per-object material copy on each frame.
		Material mat = renderer.sharedMaterial;
		// A renderer with no material assigned is skipped.
		if (!mat) return;
		
		// WaveSpeed x and y drive the first layer. Its z and w drive the second layer.
		Vector4 waveSpeed = mat.GetVector("WaveSpeed");
		// This value is inverted below, so it must be non-zero.
		float waveScale =   mat.GetFloat("_WaveScale");
		
		// Dividing by 40 slows the scroll. For example, at 80 seconds t is 2.
		float t = Time.time / 40;
		
		// The offset grows linearly with time. A speed of (3, 1) at t = 2 gives a translation of
		// (6, 2).
		Vector3 animationValue =  new Vector3(t * waveSpeed.x, t * waveSpeed.y, 0.0f);
		// The tiling is the inverse of the scale. A _WaveScale of 0.1 gives 10 in x and y, and z
		// stays at 1.
		Vector3 trsScale = new Vector3(1.0f/waveScale, 1.0f/waveScale, 1);
		// The matrix combines the offset with the scale, with no rotation.
		Matrix4x4 waveMatrix = Matrix4x4.TRS(animationValue, Quaternion.identity, trsScale );
		mat.SetMatrix("_WaveMatrix", waveMatrix);
		
		// The second layer scrolls independently, using the z and w speeds.
		animationValue =  new Vector3(t * waveSpeed.z, t * waveSpeed.w, 0.0f);
		// The whole vector is multiplied, z included. A _WaveScale of 0.1 gives (4.5, 4.5, 0.45).
		waveMatrix = Matrix4x4.TRS(animationValue, Quaternion.identity, trsScale * 0.45f);
		// Both matrices are rewritten each frame so the two layers stay in step.
		mat.SetMatrix("_WaveMatrix2", waveMatrix);
	}
}
