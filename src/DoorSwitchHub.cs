/*
 * Opens and closes a set of door pieces in response to secondary switches, and drives the color of
 * floor switch meshes. Switches call SecondarySwitchNotify, which records their state. It then
 * starts an opening once every switch state is set, or a closing when closeDoorAtLeave is set;
 * DeactivateAll forces a closing. Update moves each piece along its direction after its delay,
 * snaps it to its end position and colors the floor meshes yellow, green or red. Start must run
 * first, because it builds the per-door arrays the other methods index.
 */
using UnityEngine;

[ExecuteInEditMode]
public partial class DoorSwitchHub : MonoBehaviour
{
	public const int RED = 0;
	public const int YELLOW = 1;
	public const int GREEN = 2;

	public GameObject[] switchMeshGO = null;
	public GameObject[] doorToOpen;
	/// <summary>
	/// doorOpenDir, doorOpenDelay and closeDelayTime are indexed by door, so each needs at least as
	/// many entries as doorToOpen.
	/// </summary>
	public Vector3[] doorOpenDir; //vector from door inital pos to final pos
	public float[] doorOpenDelay;
	public float[] closeDelayTime;
	public bool closeDoorAtLeave;
	public bool remainOpenOnceOpened;
	public bool activeOnlyForTeam;
	public Team activeOnlyFor;
	public int activationSwitchsCount;
	public bool switchActivationOrderIsImportant;
	public bool isBridge = false;

	void Start()
	{
		if (doorToOpen != null)
		{
			_doorInitialPos = new Vector3[doorToOpen.Length];
			_doorFinalPos = new Vector3[doorToOpen.Length];
			_isDoorSheetOpen = new bool[doorToOpen.Length];
			_isDoorSheetClosed = new bool[doorToOpen.Length];

			for (int d = 0; d < doorToOpen.Length; ++d)
			{
				_doorInitialPos[d] = doorToOpen[d].transform.position;
				// The open target lies maxOpenDistance along the direction. For example, direction
				// (0,1,0) with 1.6 gives a point 1.6 units up.
				_doorFinalPos[d] = doorToOpen[d].transform.position + (doorOpenDir[d] * maxOpenDistance);
				_isDoorSheetOpen[d] = false;
				_isDoorSheetClosed[d] = false;
			}
		}

		if (activationSwitchsCount != 0)
		{
			// With zero switches this array stays null, which checkForOpening treats as all set,
			// so any enter notification opens the doors.
			_secondarySwitchsState = new bool[activationSwitchsCount];
		}
		
		if (switchMeshGO != null)
		{
			int switchFloorCount = 0;
			for (int i = 0; i < switchMeshGO.Length; ++i)
			{
				switch_floor sf = switchMeshGO[i].GetComponentInChildren(typeof(switch_floor)) as switch_floor;
				if (sf != null)
				{
					++switchFloorCount;
				}
			}

			if (switchFloorCount > 0)
			{
				_switchFloor = new switch_floor[switchFloorCount];

				int sfIdx = 0;
				for (int i = 0; i < switchMeshGO.Length; ++i)
				{
					switch_floor sf = switchMeshGO[i].GetComponentInChildren(typeof(switch_floor)) as switch_floor;
					if (sf != null)
					{
						_switchFloor[sfIdx++] = sf;
					}
				}

				setAllSwitchFloor(RED);
			}
		}
	}

	private void setAllSwitchFloor(int config)
	{
		if (_switchFloor != null)
		{
			for (int i = 0; i < _switchFloor.Length; ++i)
			{
				_switchFloor[i].SetConfiguration((uint)config);
			}
		}
	}

