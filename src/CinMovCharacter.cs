/*
 * Moves a character along a node path using its CharacterController. The first position update
 * after StartCinematic places the object directly on the path. Later updates move it with
 * SimpleMove along the current travel direction, at a speed taken from the first segment. The
 * setPosition flag links StartCinematic and updatePosition. Gizmos mark the origin and label nodes
 * with numbered actor icons.
 */
using UnityEngine;

public class CinMovCharacter : CinObject
{
    string[] chrNumber = { "actor.png", "actor1.png", "actor2.png", "actor3.png", "actor4.png",
                            "actor5.png", "actor6.png", "actor7.png", "actor8.png", "actor9.png", "actormore.png"};

    /// <summary>
    /// Stays false until the first updatePosition after StartCinematic, which sets it.
    /// StartCinematic clears it again, so each run begins with one direct placement.
    /// </summary>
    bool setPosition = false;
    // Use this for initialization
    private void Awake()
    {
		base.Awake ();
		// Overrides the base blue for the straight debug lines between nodes.
		lineColor = Color.yellow;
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
            // Uses the same icon clamp as the other path objects: node 10 and above use the "more"
            // icon.
            Gizmos.DrawIcon(point[pos].position, chrNumber[go.nodeNumber >= 10 ? 10 : go.nodeNumber]);
        }
    }

    public override void StartCinematic()
    {
        base.StartCinematic();
        setPosition = false;
    }

    protected override void updatePosition(Vector3 pos)
    {
        if(!setPosition)
        {
            // Snapping first puts the controller on the path before any velocity-based movement.
            objectToTransform.transform.position = pos;
            setPosition = true;
        }
        else
        {
            CharacterController characterController = objectToTransform.GetComponent(typeof(CharacterController)) as CharacterController;
            // Speed is taken from the first segment only: e.g. 60 frames over 10 units at 30 fps
            // gives 300 / 60 = 5. Needs at least two nodes and a CharacterController on the
            // object.
            float baseSpeed = (Vector3.Distance(point[0].position, point[1].position) * frameRate) / frameNumbers[0];
            // pos is not used in this branch. SimpleMove takes a velocity in units per second,
            // ignores its vertical part and applies gravity. The object therefore heads along
            // _translationDir at 1.25 times the first-segment speed.
            characterController.SimpleMove(_translationDir * baseSpeed * 1.25f);
        }
    }
}
