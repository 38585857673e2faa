using UnityEngine;

/// <summary>
/// Trigger on a laser beam that forwards the hero's contact to the owning LaserMover.
/// </summary>
public class LaserCollider : MonoBehaviour
{	
    //Chequea si la nave se mata
	void OnTriggerEnter( Collider c )
	{		
	    // The LaserMover is looked up three levels above this collider, so the prefab hierarchy
	    // must keep that depth or the hit is silently ignored.
	    LaserMover mover = (LaserMover) gameObject.transform.parent.parent.parent.GetComponent(typeof(LaserMover));
        if (mover != null && c.gameObject.tag == "Player")
        {
            mover.HitCharacter();
        }
	}
}
