/*
 * Base element of a hand-built OnGUI tree. Each frame GuiPreDraw turns the authored x, y, width
 * and height into finalRect: it scales them by GuiParameters' factors, adds the parent's offset
 * and aligns the result inside the parent's rect or the screen. GuiDraw then applies rotation and
 * colour, and GuiPostDraw restores the GUI matrix. An object finds its GuiObjectContainer parent
 * on enable or when its transform parent changes, and registers with it so the container drives
 * it. CheckMouseInput runs a hover, press and drag state machine whose state lives in
 * GuiParameters' static fields, raising MouseEvent and the overridable On hooks.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GuiObject : MonoBehaviour 
{
	public enum HorizontalPosition
	{
		Left,
		Center,
		Right
	}
	
	public enum VerticalPosition
	{
		Top,
		Middle,
		Bottom
	}
	/// <summary>
	/// Chooses which of x and y GuiPreDraw multiplies by the scale factors; the aspect-ratio
	/// variants scale both coordinates by one axis factor.
	/// </summary>
	public enum ProportionalPos
	{
		Disabled,
		Horizontal,
		Vertical,
		Horizontal_Mantaining_Aspect_Ratio,
		Vertical_Mantaining_Aspect_Ratio,
		Both
	}
	
	/// <summary>
	/// Same choices for width and height, plus Stretch modes that add the parent's width or height
	/// (or the screen's, without a parent) to the authored size, so width -20 ends 20 short of the
	/// parent.
	/// </summary>
	public enum ProportionalSca
	{
		Disabled,
		Horizontal,
		Vertical,
		Horizontal_Mantaining_Aspect_Ratio,
		Vertical_Mantaining_Aspect_Ratio,
		Both,
		StretchHorizontal,
		StretchVertical,
		StretchBoth
	}
	
	
	#region Inspector data
	
	// Position inside the parent
	public HorizontalPosition HorizontalPositioning;
	public VerticalPosition VerticalPositioning;
	[HideInInspector] public bool ProportionalPositioning; // no longuer used, superseded by ProportionalPosition, still here because it create errors when loading prefabs in scenes if it isnt 
	[HideInInspector] public bool ProportionalScaling;	// no longuer used, superseded by ProportionalScale	

	// Proportional positioning
	public ProportionalPos ProportionalPosition;
	public ProportionalSca ProportionalScale;

	
	/// <summary>
	/// Offset from the top-left of finalRect; GuiPreDraw turns it into finalPivot, the point
	/// GuiDraw rotates around.
	/// </summary>
	public Vector2 	pivot;
	public int x;
	public int y;
	public int width;
	public int height;
	public float rotation;
	
	// Depth settings
	public int depth;

	/// <summary>
	/// Multiplied component-wise with the parent's finalColor in GuiPreDraw; without a container
	/// parent it is used as is.
	/// </summary>
	public Color color;
	
	/// <summary>
	/// When false, CheckMouseInput ignores this object, so it raises no mouse events of its own.
	/// </summary>
	public bool 	MouseEnabled;
	
	// Guide mode
	public bool guide;
	#endregion
	
	/// <summary>
	/// Containers skip hidden children in all three passes: pre-draw, mouse check and draw.
	/// </summary>
	public bool visible;
	
	// final data calculated each frame
	[HideInInspector] public Rect 	finalRect;
	[HideInInspector] public Color 	finalColor;
	/// <summary>
	/// Parent rotation plus own rotation, for other code to read. Drawing applies only rotation;
	/// children still inherit the parent's turn because the parent's matrix stays in place until
	/// its GuiPostDraw runs after them.
	/// </summary>
	[HideInInspector] public float finalRotation;
	[HideInInspector] public float 	finalDepth;
	[HideInInspector] public Vector2 finalPivot;
	
	/// <summary>
	/// Cached transform parent, compared in every GuiPreDraw to notice reparenting.
	/// </summary>
	private Transform parentTransform;
	private GuiObjectContainer parent;
	
	/// <summary>
	/// GUI.matrix saved in GuiPreDraw, before any rotation, and restored in GuiPostDraw.
	/// </summary>
	protected Matrix4x4 guiMatrix;
	
	/// <summary>
	/// Raised by the private Mouse methods just before the matching virtual hook.
	/// </summary>
	public event MouseEventHandler MouseEvent;
	
	/// <summary>
	/// Repeats OnEnable, which does nothing until GuiParameters is initialized; RegisterObject
	/// ignores duplicates, so a second run adds no extra entry.
	/// </summary>
	protected virtual void Start()
	{
		OnEnable();
	}
		
	/// <summary>
	/// Must run after the parent's own GuiPreDraw, since it reads the parent's final values;
	/// containers keep this order by pre-drawing children inside their GuiDraw.
	/// </summary>
	public void GuiPreDraw()
	{
		guiMatrix = GUI.matrix;
			
		finalRect.width = width;
		finalRect.height = height;
		finalRect.x = x;
		finalRect.y = y;
		
		// Scaling comes first, in authored units. With width 100 and scaleFactorX 2 (a 1500-pixel
		// screen over the 750 native width), Horizontal gives 200, and
		// Horizontal_Mantaining_Aspect_Ratio doubles height as well.
		if(ProportionalScale==ProportionalSca.Horizontal || ProportionalScale==ProportionalSca.Both)
		{
			finalRect.width *= GuiParameters.scaleFactorX;
		}
		
		if(ProportionalScale==ProportionalSca.Vertical || ProportionalScale==ProportionalSca.Both)
		{
			finalRect.height  *= GuiParameters.scaleFactorY;
		}
		
		if(ProportionalScale==ProportionalSca.Horizontal_Mantaining_Aspect_Ratio)
		{
			finalRect.width *= GuiParameters.scaleFactorX;
			finalRect.height *= GuiParameters.scaleFactorX;
		}
		
		if(ProportionalScale==ProportionalSca.Vertical_Mantaining_Aspect_Ratio)
		{
			finalRect.width *= GuiParameters.scaleFactorY;
			finalRect.height *= GuiParameters.scaleFactorY;
		}
		
		if(ProportionalPosition==ProportionalPos.Horizontal || ProportionalPosition==ProportionalPos.Both)
		{
			finalRect.x *= GuiParameters.scaleFactorX;
		}
		
		if(ProportionalPosition==ProportionalPos.Vertical || ProportionalPosition==ProportionalPos.Both)
		{
			finalRect.y *= GuiParameters.scaleFactorY;
		}
		
		
		// Both coordinates follow one axis factor: x 10, y 20 with scaleFactorX 2 become 20, 40.
		if(ProportionalPosition==ProportionalPos.Horizontal_Mantaining_Aspect_Ratio)
		{
			finalRect.x *= GuiParameters.scaleFactorX;
			finalRect.y *= GuiParameters.scaleFactorX;
		}
		
		if(ProportionalPosition==ProportionalPos.Vertical_Mantaining_Aspect_Ratio)
		{
			finalRect.x *= GuiParameters.scaleFactorY;
			finalRect.y *= GuiParameters.scaleFactorY;
		}
				
		if(ProportionalScale==ProportionalSca.StretchHorizontal || ProportionalScale==ProportionalSca.StretchBoth)
		{
			finalRect.width += parent ? parent.finalRect.width : Screen.width;
		}
		
		if(ProportionalScale==ProportionalSca.StretchVertical || ProportionalScale==ProportionalSca.StretchBoth)
		{
			finalRect.height += parent ? parent.finalRect.height : Screen.height;
		}
		
		// Detects reparenting each frame: the object leaves the old container, joins the new one
		// if it has a GuiObjectContainer, and OnParentChange runs.
		if(parentTransform !=transform.parent )
		{
			if(parent)
				parent.UnregisterObject(this);
			parentTransform = transform.parent;
			parent = (GuiObjectContainer)transform.parent.GetComponent(typeof(GuiObjectContainer));
			
			if(parent)
			{
				parent.RegisterObject(this);
			}
			
			OnParentChange();					
		}
		
		// Offsets are relative to the parent's top-left, then alignment adds the parent's size.
		// Example: parent x 100, parent width 400, own width 100, x 10 with Center gives x 110,
		// then 400/2 - 100/2 + 110 = 260.
		if(parent && parentTransform)
		{						
			// finalDepth lags depth until this line; the container compares the two before calling
			// GuiPreDraw to decide whether to re-sort.
			if(finalDepth != depth)
				finalDepth = depth;
			
			
			
				
			finalRotation = parent.finalRotation + rotation;
		finalRect.x+= parent.finalRect.x;	
		finalRect.y+= parent.finalRect.y ;
			finalColor = parent.finalColor * color;
			finalPivot = parent.finalPivot + finalPivot ;
			
			// Calculate inner position
			switch(HorizontalPositioning)
			{
				case HorizontalPosition.Center: finalRect.x = parent.finalRect.width /2 - finalRect.width/2 + finalRect.x;	break;
				case HorizontalPosition.Right:  finalRect.x = parent.finalRect.width - finalRect.width + finalRect.x;	 	break;				
			}
			
			switch(VerticalPositioning)
			{				
				case VerticalPosition.Middle: finalRect.y = parent.finalRect.height /2 - finalRect.height/2 +finalRect.y; 	break;
				case VerticalPosition.Bottom:  finalRect.y = parent.finalRect.height - finalRect.height + finalRect.y;		break;					
			} 	
			
		}
		else
		{
			finalColor = color;
			
			switch(HorizontalPositioning)
			{
				case HorizontalPosition.Center: finalRect.x = Screen.width /2 - finalRect.width/2 + finalRect.x;		break;
				case HorizontalPosition.Right:  finalRect.x = Screen.width - finalRect.width + finalRect.x;	 	break;				
			}
			
			switch(VerticalPositioning)
			{				
				case VerticalPosition.Middle: finalRect.y = Screen.height /2 - finalRect.height/2 + finalRect.y;		break;
				case VerticalPosition.Bottom:  finalRect.y = Screen.height - finalRect.height + finalRect.y;		break;					
			} 	
		}
		
		// The pivot ends in screen space: finalRect's final top-left plus the authored offset.
		finalPivot.x =finalRect.x+pivot.x;
		finalPivot.y=finalRect.y+pivot.y;		
	}
	
	/// <summary>
	/// Restores the matrix only when GuiDraw rotated it, using the same test, so the two calls must
	/// bracket the drawing.
	/// </summary>
	public void GuiPostDraw()
	{	
		if(!Mathf.Approximately(rotation, 0))
			GUI.matrix = guiMatrix;
	}
	
	
	
	/// <summary>
	/// Overrides call this first so that rotation and finalColor are in effect before they draw;
	/// guide mode outlines finalRect in white for layout work.
	/// </summary>
	public virtual void GuiDraw()
	{
		if(!Mathf.Approximately(rotation, 0))
		{
			GUIUtility.RotateAroundPivot(rotation, finalPivot);
		}
		
		if(guide)
		{
			GUI.color= Color.white;
			GUI.Box(finalRect,"");
		}
		
		GUI.color = finalColor;
		
	}
	
	public GuiObjectContainer Parent
	{
		get{return parent;}
	}
	
	#region mouse events
	/// <summary>
	/// Hover, press, release and drag-over claim the mouse for this frame and record this object as
	/// current; MouseOut and MouseDragOut only record the interaction and leave clearing
	/// previousMouseObject to the caller.
	/// </summary>
	void MouseOver()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseOver;
		GuiParameters.previousMouseObject = this;
		
		if(MouseEvent!=null)
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseOver));
		
		OnMouseOver();
	}
	
	void MouseOut()
	{
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseOut;
		if(MouseEvent!=null)
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseOut));
		
		
		OnMouseOut();
	}
	
	void MouseUp()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseUp;
		GuiParameters.previousMouseObject = this;
		
		if(MouseEvent!=null)
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseUp));
		
		OnMouseUp();
	}
	
	void MouseDown()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseDown;
		GuiParameters.previousMouseObject = this;
		
		if(MouseEvent!=null)
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseDown));
		
		OnMouseDown();
	}
	
	void MouseDragOver()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.DragOver;
		GuiParameters.previousMouseObject = this;
		
		if(MouseEvent!=null)
			MouseEvent(this, new MouseEventArgs(MouseInteraction.DragOver));
		
		OnMouseDragOver();
	}
	
	void MouseDragOut()
	{
		GuiParameters.previousMouseInteraction = MouseInteraction.DragOut;
		if(MouseEvent!=null)
			MouseEvent(this, new MouseEventArgs(MouseInteraction.DragOut));
		
		OnMouseDragOut();
	}
	#endregion
	
	
	
	#region overrideable methods
	public virtual void OnMouseOver(){}
	public virtual void OnMouseOut(){}
	public virtual void OnMouseUp(){}
	public virtual void OnMouseDown(){}
	public virtual void OnMouseDragOver(){}
	public virtual void OnMouseDragOut(){}
	
	public virtual void OnParentChange(){}
	#endregion
	
	
	
	#region register/unregister in parent
	/// <summary>
	/// Does nothing until GuiParameters is enabled, which then calls this for every GuiObject under
	/// it. Legacy true flags are moved once to the Both mode and cleared.
	/// </summary>
	public virtual void OnEnable()
	{
		if(GuiParameters.IsInitialized)
		{
			
			
			
			if(ProportionalPositioning==true)
			{
				ProportionalPositioning =false;
				ProportionalPosition = ProportionalPos.Both;
			}
			
			if(ProportionalScaling==true)
			{
				ProportionalScaling =false;
				ProportionalScale = ProportionalSca.Both;
			}
			
			
		 	if(gameObject.transform.parent )
			{
				parent = (GuiObjectContainer)gameObject.transform.parent.GetComponent(typeof(GuiObjectContainer));			
				parentTransform = gameObject.transform.parent;
				if(parent!=null)			
					parent.RegisterObject(this);
			}			
		}
	}
	
	/// <summary>
	/// Leaving the container stops pre-draw, hit-test and draw for this object; parent is kept, and
	/// OnEnable registers it again.
	/// </summary>
	public virtual void OnDisable()
	{
		if(GuiParameters.IsInitialized)
			if(parent)
				parent.UnregisterObject(this);
	}
	#endregion
	
	#region Mouse traversal checking
	/// <summary>
	/// Most handled cases set GuiParameters.mouseTriggered, which GuiParameters clears at the start
	/// of each OnGUI, so the first object to claim the mouse in a frame stops later checks.
	/// </summary>
	public virtual void CheckMouseInput() // do not make it performace expensive, since whole scene go thourgh this at execution time
	{
		if(GuiParameters.mouseTriggered) // if mouse already triggered another objects condition
			return;
		
		if(MouseEnabled)		
		{
			Matrix4x4 scaleMatrix = GUI.matrix * GUI.matrix.inverse;
	        
	        Vector2 pos = Event.current.mousePosition;
	        Vector3 v = new Vector3(pos.x,Event.current.mousePosition.y);
	        Vector3 affineTransformed = scaleMatrix.MultiplyPoint3x4(v);
			
			if(finalRect.Contains(affineTransformed))
			{												
				// No current object: this one becomes current, as a drag-over if the left button
				// is held, otherwise as a hover.
				if(GuiParameters.previousMouseObject==null)
				{
					if(Input.GetMouseButton(0))
					{
						MouseDragOver();
					}
					else
					{
						MouseOver();
					}	
					return;
				}
				else if(GuiParameters.previousMouseObject==this)
				{
					// Already current: a hover turns into a press when the button goes down, and a
					// press or drag turns into a release when it comes up; otherwise the mouse is
					// just kept claimed.
					switch(GuiParameters.previousMouseInteraction)
					{
						case MouseInteraction.MouseOver: if(Input.GetMouseButton(0)) MouseDown();	else  GuiParameters.mouseTriggered = true; break;
						case MouseInteraction.MouseDown: 
						case MouseInteraction.DragOver:
												if(!Input.GetMouseButton(0)) MouseUp();	else GuiParameters.mouseTriggered = true;  break;
						case MouseInteraction.MouseUp:   if(Input.GetMouseButton(0)) MouseDown();	else GuiParameters.mouseTriggered = true;  break;
					} 
				}
				else if(GuiParameters.previousMouseObject!=this && GuiParameters.previousMouseObject!=null)
				{
					// Another object was current: it gets MouseDragOut if it was pressed,
					// otherwise MouseOut, and this object takes over as drag-over or hover.
					if(Input.GetMouseButton(0))
					{
						if(GuiParameters.previousMouseInteraction == MouseInteraction.MouseDown)
						{
							GuiParameters.previousMouseObject.MouseDragOut();
						}
						else
						{
							GuiParameters.previousMouseObject.MouseOut();
						}
						MouseDragOver();
					}
					else
					{
						if(GuiParameters.previousMouseInteraction == MouseInteraction.MouseDown)
						{
							GuiParameters.previousMouseObject.MouseDragOut();
						}
						else
						{
							GuiParameters.previousMouseObject.MouseOut();
						}
						MouseOver();
					}
					
					return;
				}
			}
			// not intersecting
			else if(GuiParameters.previousMouseObject==this)
			{
				// Cursor left the current object: with the button held it ends as a drag-out. If
				// the last interaction was already MouseOut, the state is only reset, so MouseOut
				// is not raised twice.
				if(Input.GetMouseButton(0))
				{
					MouseDragOut();
					GuiParameters.previousMouseObject = null;
				}
				else
				{
					if(GuiParameters.previousMouseInteraction==MouseInteraction.MouseOut)
					{
						GuiParameters.previousMouseInteraction = MouseInteraction.Nothing;
						GuiParameters.previousMouseObject = null;
						
					}
					else
					{
						MouseOut();
						GuiParameters.previousMouseObject = null;
					}
				}
			}					
		}
	}
	#endregion
}
