using UnityEngine;

public class DoorSwitchDeactivator : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnTriggerEnter(Collider c)
	{
		if (switchHub != null)
		{
			if (switchHub.activeOnlyForTeam)
			{
				// Check to see if the minion hitting the switch is the same team as the door
				// If not - igore it
				LegoCharacterProps props = c.gameObject.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
				// With team filtering on, only the matching team resets the hub, but the material
				// changes for anyone.
				if (props != null && props.team == switchHub.activeOnlyFor)
				{
					switchHub.DeactivateAll();
				}
			}
			else
			{
				switchHub.DeactivateAll();
			}

			// Uses renderer without a null check, unlike DoorSwitchActivator.
			renderer.sharedMaterial = materialForActive;
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (switchHub != null)
		{
			renderer.sharedMaterial = materialForInactive;
		}
	}

	public DoorSwitchHub switchHub;
	public Material materialForActive;
	public Material materialForInactive;
}
