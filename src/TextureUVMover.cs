/*
 * Scrolls the main texture of go by valx and valy texture units per second, adding to the offset
 * each frame.
 */
using UnityEngine;

public class TextureUVMover : MonoBehaviour {
	public GameObject go;
	public float valx;
	public float valy;
	private float texx,texy;
	// Update is called once per frame
	
	void Update () 
	{
		texx += valx*Time.deltaTime;
		texy += valy*Time.deltaTime;
		go.renderer.material.mainTextureOffset = new Vector2(texx,texy);
	}
}
