/*
 * Draws a GUI box with text in finalRect when visible. It uses the skin's Box style when a GUISkin
 * is set, and otherwise the GUIStyle field.
 */
using UnityEngine;

public class GuiBox : GuiObject
{
    public GUISkin GUISkin;
    public GUIStyle GUIStyle;
    
	public string text;
	
	public override void GuiDraw()
	{
		base.GuiDraw();
        
        GUIStyle label;
        if (GUISkin == null)
        {
            label = GUIStyle;
        }
        else
        {
            label = GUISkin.GetStyle("Box");
        }
        
		if (visible)
		{
            GUI.Box(finalRect, text, label);
		}
	}
	
}
