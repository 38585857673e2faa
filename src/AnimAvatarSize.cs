/*
 * Scales a GuiTexture's width and height by a percentage tweened from fromScale to toScale when
 * avatarEnlarge is called. Awake records the original size and sets value to 100, so the texture
 * keeps its size until the first call.
 */
using UnityEngine;

public class AnimAvatarSize : Tweenable
{
	public float fromScale = 150;
	public float toScale = 100;
	public float scaleDuration = 1;

	private float originalScale = 100;

	private GuiTexture obj;
	
	int originalWidth;
	int originalHeight;

	void Awake ()
	{
		obj = (GuiTexture) gameObject.GetComponent ("GuiTexture");
		
		t = new Tween (this);
		
		t.func = new easing (Elastic.easeOut);
		
		originalWidth = obj.width;
		originalHeight = obj.height;
		
		value = originalScale;
	}
	
	void Update()
	{
		update ();
		
		// value is a percentage of the size recorded in Awake: a width of 80 at value 150 becomes
		// 120, and the int cast truncates any fraction.
		obj.width = (int)(originalWidth * value / 100);
		obj.height = (int)(originalHeight * value / 100);
	}
	
	public void avatarEnlarge ()
	{
		t.begin = fromScale;
		t.finish = toScale;
		t.duration = scaleDuration;
		
		start ();
	}
}
