/*
 * Draws a horizontal slider and stores what the user sets. The styles come from the skin's
 * HorizontalSlider and HorizontalSliderThumb styles when a GUISkin is set, and otherwise from the
 * two style fields.
 */
using UnityEngine;

public class GuiHorizontalSlider : GuiObject 
{
    
    public GUISkin GUISkin;
    public GUIStyle GUISliderStyle;
    public GUIStyle GUIThumbStyle;
    
    public float minimumValue = 0;
    public float maximumValue = 1;
    
    public float currentValue = 0;
	
	public override void GuiDraw()
	{
		base.GuiDraw();
        
        GUIStyle Slidercss, Sliderthumbcss;
        if (GUISkin == null)
        {
            Slidercss = GUISliderStyle;
            Sliderthumbcss = GUIThumbStyle;
        }
        else
        {
            Slidercss = GUISkin.GetStyle("HorizontalSlider");
            Sliderthumbcss = GUISkin.GetStyle("HorizontalSliderThumb");
        }
        
        if (visible)
        {
            // The result is written back on every draw so a drag persists; while hidden,
            // currentValue stays as it was.
            currentValue = GUI.HorizontalSlider(finalRect, currentValue, minimumValue, maximumValue, Slidercss, Sliderthumbcss);
        }
    }
}
