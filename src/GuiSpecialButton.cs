/*
 * Button container that, during play, resizes itself to its label's text on every draw and plays
 * color and icon-size animations on hover. Start finds the first child label and texture plus the
 * animators. The size animator is taken from the icon's own object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiSpecialButton : GuiObjectContainer {
	// Fields de Gui
	private GuiLabel 	TextObject;
	private GuiTexture 	IconObject;
	
	public int marginX = 50;
	
	public bool resizeWhilePlaying = false;
	
	// Fields para los anims
	private AnimColorFromTo colorFromTo;
	private AnimSizeFromTo sizeFromTo;

	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		TextObject = (GuiLabel)GetComponentInChildren(typeof(GuiLabel));
		IconObject = (GuiTexture)GetComponentInChildren(typeof(GuiTexture));
		
		colorFromTo = (AnimColorFromTo)gameObject.GetComponent(typeof(AnimColorFromTo));
		sizeFromTo = (AnimSizeFromTo)IconObject.gameObject.GetComponent(typeof(AnimSizeFromTo));
	}
	
	public override void GuiDraw () {
		base.GuiDraw();
		
		// Widths only follow the text in play mode; in the editor the stored width is kept.
		if (Application.isPlaying) setWidths();
	}
	
	
	private int getTextWidth() {
		GUIStyle tempGuiStyle ;
		if (TextObject.GUISkin == null) {
			tempGuiStyle = TextObject.GUIStyle;
		} else {
			tempGuiStyle = TextObject.GUISkin.GetStyle("Label");
		}
		
		// Measures with the skin's Label style when a skin is set, otherwise with the label's own
		// style; only the single-line width is used.
		return (int)tempGuiStyle.CalcSize( new GUIContent( TextObject.text ) ).x ;
	}
	
	private void setWidths() {
		TextObject.width = getTextWidth();
		// The container width is the text width plus marginX: 120 px of text with the default 50
		// gives 170.
		width = getTextWidth() + marginX;
	}
	
	public void playOverAnim() {
		// Both animations are keyed by object name: color on this container, size on the icon.
		colorFromTo.goToColor( this.name );
		sizeFromTo.goToSize( IconObject.name );
	}
	
	public void playOutAnim() {
		colorFromTo.comeFromColor( this.name );
		sizeFromTo.comeFromSize( IconObject.name );
	}
	
}
