using UnityEngine;

public class LaserTrigger :  MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Only logs; the trigger has no gameplay effect here.
    /// </summary>
    void OnTriggerEnter( Collider c )
    {
        Debug.Log( "Laser Being Hitted" );
    }
}
