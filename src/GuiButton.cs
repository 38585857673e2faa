/*
 * Draws a GUI button in finalRect when visible, styled the same way as GuiBox. The click result
 * from GUI.Button is not used here.
 */
using UnityEngine;

public class GuiButton : GuiObject 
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
            label = GUISkin.GetStyle("Button");
        }
        
        if (visible)
        {
            GUI.Button(finalRect, text, label);
        }
    }
}
