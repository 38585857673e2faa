using UnityEngine;

[ExecuteInEditMode]
public class DoorSwitchActivator : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		_prevActiveState = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (switchHub != null)
		{
			Debug.DrawLine(transform.position, switchHub.gameObject.transform.position, Color.yellow);
		}
	}

	/// <summary>
	/// Swaps the material only when the hub state changes, avoiding a material assignment every
	/// frame.
	/// </summary>
	void LateUpdate()
	{
		if (switchHub != null)
		{
			bool activeState = switchHub.IsActive(order);
			if (activeState != _prevActiveState)
			{
				if (renderer != null)
				{
					if (!activeState)
					{
						renderer.sharedMaterial = materialForInactive;
					}
					else
					{
						renderer.sharedMaterial = materialForActive;
					}
				}
				_prevActiveState = activeState;
			}
		}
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
				// Characters without LegoCharacterProps are not filtered and still press the
				// switch.
				if (props != null && props.team != switchHub.activeOnlyFor)
					return;
			}
			// order is this switch's slot in the hub; slots at or past activationSwitchsCount are
			// not recorded.
			switchHub.SecondarySwitchNotify(order, true);
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (switchHub != null)
		{
			switchHub.SecondarySwitchNotify(order, false);
		}
	}

	public DoorSwitchHub switchHub;
	public int order;
	public Material materialForActive;
	public Material materialForInactive;

	private bool _prevActiveState;
}
