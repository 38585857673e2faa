/*
 * Root driver of the GUI tree and holder of its shared static state. On enable it marks the system
 * initialized and makes each child GuiObject register with its container. Each OnGUI clears
 * mouseTriggered, then pre-draws, hit-tests, draws and post-draws its own GuiObjectContainer and
 * applies focusedControl. Update recomputes the scale factors from the screen size and toggles
 * fullscreen on the F key.
 */
using UnityEngine;


[ExecuteInEditMode()]
public class GuiParameters : MonoBehaviour 
{
	/// <summary>
	/// Reference resolution in which authored sizes and positions are given.
	/// </summary>
	public static int nativeScreenWidth = 750;
	public static int nativeScreenHeight = 500;
	
	public static float scaleFactorX = 1;
	public static float scaleFactorY = 1;
	
	
	public static bool allowFullScreen = true;
	public bool release;
	public bool printScreenSize;
	
	[HideInInspector] public GuiObjectContainer baseContainer;
	
	static bool isInitialized = false;
	
	
	[HideInInspector] public static bool mouseTriggered;
	[HideInInspector] public static GuiObject previousMouseObject;
	[HideInInspector] public static MouseInteraction previousMouseInteraction;
	
	Texture2D cursorTexture;
	
	Color cursorDefaultColor;
	Color cursorTriggeredColor;
	
	
	
	public static GuiObjectInteractive focusedControl;
	
	bool _showCursorPNG = false;
	Vector3 _prevMousePosition;
	float _mouseNotMovingTimer;
	
	void OnEnable()
    {
		
		baseContainer = (GuiObjectContainer)gameObject.GetComponent(typeof(GuiObjectContainer));
		
		isInitialized = true;
		// register the parent for all the existing GUIObjects in scene
		GuiObject child;
		foreach(Component c in GetComponentsInChildren(typeof(GuiObject)))
		{
			child = (GuiObject)c;
			// GuiObjects on this same GameObject are skipped; OnGUI drives the root container
			// directly.
			if(child.gameObject != gameObject)
				child.OnEnable();
		}
	}
	
	void Start()
	{
		cursorTexture = (Texture2D)Resources.Load("cursor");
		_showCursorPNG = true;
	}
	
	void Update()
	{
		// SHOW GUI SCALE IN DEBUG PURPOSES
		if(printScreenSize)
			print(Screen.width + " x "+ Screen.height);
			
		// Scaling applies in fullscreen, or always when release is off: a 1500 x 1000 screen gives
		// factors 2 and 2, while a windowed release build draws at native size.
		if(Screen.fullScreen || !release)
		{
			
			
			scaleFactorX = (float)Screen.width / (float)nativeScreenWidth;
			scaleFactorY = (float)Screen.height / (float)nativeScreenHeight;
		}
		else
		{
			scaleFactorX = 1;
			scaleFactorY = 1;
		}
		
		if(allowFullScreen && ConfigParams.canGoFullScreen && Input.GetKeyUp(KeyCode.F))
		{
		    if(!Screen.fullScreen)
			{
				Resolution res = Screen.currentResolution;
				
				// Switches to fullscreen at the monitor's current resolution.
				Screen.SetResolution(res.width, Screen.currentResolution.height, true);
			}
			else
				Screen.fullScreen =false;
		}
	}
	
	void OnApplicationQuit()
	{
		// sometimes when quitting the application in fullscreen, resize the window, this if to prevent it
		scaleFactorX =1;
		scaleFactorY = 1;		
	}
	
	void OnGUI()
	{
		// Reset before the tree is walked so that the first object hit this frame can claim the
		// mouse.
		mouseTriggered = false;
		
		if(baseContainer!=null && baseContainer.visible && baseContainer.enabled)
		{
			// calculate positions depending on parents
			baseContainer.GuiPreDraw();
			
			// check if the mouse is inside any gui, before drawing, in order to not lag
			baseContainer.CheckMouseInput();
			
			// draw
			baseContainer.GuiDraw();
			
			baseContainer.GuiPostDraw();
		}
		
		if(focusedControl!=null && focusedControl.enabled && focusedControl.visible)
		{
			GUI.FocusControl(focusedControl.name);
		}
		
		GUI.color = Color.white;
		if(mouseTriggered) 
		{
			GUI.color = cursorTriggeredColor;
		}
		else 
		{
			GUI.color = cursorDefaultColor;
		}
		
		
		// Idle cursor timer: movement over one pixel resets it, and after 10 idle seconds
		// _showCursorPNG turns off.
		if((Input.mousePosition-_prevMousePosition).magnitude > 1) 
		{
			
			_showCursorPNG = true;
			_mouseNotMovingTimer = 0;
			_prevMousePosition = Input.mousePosition;
		}
		else
		{
			_mouseNotMovingTimer+= Time.deltaTime;
			if(_mouseNotMovingTimer > 10 )
			{
				_showCursorPNG = false;
			}
		}
	}
	
	public static bool IsInitialized
	{
		get{return isInitialized;}
	}
	
	void OnDisable()
    {
		isInitialized = false;
	}
}
