using UnityEngine;

/// <summary>
/// Forwards the hero's trigger contact on the wall to its LaserWallSwitch.
/// </summary>
public class LaserWallCollider : MonoBehaviour
{	
    //Chequea si la nave se mata
	void OnTriggerEnter( Collider c )
	{		
	    // The wall component is expected two levels above this collider; a different depth means
	    // contacts do nothing.
	    LaserWallSwitch wall= (LaserWallSwitch) gameObject.transform.parent.parent.GetComponent(typeof(LaserWallSwitch));
        if (wall != null && c.gameObject.tag == "Player")
        {
            wall.HitCharacter();
        }
	}
}