	void Update()
	{
		if (doorToOpen != null)
		{
			if (!Application.isPlaying)
			{
				checkDefInit();
			}

			for (int i = 0; i < doorToOpen.Length; ++i)
			{
				Debug.DrawLine(gameObject.transform.position, doorToOpen[i].transform.position, Color.green);
			}

			// The timer is reset whenever an opening or closing starts, so each per-door delay is
			// measured from that moment.
			_accumTime += Time.deltaTime;
			if (_isOpeningDoor)
			{
				for (int i = 0; i < doorToOpen.Length; ++i)
				{
					if (!_isDoorSheetOpen[i] && _accumTime >= doorOpenDelay[i])
					{
						// A piece moves while it is less than maxOpenDistance from its start; once
						// at or past that distance it snaps to the final position and is marked
						// open. With openSpeedUp 1 and a unit direction, 1.6 units take about 1.6
						// s.
						if(Vector3.Distance(doorToOpen[i].transform.position, _doorInitialPos[i]) < maxOpenDistance)
							doorToOpen[i].transform.position = doorToOpen[i].transform.position + (doorOpenDir[i] * Time.deltaTime * openSpeedUp);
						else
						{
							SoundManager.PlaySound(transform.parent.position, SndId.SND_DOOR_LOCKS);
							doorToOpen[i].transform.position = _doorFinalPos[i];
							_isDoorSheetOpen[i] = true;
						}
					}
				}

				bool allDoorOpened = true;
				for (int i = 0; i < doorToOpen.Length; ++i)
				{
					if (!_isDoorSheetOpen[i])
					{
						allDoorOpened = false;
						break;
					}
				}

				// With remainOpenOnceOpened, a full opening sets _doNotCloseDoor. After that,
				// notifications no longer start an opening or closing, and the closing branch
				// below is skipped.
				if (allDoorOpened && remainOpenOnceOpened)
				{
					SoundManager.PlaySound(transform.parent.position, SndId.SND_DOOR_LOCKS);
					_doNotCloseDoor = true;
				}

				setAllSwitchFloor(allDoorOpened ? GREEN : YELLOW);

				_isOpeningDoor = !allDoorOpened;
			}
			else if (_isClosingDoor && !_doNotCloseDoor)
			{
				for (int i = 0; i < doorToOpen.Length; ++i)
				{
					if (!_isDoorSheetClosed[i] && _accumTime >= closeDelayTime[i])
					{
						// Closing mirrors opening: the piece moves back while it is less than
						// maxOpenDistance from its final position, then snaps to its start.
						if (Vector3.Distance(doorToOpen[i].transform.position, _doorFinalPos[i]) < maxOpenDistance)
							doorToOpen[i].transform.position = doorToOpen[i].transform.position + (doorOpenDir[i] * Time.deltaTime * openSpeedDown * -1);
						else
						{
							SoundManager.PlaySound(transform.parent.position, SndId.SND_DOOR_LOCKS);
							doorToOpen[i].transform.position = _doorInitialPos[i];
							_isDoorSheetClosed[i] = true;
						}
					}
				}

				bool allDoorClosed = true;
				for (int i = 0; i < doorToOpen.Length; ++i)
				{
					if (!_isDoorSheetClosed[i])
					{
						allDoorClosed = false;
						break;
					}
				}

				// Red is set on every closing frame, including while pieces are still moving.
				setAllSwitchFloor(RED);

				_isClosingDoor = !allDoorClosed;
			}
		}
	}

	public float maxOpenDistance = 1.6f;
	public float openSpeedUp = 1.0f;        // speed for opening
	public float openSpeedDown = 3.0f;      // speed for closing

	private Vector3[] _doorInitialPos;
	private Vector3[] _doorFinalPos;
	private bool[] _isDoorSheetOpen;
	private bool[] _isDoorSheetClosed;
	private bool _isOpeningDoor;
	private bool _isClosingDoor;
	private bool[] _secondarySwitchsState;
	private float _accumTime;

	private switch_floor[] _switchFloor;

