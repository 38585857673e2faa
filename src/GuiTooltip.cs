/*
 * Singleton tooltip that follows the mouse. Each draw places it beside the cursor, flipping to the
 * other side when it would leave the screen, and setText grows its height to fit wrapped text.
 * Start hides it and registers the static instance.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiTooltip : GuiObjectContainer {
	public static GuiTooltip instance;
	
	// Fields de Gui
	private GuiLabel 	TextObject;
	private int xOffset = 40;
	
	private bool rightFromCursor = true;
	
	// Use this for initialization
	override protected void Start () {
		base.Start();
		
		visible = false;
		instance = this;
		
		TextObject = (GuiLabel)GetComponentInChildren(typeof(GuiLabel));
	}
		
	
	public override void GuiDraw () {
		base.GuiDraw();
		
		// On an 800 px screen with width 200, a cursor at x 600 would end at 840, so the tooltip
		// moves left to x 360.
		if(rightFromCursor) {
			if( (Input.mousePosition.x+xOffset+width) < Screen.width) {
				x = (int)Input.mousePosition.x + xOffset;
			} else {
				x = (int)Input.mousePosition.x - xOffset - width;
			}
		} else {
			if( (Input.mousePosition.x-xOffset-width) > 0) {
				x = (int)Input.mousePosition.x - xOffset - width;
			} else {
				x = (int)Input.mousePosition.x + xOffset;
			}
		}
		
		// Mouse y counts up from the bottom, so the tooltip slides from above the cursor near the
		// bottom to below it near the top. With height 40 on a 600 px screen, mouse y 300 gives
		// 280.
		y = (int) (Screen.height - Input.mousePosition.y + Input.mousePosition.y*height/Screen.height - height);
		
	}
	
	
	
	private int getTextHeight() {
		GUIStyle tempGuiStyle ;
		if (TextObject.GUISkin == null) {
			tempGuiStyle = TextObject.GUIStyle;
		} else {
			tempGuiStyle = TextObject.GUISkin.GetStyle("Label");
		}
		
		Vector2 textBaseSize = tempGuiStyle.CalcSize( new GUIContent( TextObject.text) );
		// The line count is the text width over the label width, rounded up: 250 px of text in a
		// 100 px label gives 3 lines.
		int tempChars = (int)Mathf.Ceil(textBaseSize.x / TextObject.finalRect.width);
		
		return (int) (tempChars * textBaseSize.y);
	}
	
	private void setHeight() {
		height = getTextHeight();
	}
	
	public void showTooltip() {
		visible = true;
	}
	
	public void showTooltip(string text) {
		showTooltip( text, true);
	}
	
	public void showTooltip(string text, bool rightFromCursor) {
		this.rightFromCursor = rightFromCursor;
		setText(text);
		showTooltip();
	}
	
	public void hideTooltip() {
		visible = false;
	}
	
	public void setText( string text ) {	
		TextObject.text = text;
		setHeight();
	}
}
