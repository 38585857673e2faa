using UnityEngine;

public partial class AnimInterference : Tweenable
{
	/// <summary>
	/// Starts one sweep of the interference image down the left edge of the design screen, from
	/// just above its top to its bottom, over slideDuration seconds. onMotionFinished starts the
	/// next one.
	/// </summary>
	void startInterference ()
	{
		startPosition = new Vector3 (0, -obj.height, 0);
		endPosition = new Vector3 (0, GuiParameters.nativeScreenHeight, 0);
		
		t.begin = 0;
		t.finish = 1;
		t.duration = slideDuration;
		
		start ();
	}
}
