/*
 * Moves a plain object along a node path using all of CinObject's path logic unchanged. It sets
 * its own line and spline colours. It draws an origin marker and numbered "movobj" icons on its
 * nodes as gizmos.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CinMovObject : CinObject
{
    string[] objNumber = { "movobj.png", "movobj1.png", "movobj2.png", "movobj3.png", "movobj4.png",
                            "movobj5.png", "movobj6.png", "movobj7.png", "movobj8.png", "movobj9.png", "movobjmore.png"};

    // Use this for initialization
    private void Awake()
    {
		base.Awake ();
		// Red straight lines and a yellow spline replace the base blue and red.
		lineColor = Color.red;
		splineColor = Color.yellow;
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
        Component[] childs = gameObject.GetComponentsInChildren(typeof(CinObjectNode),true);
        for (int pos = 0; pos < childs.Length; pos++)
        {
            CinObjectNode go = childs[pos] as CinObjectNode;
            // Node numbers of 10 and above all use the final "more" icon.
            Gizmos.DrawIcon(point[pos].position, objNumber[go.nodeNumber >= 10 ? 10 : go.nodeNumber]);
        }
    }

    public override void StartCinematic()
    {
        // Adds nothing to the base reset.
        base.StartCinematic();
    }
}
