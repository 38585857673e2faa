/*
 * Draws editor gizmos for a camera's path and supplies the camera to drive when playback starts.
 * Awake and Update forward to CinObject, so nodes are collected and debug lines are drawn.
 * OnDrawGizmos marks the origin and puts a numbered camera icon on each child node. StartCinematic
 * resets playback and falls back to the main camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CinCamera : CinObject
{
    public Camera cinematicCamera;

    string[] camNumber = { "camera.png", "camera1.png", "camera2.png", "camera3.png", "camera4.png",
                            "camera5.png", "camera6.png", "camera7.png", "camera8.png", "camera9.png", "cameramore.png"};

    // Use this for initialization
    private void Awake()
    {
		base.Awake ();
	}

	// Update is called once per frame
	private void Update ()
	{
		base.Update ();
    }


    void OnDrawGizmos()
    {        
        if (drawOrigin)
        {
            Gizmos.color = Color.blue;
            Vector3 scale = gameObject.transform.position;
            Vector3 scale2 = new Vector3(0.1f, 0.1f, 0.1f);
            Gizmos.DrawCube(scale, scale2);
        }
        Component[] childs = gameObject.GetComponentsInChildren(typeof(CinObjectNode), true);
        for (int pos = 0; pos < childs.Length; pos++)
        {
            CinObjectNode go = childs[pos] as CinObjectNode;
            // Nodes 0 to 9 get their own icon, and every later node shares the last entry; for
            // example, nodeNumber 12 maps to index 10. The node at pos is drawn at point[pos],
            // which updatePoints fills in the same child order.
            Gizmos.DrawIcon(point[pos].position, camNumber[go.nodeNumber >= 10 ? 10 : go.nodeNumber]);
        }
    }

    public override void StartCinematic()
    {
        base.StartCinematic();
        // Runs on every start, so an unassigned camera is filled from Camera.main at that time.
        if (cinematicCamera == null)
            cinematicCamera = Camera.main;
    }
}
