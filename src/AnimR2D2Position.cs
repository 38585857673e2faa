/*
 * Moves a GuiObject by lerping between startPosition and endPosition with the tween value. Each
 * time a motion finishes it waits waitBetween seconds and then sends startR2Journey to the
 * components on the same GameObject, which AnimR2D2Size answers.
 */
using UnityEngine;

public class AnimR2D2Position : Tweenable
{
	[HideInInspector]
	public Vector3 startPosition;
	[HideInInspector]
	public Vector3 endPosition;
	[HideInInspector]
	public Vector3 currentPosition;
	public float journeyDuration = 10;
	
	public float waitBetween = 2;
	bool right2left;
	GuiObject obj;
	
	int originalWidth;
	
	/// <summary>
	/// All three positions start equal, at minus twice the width and height, so Lerp keeps the
	/// object off-screen until startPosition or endPosition change.
	/// </summary>
	void Awake()
	{
		
		obj = gameObject.GetComponent("GuiObject") as GuiObject;
		
		t = new Tween(this);
		
		originalWidth = (int)obj.finalRect.width;
		
		// start destination position
		endPosition = currentPosition = startPosition = new Vector3(-(obj.width * 2), -(obj.height * 2));
				
	}
	
	void Update()
	{
		
		update();
		
		currentPosition = Vector3.Lerp(startPosition, endPosition, value);
		
		// Positions are truncated to ints because GuiObject coordinates are integers.
		obj.x = (int)currentPosition.x;
		obj.y = (int)currentPosition.y;
		
	}
	
	public override void onMotionFinished(Tween tween) {
		Invoke("sendStartR2Journey", waitBetween);
		
	}
	
	void sendStartR2Journey()
	{
		// DontRequireReceiver keeps SendMessage from logging an error when no component handles
		// startR2Journey.
		SendMessage("startR2Journey", SendMessageOptions.DontRequireReceiver);
	}
	
}
