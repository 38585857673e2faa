using UnityEngine;

public class GuiTextField : GuiObjectInteractive {
	
	public bool Editable = true;
	
	public GUISkin GUISkin;
	public GUIStyle GUIStyle;
	
	public bool DropShadow = false;
	public Color DropShadowColor;
	public int DropShadowX;
	public int DropShadowY;
	
	public int MaxLength = 0;
	public bool OnlyUppercase = false;
	public bool PasswordField = false;
	
	public string text;
	
	private string lockedText = "";
	private Color tempDropShadowColor;
	private Rect DropShadowRect;
		
	public override void GuiDraw () {
		base.GuiDraw();
		
		DropShadowRect.x = finalRect.x + DropShadowX;
		DropShadowRect.y = finalRect.y + DropShadowY;
		DropShadowRect.width = finalRect.width;
		DropShadowRect.height = finalRect.height;
		
		// This sets the global GUI skin for everything drawn after this field in the same pass.
		GUI.skin = GUISkin;
		
		GUIStyle tempGuiStyle ;
		if (GUISkin == null) {
			tempGuiStyle = GUIStyle;
		} else {
			tempGuiStyle = GUISkin.GetStyle("Label");
		}
		
		// Uppercasing writes back into text, so the stored value stays uppercase from then on.
		if(OnlyUppercase)
			text = text.ToUpper();
		
		if (DropShadow) {
			// Shadow colour is tinted by the parent's final colour; GUI.color is restored to this
			// field's colour afterwards.
			tempDropShadowColor = Parent.finalColor * DropShadowColor;
			GUI.color = tempDropShadowColor;
			GUI.Label(DropShadowRect, text, tempGuiStyle );
			GUI.color = finalColor;
		}
		
		// A MaxLength of 0 means no limit; any other value is passed to GUI.TextField as the
		// limit.
		if (MaxLength == 0) { //NO MAXLENGTH
			
			// Non-editable fields still draw a TextField but ignore its result, so typed text is
			// discarded on the next frame.
			if (!Editable) { //NO EDITABLE
				
				if (!PasswordField) { //COMPRUEBA QUE NO ES UNA CONTRASEÑA
					GUI.TextField(finalRect, text, tempGuiStyle );
				}
				
			} else { //EDITABLE
				if (!PasswordField) { //COMPRUEBA QUE NO ES UNA contraseña
					text = GUI.TextField(finalRect, text, tempGuiStyle );
				}
			}
			
		} else {  //EN CASO DE CONTENER UN MAXLENGTH ESTABLECIDO
			
			if (!Editable) { //NO EDITABLE
				
				if (!PasswordField) { //COMPRUEBA QUE NO ES UNA CONTRASEÑA
					GUI.TextField(finalRect, text, MaxLength, tempGuiStyle );
				}
				
			} else { //EDITABLE
				if (!PasswordField) { //COMPRUEBA QUE NO ES UNA contraseña
					text = GUI.TextField(finalRect, text, MaxLength, tempGuiStyle );
				}
			}
			
		}
		
	}
}
