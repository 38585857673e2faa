/*
 * Keeps a fixed-angle camera at a constant offset from a followed object, which is found by the
 * Player tag when none is assigned. Start tilts the camera and sets its field of view once, then
 * places it. Update repeats only the placement each frame, so the rotation never changes
 * afterwards. Start also builds a diamond-shaped dead area centred on the screen.
 */
using UnityEngine;

public class CameraEyeBird : MonoBehaviour 
{	
	public GameObject objectToFollow;
	private Camera refCamera;
	private float cameraRotateX = 24.1f;
	private float cameraFOV = 40.0f;
	
	public float cameraDistanceX;
	public float cameraDistanceY = -3.0f;
	public float cameraDistanceZ = 6.5f;
	
	// Dead Area.
	public bool shouldDrawDeadArea = true;
	private Polygon deadArea;
	public int deadAreaWidth = 400;
	public int deadAreaHeight = 300;
	
	private Vector3 lastTargetPos;
	
	// Boundaries.
	public float minimunX = 5f;
	public float maximunX = 90f;
	
	public float minimunZ = 1f;
	public float maximunZ = 1000f;
	
	// Use this for initialization
	void Start () 
	{
		if (objectToFollow == null)
			objectToFollow = GameObject.FindWithTag("Player");
		
		if (refCamera == null)
			refCamera = gameObject.GetComponent(typeof(Camera)) as Camera;
		
		// Set Camera.
		refCamera.transform.rotation = Quaternion.Euler(cameraRotateX, 0, 0);
		refCamera.fieldOfView = cameraFOV;	

		
		if (objectToFollow != null)
		{
			// The distances are subtracted, so the default Y of -3 puts the camera 3 units above
			// the target and the Z of 6.5 puts it 6.5 units back along z.
			refCamera.transform.position = new Vector3(objectToFollow.transform.position.x - cameraDistanceX, objectToFollow.transform.position.y - cameraDistanceY, objectToFollow.transform.position.z - cameraDistanceZ);
			
		}
		
		setDeadArea();
	}
	
	private void setDeadArea ()
	{
		deadArea = new Polygon(4);
		
		// Shifting right by one halves each value. A 400x300 dead area gives diamond corners 200
		// pixels left and right of centre and 150 pixels up and down.
		int wCenter = (Screen.width) >> 1;
		int hCenter = (Screen.height) >> 1;
		int wHalf = (deadAreaWidth) >> 1;
		int hHalf = (deadAreaHeight) >> 1;
		
		deadArea.AddPointSS(new Vector2(wCenter, hCenter + hHalf), 0.1f);
		deadArea.AddPointSS(new Vector2(wCenter + wHalf, hCenter), 0.1f);
		deadArea.AddPointSS(new Vector2(wCenter, hCenter - hHalf), 0.1f);
		deadArea.AddPointSS(new Vector2(wCenter - wHalf, hCenter), 0.1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		checkCameraMove();
	}
	
	private void checkCameraMove ()
	{
		if (objectToFollow == null)
			return;
		
		// Recomputes the same offset as Start, with no smoothing, so the camera snaps to the
		// target every frame.
		Vector3 newCamPos = new Vector3(objectToFollow.transform.position.x - cameraDistanceX, objectToFollow.transform.position.y - cameraDistanceY, objectToFollow.transform.position.z - cameraDistanceZ);
		
		refCamera.transform.position = newCamPos;
	}
}
