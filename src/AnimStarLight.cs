/*
 * Gets the GuiObject and creates a tween in Awake, and has no other behaviour.
 */
using UnityEngine;

public class AnimStarLight : Tweenable
{
	GuiObject obj;
	
	void Awake () {
		
		obj = gameObject.GetComponent("GuiObject") as GuiObject;
		
		t = new Tween(this);
		
	}
	
}
