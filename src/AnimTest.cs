/*
 * Swings two GUI textures together between fromRotation and toRotation with ease-in-out easing. At
 * every finish it calls yoyo on the same tween, and Update copies the tween value into both
 * rotations.
 */
using UnityEngine;

public class AnimTest : Tweenable
{
	
	public float fromRotation;
	public float toRotation;

	public GuiTexture R2D2Obj;
	public GuiTexture R2D2LightObj;
	
	public float animDuration = 2.0f;

	void Start()
	{
		
		t = new Tween(this);
		
		Swing();
		
	}
	
	void Update()
	{
		
		update();
		
		float val = value;
		
		R2D2LightObj.rotation = val;
		R2D2Obj.rotation = val;
		
	}
	
	void Swing () {
		
		t.func = Regular.easeInOut;
		t.duration = animDuration;
		t.begin = fromRotation;
		t.finish = toRotation;
		
		start();

	}
	
	public override void onMotionFinished(Tween tween) {
		
		t.yoyo();
		
	}
	
}
