/*
 * Draws a text or texture label with an optional drop shadow. It sets GUI.skin to its own skin
 * before drawing.
 */
using UnityEngine;
 
public class GuiLabel : GuiObject
{
	/// <summary>
	/// new hides the GuiObject members of the same names; the GUISkin and GUIStyle declared here
	/// are the ones used when drawing.
	/// </summary>
	public new GUISkin GUISkin;
	public new GUIStyle GUIStyle;
	
	private Color tempDropShadowColor;
	private Rect DropShadowRect = new Rect();	
	
	public bool DropShadow;
	public Color DropShadowColor;
	public int DropShadowX;
	public int DropShadowY;
	
	public string text;
	public Texture2D texture;

	public override void GuiDraw()
	{
		base.GuiDraw();
		
		DropShadowRect.x = finalRect.x + DropShadowX;
		DropShadowRect.y = finalRect.y + DropShadowY;
		DropShadowRect.width = finalRect.width;
		DropShadowRect.height = finalRect.height;
        
		// forzamos que el estilo sea el propio del gui, si no copva
		GUI.skin = GUISkin;
        
        GUIStyle label;
        if (GUISkin == null)
        {
            label = GUIStyle;
        }
        else
        {
            label = GUISkin.GetStyle("Label");
        }
        
		// A texture takes priority over the text and is drawn without a shadow.
		if (texture != null)
		{
			GUI.Label(finalRect, texture, label);
		}
		else 
		{
			if (DropShadow)
			{
				// Colours multiply per channel: a parent of (1,1,1,0.5) and a shadow of (0,0,0,1)
				// give (0,0,0,0.5), so the shadow fades along with the parent.
				tempDropShadowColor = Parent.finalColor * DropShadowColor;
				
				GUI.color = tempDropShadowColor;
				GUI.Label(DropShadowRect, text, label);
				// GUI.color is set to this label's finalColor before the main text, which is drawn
				// over the shadow.
				GUI.color = finalColor;	
			}

			GUI.Label(finalRect, text, label);
			
		}
		
		
	}
}
