/*
 * Container type with no behaviour beyond GuiObjectContainer.
 */
using UnityEngine;

public class GuiGroup : GuiObjectContainer
{
	
}
