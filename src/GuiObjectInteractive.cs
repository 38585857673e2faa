/*
 * GuiObject that can hold keyboard focus through GuiParameters.focusedControl, which GuiParameters
 * applies by name every frame.
 */
using UnityEngine;

public class GuiObjectInteractive : GuiObject 
{
	
	
	#region register/unregister in parent
	
	public override void OnDisable()
	{
		base.OnDisable();
		if(GuiParameters.IsInitialized && GuiParameters.focusedControl==this)
			blur();
	}
	#endregion

	public virtual void OnFocus(){}
	
	public virtual void OnBlur(){}
	
	public override void GuiDraw()
	{
		
		
		
		base.GuiDraw();
		// Subclasses draw their control after base.GuiDraw, so GUI.FocusControl can find it by
		// this name.
		GUI.SetNextControlName(name);		
	}
	
	public void focus()
	{
			GuiParameters.focusedControl = this;
	}
	
	public void blur()
	{
		if(GuiParameters.focusedControl==this)
			GuiParameters.focusedControl = null;
	}
}
