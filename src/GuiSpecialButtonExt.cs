/*
 * Same hover button as GuiSpecialButton, except that only the container's width follows the text
 * while the label keeps its own width. Start finds the child label and texture and looks up the
 * animators.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiSpecialButtonExt : GuiObjectContainer {
	// Fields de Gui
	private GuiLabel 	TextObject;
	private GuiTexture 	IconObject;
	
	public int marginX = 50;
	
	// Fields para los anims
	public AnimColorFromTo colorFromTo;
	public AnimSizeFromTo sizeFromTo;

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
		
		if (Application.isPlaying) setWidths();
	}
	
	
	private int getTextWidth() {
		GUIStyle tempGuiStyle ;
		if (TextObject.GUISkin == null) {
			tempGuiStyle = TextObject.GUIStyle;
		} else {
			tempGuiStyle = TextObject.GUISkin.GetStyle("Label");
		}
		
		return (int)tempGuiStyle.CalcSize( new GUIContent( TextObject.text ) ).x ;
	}
	
	private void setWidths() {
		// Text measuring 80 px with marginX 50 gives a width of 130.
		width = getTextWidth() + marginX;
	}
	
	public void playOverAnim() {
		// Color runs on the container's name and size on the icon's name.
		colorFromTo.goToColor( this.name );
		sizeFromTo.goToSize( IconObject.name );
	}
	
	public void playOutAnim() {
		colorFromTo.comeFromColor( this.name );
		sizeFromTo.comeFromSize( IconObject.name );
	}
	
}
