/*
 * Forwards every trigger entry on this object to the subscribers of the static DashOnCollide
 * event, and does nothing when there are none.
 */
using UnityEngine;

public class DashCollide :  MonoBehaviour
{
    public static event DashCollideHandler DashOnCollide;

    GameObject _mo;
    LegoCharacterProps _lcp;
    PlayerStateMaster _psm;

    void OnTriggerEnter( Collider c )
    {
        if( DashOnCollide != null )
            DashOnCollide( c );
    }
}
