/*
 * Draws a PLAY button at (0, 400), 75 by 30 pixels; clicking it restarts the GuiAnimatedTexture on
 * the same object from its first frame.
 */
using UnityEngine;

public class AnimatedTextureTest : MonoBehaviour
{
	GuiAnimatedTexture obj;

	void Awake()
	{
		
		obj = gameObject.GetComponent("GuiAnimatedTexture") as GuiAnimatedTexture;
		
	}
	
	void OnGUI()
	{
		
		Rect buttonRect = new Rect(0, 400, 75, 30);
				
		if(GUI.Button(buttonRect, "PLAY"))
		{
			obj.Play();
		}
		
	}
	
}
