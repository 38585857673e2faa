/*
 * itemGainGlow plays the GuiAnimatedTexture on this object instead of running a tween.
 */
using UnityEngine;

public class AnimItemsIconColor : Tweenable
{
	private GuiAnimatedTexture obj;
	
	void Awake ()
	{
		obj = (GuiAnimatedTexture) gameObject.GetComponent ("GuiAnimatedTexture");
	}
	
	public void itemGainGlow ()
	{
		obj.Play ();
	}
}
