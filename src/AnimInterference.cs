/*
 * Moves a GuiTexture by lerping between startPosition and endPosition with the tweened value, and
 * scales the result into screen units with GuiParameters.scaleFactorX and scaleFactorY.
 * startInterference runs in Start and again after every finished motion, so the movement repeats.
 */
using UnityEngine; using System; using System.Collections; 

public partial class AnimInterference : Tweenable
{
	public float slideDuration = 1.0f;
	
	private Vector3 startPosition;
	private Vector3 endPosition;
	private Vector3 currentPosition;
	private GuiTexture obj;

	void Awake ()
	{
		obj = (GuiTexture) gameObject.GetComponent ("GuiTexture");
		
		t = new Tween (this);
		
		startPosition = endPosition = Vector3.zero;
	}
	
	void Start ()
	{
		startInterference ();
	}
	
	void Update()
	{
		update ();
		
		currentPosition = Vector3.Lerp (startPosition, endPosition, value);
		obj.x = (int)(GuiParameters.scaleFactorX * currentPosition.x);
		obj.y = (int)(GuiParameters.scaleFactorY * currentPosition.y);
	}
	
	public override void onMotionFinished (Tween tween)
	{
		startInterference ();
	}
}