	public void SecondarySwitchNotify(int order, bool state)
	{
		// An order outside the array skips the state update but still runs the opening or closing
		// check below.
		if (_secondarySwitchsState != null && order < _secondarySwitchsState.Length)
		{
			// With ordering enforced, a press counts only if every lower-index switch is already
			// on, and it then clears every later switch. With three switches, pressing 0 then 2
			// leaves 2 off; pressing 0, then 1, then 2 sets all three.
			if (switchActivationOrderIsImportant && state == true)
			{
				for (int i = 0; i < order; ++i)
				{
					if (!_secondarySwitchsState[i])
					{
						return;
					}
				}

				_secondarySwitchsState[order] = true;

				for (int i = (order + 1); i < _secondarySwitchsState.Length; ++i)
				{
					_secondarySwitchsState[i] = false;
				}
			}
			else
			{
				if (state == true)
				{
					_secondarySwitchsState[order] = true;
				}
				else if (closeDoorAtLeave)
				{
					_secondarySwitchsState[order] = false;
				}
			}
		}

		if (!_doNotCloseDoor)
		{
			if (state == true)
			{
				checkForOpening();
			}
			else
			{
				checkForClosing();
			}
		}
	}

	private void checkForOpening()
	{
		if (_secondarySwitchsState != null)
		{
			for (int i = 0; i < _secondarySwitchsState.Length; ++i)
			{
				if (!_secondarySwitchsState[i])
				{
					return;
				}
			}
		}

		_accumTime = 0.0f;
		_isOpeningDoor = true;
		_isClosingDoor = false;
		for (int i = 0; i < doorToOpen.Length; ++i)
		{
			_isDoorSheetOpen[i] = false;
		}

		if (!_doNotCloseDoor)
		{
			bool allDoorOpened = true;
			for (int i = 0; i < doorToOpen.Length; ++i)
			{
				if (!_isDoorSheetOpen[i])
				{
					allDoorOpened = false;
					break;
				}
			}
			if (!allDoorOpened)
			{
				if (!isBridge)
				{
					// Only the door sound's channel is kept, so checkForClosing can stop it; the
					// bridge sound's channel is not stored.
					_openDoorSoundId = SoundManager.PlaySound(transform.parent.position, SndId.SND_DOOR_OPENS);
				}
				else
				{
					SoundManager.PlaySound(transform.parent.position, SndId.SND_BRIDGE);
				}
			}
		}
	}

	private void checkForClosing()
	{
		if (closeDoorAtLeave)
		{
			_accumTime = 0.0f;
			_isOpeningDoor = false;
			_isClosingDoor = true;
			for (int i = 0; i < doorToOpen.Length; ++i)
			{
				_isDoorSheetClosed[i] = false;
			}

			// Closing also clears every switch state, so all switches must be pressed again to
			// reopen.
			for (int i = 0; _secondarySwitchsState != null && i < _secondarySwitchsState.Length; ++i)
			{
				_secondarySwitchsState[i] = false;
			}

			if (!_doNotCloseDoor && _openDoorSoundId != -1)
			{
				SoundManager.StopSound(_openDoorSoundId);
			}
		}
	}

	/// <summary>
	/// Returns false for every switch when no switches were configured. DoorSwitchActivator polls
	/// this to choose its material.
	/// </summary>
	public bool IsActive(int order)
	{
		return (_secondarySwitchsState != null && _secondarySwitchsState[order]);
	}

	/// <summary>
	/// Unlike checkForClosing, this ignores closeDoorAtLeave and does not stop the opening sound.
	/// </summary>
	public void DeactivateAll()
	{
		_accumTime = 0.0f;
		_isOpeningDoor = false;
		_isClosingDoor = true;
		for (int i = 0; i < doorToOpen.Length; ++i)
		{
			_isDoorSheetClosed[i] = false;
		}

		for (int i = 0; _secondarySwitchsState != null && i < _secondarySwitchsState.Length; ++i)
		{
			_secondarySwitchsState[i] = false;
		}
	}

	private bool _doNotCloseDoor;
	private int _openDoorSoundId = -1;
}
