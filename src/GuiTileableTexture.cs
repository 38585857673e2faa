/*
 * In Awake, builds a texture the size of the element once by repeating the source texture in whole
 * tiles plus edge strips, then draws that instead of stretching the source. With no source
 * texture, this class builds and draws nothing.
 */
using UnityEngine;

public class GuiTileableTexture : GuiTexture {
	Texture2D tileableTexture;
	
	// Use this for initialization
	override protected void Awake () {
		// base.Awake runs first, so a zero width or height takes the texture's size; in that case
		// exactly one tile fits and there is no remainder.
		base.Awake();
		
		if( texture != null ) {
			tileableTexture = new Texture2D( width, height, TextureFormat.ARGB32, false );
			
			// A width of 250 with a 100 px texture gives 2 whole tiles and a remainder of 50.
			float numWidthTilesCompleto = Mathf.Floor( width / texture.width );
			float numHeightTilesCompleto = Mathf.Floor( height / texture.height );
			float remainWidth = width - ( numWidthTilesCompleto * texture.width );
			float remainHeight = height - ( numHeightTilesCompleto * texture.height );
			
			Color[] textureColor = texture.GetPixels( 0, 0, texture.width, texture.height );
			Color[] remainWidthColor = texture.GetPixels( 0, 0, (int)remainWidth, texture.height );
			Color[] remainHeightColor = texture.GetPixels( 0, 0, (int)remainWidth, (int)remainHeight );
			int widthPaso = 0;
			int heightPaso = 0;
			
			for(int widthTilesPaso=0; widthTilesPaso<numWidthTilesCompleto; widthTilesPaso++ ) {
				heightPaso = 0;
				for(int heightTilesPaso=0; heightTilesPaso<numHeightTilesCompleto; heightTilesPaso++ ) {
					
					tileableTexture.SetPixels( widthPaso, heightPaso, texture.width, texture.height, textureColor, 0 );
					
					heightPaso += texture.height;
					
					if(( heightTilesPaso == numHeightTilesCompleto-1 ) && ( remainHeight > 0 ))
						tileableTexture.SetPixels( widthPaso, heightPaso, texture.width, (int)remainHeight, textureColor, 0 );
					
					// On the last column, the remainder strip is written just to the right of the
					// tile placed in this step.
					if(( widthTilesPaso == numWidthTilesCompleto-1 ) && ( remainWidth > 0 ))
						tileableTexture.SetPixels( widthPaso+texture.width, heightPaso-texture.height, (int)remainWidth, texture.height, remainWidthColor, 0 );
					
					if(( widthTilesPaso == numWidthTilesCompleto-1 ) && ( heightTilesPaso == numHeightTilesCompleto-1 ) && ( remainWidth > 0  ) && ( remainHeight > 0 ))
						tileableTexture.SetPixels( widthPaso+texture.width, heightPaso, (int)remainWidth, (int)remainHeight, remainHeightColor, 0 );
				}
				widthPaso += texture.width;
			}
			
			// Apply(false) uploads the written pixels without recomputing mipmaps.
			tileableTexture.Apply(false);
		}
	}
	
	override public void GuiDraw () {
		base.GuiDraw();
		
		if( tileableTexture != null )
			GUI.DrawTexture( finalRect, tileableTexture );
	}
}
