/*
 * Moves a plane between two local positions over fadeTime seconds while a child camera renders it,
 * then calls a one-shot handler. The static FadeIn and FadeOut choose the endpoints and the
 * plane's yaw and start the clock; Update performs the lerp and cleans up at the end.
 */
using UnityEngine;

public class TransitionPlane : MonoBehaviour 
{
	public GameObject plane;
	
	enum Effects
	{
		BasicFadeIn,
		BasicFadeOut
	}
		
	public float fadeTime = 5.0f;
	
	public Vector3 fadeOutFrom;
	public Vector3 fadeOutTo;
	public Vector3 fadeInFrom;
	public Vector3 fadeInTo;
	private Vector3 _posFrom;
	private Vector3 _posTo;
	
	private bool _fading;
	private float _accumTime;
	private Camera _cam;
	private static TransitionPlane _instance;
	
	// Use this for initialization
	private void Awake() 
	{
		_instance = this;
		// The camera stays off except while a fade runs.
		_cam = gameObject.GetComponentInChildren(typeof(Camera)) as Camera;
		_cam.enabled = false;
		_fading = false;
	}
	
	private void Start()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_fading)
		{
			_accumTime += Time.deltaTime;
			// Lerp clamps, so the last frame lands exactly on _posTo; with a fadeTime of 5, the
			// plane is halfway at 2.5 s.
			plane.transform.localPosition = Vector3.Lerp(_posFrom, _posTo,_accumTime/fadeTime); 
					
			if(_accumTime>=fadeTime) 
			{
				_fading = false;
				_cam.enabled = false;
				if(transitionEnd!=null)
				{
					// Cleared before the call, so the handler can start another fade with a new
					// callback without that callback being wiped.
					TransitionHandler handler = transitionEnd;
					transitionEnd = null;
					handler(this);
				}
			}
		}
	}

	public static void FadeIn(TransitionHandler end)
	{
		_instance.transitionEnd = end;
		FadeIn();
	}
	
	public static void FadeIn()
	{
		if(_instance ==null) return;
		
		_instance._cam.enabled=true;
		
		_instance._posFrom = _instance.fadeInFrom;
		_instance._posTo = _instance.fadeInTo;
	
		_instance._fading = true;
		_instance._accumTime = 0;
		
		// A fade-in turns the plane to yaw 180 and a fade-out to yaw 0, keeping its x and z
		// angles.
		_instance.plane.transform.rotation = Quaternion.Euler(_instance.plane.transform.rotation.eulerAngles.x,180, _instance.plane.transform.rotation.eulerAngles.z);	
	}
	
	public static void FadeOut(TransitionHandler end)
	{
		_instance.transitionEnd = end;
		FadeOut();
	}
	
	public static void FadeOut()
	{
		if(_instance ==null) return;
		
		_instance._cam.enabled=true;
		
		_instance._posFrom = _instance.fadeOutFrom;
		_instance._posTo = _instance.fadeOutTo;
	
		_instance._fading = true;
		_instance._accumTime = 0;

		_instance.plane.transform.rotation = Quaternion.Euler(_instance.plane.transform.rotation.eulerAngles.x,0, _instance.plane.transform.rotation.eulerAngles.z);
	}
	
	public static void SetVisible(bool val)
	{
		_instance.plane.active = val;
	}
	
	private event TransitionHandler transitionEnd;
}
