/*
 * Shows a clickable badge with the selected character's icon, first name and side color, and sends
 * the main menu to the profile section when the badge is clicked. show fills the badge from
 * PlayerSession.selectedCharacter and fades it in through colorFromTo, and hide fades it out. The
 * box width comes from the wider of the two labels and is recomputed both when a character is set
 * and on every draw outside the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiCharacterName : GuiObjectContainer {
    public static GuiCharacterName instance;
    public Texture2D anakinIcon;
    public Texture2D asajjIcon;
	public Texture2D dookuIcon;
	public Texture2D obiwanIcon;
	public GuiLabel CharacterName;
	public GuiLabel EditMsg;
	public GuiLabel TextObject;
	public GuiBox BgObject;
	public GuiTexture CharacterIcon;
    public Color republicColor;
    public Color separatistColor;
	public Color overColor;
 	/// <summary>
 	/// Side color of the current character; it is restored on mouse-out and after a click so that
 	/// the hover color does not stay.
 	/// </summary>
 	private Color currentSideColor;
	public AnimColorFromTo colorFromTo;
	private int marginX = 11;
    /// <summary>
    /// Records whether the fade-in has run, so repeated show or hide calls do not restart the
    /// animation.
    /// </summary>
    private bool Visible;

	void Awake() {
		instance = this;
        Visible = false;
        MouseEnabled = false;
		EditMsg.visible = false;
		this.MouseEvent += new MouseEventHandler(buttonHandle);
	}
	
	private void buttonHandle(object sender, MouseEventArgs args){
		switch (args.Type)
		{
        case MouseInteraction.MouseOver:
        case MouseInteraction.DragOver:
            BgObject.color = overColor;
            EditMsg.visible = true;
            break;

        case MouseInteraction.MouseOut:
        case MouseInteraction.DragOut:
            BgObject.color = currentSideColor;
            EditMsg.visible = false;
            break;

        // A click disables mouse input until the next show and sets comingFromProfileButton before
        // switching to the profile section.
        case MouseInteraction.MouseUp:
            EditMsg.visible = false;
            MouseEnabled = false;
            BgObject.color = currentSideColor;
            GuiMainMenuManager.instance.comingFromProfileButton = true;
            GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.CHARACTER_PROFILE);
            break;
		}
	}
	
	public override void GuiDraw() {
		base.GuiDraw();
		if (!Application.isEditor) {
			setWidths();
		}
	}
	/// <summary>
	/// Measures each label with its skin's "Label" style when a skin is set, otherwise with the
	/// label's own style, and returns the larger width truncated to int. For example, widths of
	/// 87.6 and 120.3 give 120, and setWidths then makes the box 131 wide with marginX at 11.
	/// </summary>
	private int getTextWidth() {
	    GUIStyle labelStyle, txtStyle;
	    if (TextObject.GUISkin == null){
		   txtStyle = TextObject.GUIStyle;
	    } else {
		   txtStyle = TextObject.GUISkin.GetStyle("Label");
	    }
	    Vector2 textSize = txtStyle.CalcSize(new GUIContent(TextObject.text));
	    if (CharacterName.GUISkin == null){
		   labelStyle = CharacterName.GUIStyle;
	    } else {
		   labelStyle = CharacterName.GUISkin.GetStyle("Label");
	    }
	    Vector2 labelSize = labelStyle.CalcSize(new GUIContent(CharacterName.text));

        if (labelSize.x > textSize.x) {
            return (int)labelSize.x;
        } else {
            return (int)textSize.x;
        }
	}
	
	private void setWidths() {
		width = getTextWidth() + marginX;
	}
	
	private void setCharacter(int character) {
		// Obiwan and Anakin get republicColor, while Asajj and Dooku get separatistColor. Any
		// other value, such as -1, leaves the icon, color and name unchanged, and only the width
		// is recomputed.
		switch (character)
		{
            case Characters.OBIWAN:
		        CharacterIcon.texture = obiwanIcon;
                Color repObiColor = republicColor;
                BgObject.color = repObiColor;
                currentSideColor = repObiColor;   
                CharacterName.text = Characters.GetFirstName(Characters.OBIWAN);
                break;

            case Characters.ANAKIN:
                CharacterIcon.texture = anakinIcon;
                Color repAnaColor = republicColor;
                BgObject.color = repAnaColor;
                currentSideColor = repAnaColor;  
                CharacterName.text = Characters.GetFirstName(Characters.ANAKIN);
                break;

			case Characters.ASAJJ:
				CharacterIcon.texture = asajjIcon;
				Color sepAsaColor = separatistColor;
				BgObject.color = sepAsaColor;
				currentSideColor = sepAsaColor;
				CharacterName.text = Characters.GetFirstName(Characters.ASAJJ);
			break;
			
			case Characters.DOOKU:
				CharacterIcon.texture = dookuIcon;
				Color sepDooColor = separatistColor;
				BgObject.color = sepDooColor;
				currentSideColor = sepDooColor;
				CharacterName.text = Characters.GetFirstName(Characters.DOOKU);
			break;
		}
        setWidths();
	}
	
	public void show() {
		MouseEnabled = true;
		setCharacter(PlayerSession.selectedCharacter);
		
		// Mouse input and contents are refreshed on every call, but the fade runs only when the
		// badge changes from hidden to shown.
		if (!Visible) {
			Visible = true;
			colorFromTo.goToColor(this.name);
		}
	}
	
	public void hide() {
		if (Visible) {
			MouseEnabled = false;
			Visible = false;
			colorFromTo.comeFromColor(this.name);
		}
	}
}
