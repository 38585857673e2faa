/*
 * Spins a GuiObject by adding speed degrees to its rotation every frame, so the spin rate depends
 * on the frame rate.
 */
using UnityEngine;

public class AnimRotation : MonoBehaviour
{
	public float speed = 1.0f;
	
	private GuiObject obj;
	private float currentRotation;

	void Start ()
	{
		obj = (GuiObject) gameObject.GetComponent (typeof(GuiObject));
		currentRotation = obj.rotation;
	}
	
	void Update ()
	{
		currentRotation += speed;

		if (currentRotation >= 360)
		{
			// Resetting to 0 drops any overshoot: at speed 7, 357 goes to 364 and then becomes 0,
			// not 4.
			currentRotation = 0;
		}
		
		obj.rotation = currentRotation;
	}
}
