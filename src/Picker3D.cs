/*
 * Turns mouse raycasts against one physics layer into simple pointer events for 3D objects, which
 * callers poll through static GetLastEvent calls on the one registered instance. Each Update
 * clears the new-event flag, casts a ray from the mouse and rewrites a single shared GuiEvent with
 * a down, up, over, out or drag state, and callers read it during the same frame. The layer that
 * Update raycasts is the one set by the most recent GetLastEvent call. A MouseOut produced when
 * the pointer jumps between objects is queued separately and handed out ahead of the shared event.
 */
using UnityEngine;

public class Picker3D:MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several pickers exist, the static accessors use the last one to wake.
	/// </summary>
	private static Picker3D _instance;
	public Camera cam;
	private bool _newEvent=false;
	private GuiEvent _lastEvent;
	private bool _dragging=false;
	private GameObject _overGO=null;
	private MouseInteraction _lastEventType ;
	/// <summary>
	/// Holds a layer index, not a mask; isPicking shifts it into a mask.
	/// </summary>
	private int _layerNum;
	private GuiEvent _dragOutEvent;

	private void Awake()
	{
		_instance=this;
	}
	
	
	
	// Use this for initialization
	void Start ()
	{
		_lastEvent=new GuiEvent();
		_newEvent=false;
		_dragging=false;
		_overGO=null;
		_layerNum=0;

		if(cam==null)
			cam=Camera.main;
	}
	
	private void Update()
	{
		// Events last one frame, so the flag is cleared here before this frame's input is
		// examined.
		_newEvent=false;
		RaycastHit hit;
				

		if(Input.GetMouseButtonDown(0))
		{
			// Dragging starts on any press, even when the ray hits nothing and no event is raised.
			_dragging=true;
			if(isPicking(_layerNum, out hit))
			{
				_newEvent=true;
				_lastEventType=MouseInteraction.MouseDown; 
				_lastEvent.type=MouseInteraction.MouseDown;
				_lastEvent.go=hit.transform.gameObject;
				_lastEvent.mousePos=Input.mousePosition;
			}

		}
		else if(Input.GetMouseButtonUp(0))
		{
			_dragging=false;
			if(isPicking(_layerNum, out hit))
			{
				_newEvent=true;
				_lastEventType=MouseInteraction.MouseUp; 
				_lastEvent.type=MouseInteraction.MouseUp;
				_lastEvent.go=hit.transform.gameObject;
				_lastEvent.mousePos=Input.mousePosition;
			}
		}
		else
		{
			if(isPicking(_layerNum, out hit))
			{
				if(_dragging)
				{
					// While dragging, DragOver is raised once and not right after MouseDown;
					// repeats are marked Nothing and leave the new-event flag unset.
					if((_lastEventType!=MouseInteraction.DragOver)&&(_lastEventType!=MouseInteraction.MouseDown))
					{
						_newEvent=true;
						_lastEventType=MouseInteraction.DragOver; 
						_lastEvent.type=MouseInteraction.DragOver;
					}
					else
					{
						_lastEvent.type=MouseInteraction.Nothing;
					}
				}
				else
				{
					if((_overGO!=null)&&(_overGO!=hit.transform.gameObject))
					{
						// Moving straight from one object to another queues a MouseOut for the old
						// object and reports MouseOver for the new one.
						_dragOutEvent=new GuiEvent(MouseInteraction.MouseOut, _overGO, Input.mousePosition);
						_newEvent=true;
						_lastEventType=MouseInteraction.MouseOver; 
						_lastEvent.type=MouseInteraction.MouseOver;
					}
					else if((_lastEventType!=MouseInteraction.MouseOver)&&(_lastEventType!=MouseInteraction.MouseUp))
					{
						_newEvent=true;
						_lastEventType=MouseInteraction.MouseOver; 
						_lastEvent.type=MouseInteraction.MouseOver;
					}
					else
					{
						_lastEvent.type=MouseInteraction.Nothing;
					}
				}

				_lastEvent.go=hit.transform.gameObject;
				_lastEvent.mousePos=Input.mousePosition;
				_overGO=hit.transform.gameObject;
					
			}
			else if(_overGO!=null)
			{
				// Leaving every object after being over one gives DragOut while the button is held
				// and MouseOut otherwise, then forgets the object.
				_newEvent=true;
				if(_dragging)
				{
					_lastEventType=MouseInteraction.DragOut; 
					_lastEvent.type=MouseInteraction.DragOut;
				}
				else
				{
					_lastEventType=MouseInteraction.MouseOut; 
					_lastEvent.type=MouseInteraction.MouseOut;
				}
				_lastEvent.go=_overGO;
				_lastEvent.mousePos=Input.mousePosition;
				_overGO=null;
			}
		}
				
	}
	
	
	public static GuiEvent GetLastEvent()
	{
		// Defaults to layer 1 and leaves the event in place for other callers this frame.
		return GetLastEvent(1, false);
	}
	
	public static GuiEvent GetLastEvent(int layerNum)
	{
		return GetLastEvent(layerNum, false);
	}
	
	public static GuiEvent GetLastEvent(int layerNum, GameObject go)
	{
		return GetLastEvent(layerNum, go, false);
	}
	
	public static GuiEvent GetLastEvent(int layerNum, bool clearEvent)
	{
		if(_instance!=null)
		{
			_instance._layerNum=layerNum;
			// A queued MouseOut is returned first and is consumed whatever clearEvent says.
			if(_instance._dragOutEvent!=null)
			{
				GuiEvent e=_instance._dragOutEvent;
				_instance._dragOutEvent=null;
				return e;
			}
			else
			{
				if(_instance._newEvent)
				{
					if(clearEvent)
					{
						_instance._newEvent=false;
					}
					// The returned object is the one Update rewrites, so its fields change on
					// later frames.
					return _instance._lastEvent;
				}
			}
				
		}
		return null;
	}
	
	/// <summary>
	/// Works like the overload without go, but returns the shared event only when it concerns go.
	/// </summary>
	public static GuiEvent GetLastEvent(int layerNum, GameObject go, bool clearEvent)
	{
		if(_instance!=null)
		{
			_instance._layerNum=layerNum;
			if(_instance._dragOutEvent!=null)
			{
				GuiEvent e=_instance._dragOutEvent;
				_instance._dragOutEvent=null;
				return e;
			}
			else if((_instance._newEvent)&&(_instance._lastEvent.go==go))
			{
				if(clearEvent)
				{
					_instance._newEvent=false;
				}

				return _instance._lastEvent;
			}
		}
		return null;
	}
	
	
	
	private bool isPicking(int layerNum, out RaycastHit hit)
	{
		Vector3 pickVect;
		Vector3 pickPos;
		
		getPickingVectors(out pickVect, out pickPos);
		return Physics.Raycast(pickPos, pickVect, out hit, Mathf.Infinity, 1<<layerNum);
	}

	private  void getPickingVectors(  out Vector3 forward, out Vector3 pointAtCamera)
	{
		// For a perspective camera, the direction runs from the depth-0 point towards the point
		// 100 units out; an orthographic camera casts every ray along its forward axis.
		pointAtCamera = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0));
		if (!cam.orthographic)
		{
			Vector3 inFront = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 100));
			forward = inFront-pointAtCamera;
			forward.Normalize();
		}
		else
		{
			forward = cam.transform.forward;
		}
	}
}
