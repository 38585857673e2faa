/*
 * Puts the texture from SceneMasterFG on this renderer and stretches the local z scale to match
 * the texture's height, repeating this in Update whenever the texture is missing.
 */
using UnityEngine;

public class StarWarsTextDynamicSetter : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		renderer.material.mainTexture = SceneMasterFG.GetStarWarsText();
		// Depth is height times 1.5 over 512, so a 1024-pixel texture gives a z scale of 3.
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, renderer.material.mainTexture.height * 1.5f / 512f);
		Debug.Log(string.Format("Star Wars Text setted. {0}",renderer.material.mainTexture.height * 1.5f / 512f));
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(renderer.material.mainTexture == null)
		{
			renderer.material.mainTexture = SceneMasterFG.GetStarWarsText();
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, renderer.material.mainTexture.height * 1.5f / 512f);
			Debug.Log(string.Format("Star Wars Text setted. {0}",renderer.material.mainTexture.height * 1.5f / 512f));
		}
	}
}
