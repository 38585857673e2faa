/*
 * Container that holds references to the name labels, the character icon and two icon textures,
 * and has no behaviour of its own.
 */
using UnityEngine;

public class GuiCharacterUnlock : GuiObjectContainer 
{
	
	public GuiLabel FirstName;
	public GuiLabel LastName;
	
	public GuiTexture CharacterIcon;
	
	public Texture2D ObiwanIcon;
	public Texture2D DookuIcon;
	
}
