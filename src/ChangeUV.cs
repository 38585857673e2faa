/*
 * Holds editable UV offset and tiling values, defaulting to zero offset and unit tiling.
 */
using UnityEngine;

public class ChangeUV : MonoBehaviour {
	
	public float offsetX = 0.0f, offsetY = 0.0f;
	public float tilingX = 1.0f, tilingY = 1.0f;
	
}
