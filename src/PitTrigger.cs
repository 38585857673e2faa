/*
 * Kills any battle droid whose collider enters this trigger, through its state master; other
 * colliders are ignored.
 */
using UnityEngine;

public class PitTrigger : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	}

    public void OnTriggerEnter(Collider c)
    {
        BattleDroid b;
        b = c.gameObject.GetComponent(typeof(BattleDroid)) as BattleDroid;
        if (b != null)
        {
            DroidStateMaster m = b.GetStateMaster();
            m.Die();
        }

    }
}
