/*
 * Sizes a tooltip box to its label: setText stores the text, then sets width to the measured text
 * width plus a fixed 32.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiLevelTip : GuiObjectContainer {
	public GuiLabel TextObject;
	public GuiBox BgObject;
	
	private int xOffset = 32;

	// Use this for initialization
	protected override void Start () {
		base.Start();
		if (TextObject!=null) {
			setText(TextObject.text);
		}
	}
	
	int getTextWidth() {
		GUIStyle style;
		// Measures with the label's own style when it has no skin, otherwise the skin's Label
		// style.
		if (TextObject.GUISkin==null)	style = TextObject.GUIStyle;
		else							style = TextObject.GUISkin.GetStyle( "Label" );
		return (int)style.CalcSize(new GUIContent(TextObject.text)).x;
	}
	
	void setWidth() {
		width = getTextWidth() + xOffset;
	}
	
	public void setText(string text) {
		TextObject.text = text;
		setWidth();
	}
}
