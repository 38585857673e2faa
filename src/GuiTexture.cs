/*
 * GUI element that draws one texture stretched over its final rectangle, taking the texture's
 * pixel size for any width or height left at zero.
 */
using UnityEngine;

public class GuiTexture : GuiObject {

	public Texture2D texture;
	
	// Use this for initialization
	virtual protected void Awake() {
		if( texture != null ) {
			if( width == 0 )
				width = texture.width;
			if( height == 0 )
				height = texture.height;
		}
	}
	
	override public void GuiDraw () {
		base.GuiDraw();
		
		// Draw the background
		if (texture != null)
			GUI.DrawTexture( finalRect, texture );
	}
}
