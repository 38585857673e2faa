/*
 * Opens a set of door pieces once the level objective flag is set, coloring floor switch meshes
 * red at start and green after completion. Start records each piece's start and final positions
 * and collects the switch_floor components. While LevelData.objectiveComplete is true, Update
 * slides each piece along its direction after its delay and snaps it to its final position.
 */
using UnityEngine;

[ExecuteInEditMode]
public partial class ExitDoorSwitchHub : MonoBehaviour
{
	public const int RED = 0;
	public const int YELLOW = 1;
	public const int GREEN = 2;

	public GameObject[] switchMeshGO = null;
	public GameObject[] doorToOpen;
	public Vector3[] doorOpenDir; //vector from door inital pos to final pos
	/// <summary>
	/// doorOpenDir and doorOpenDelay are read by door index, so each needs at least as many entries
	/// as doorToOpen.
	/// </summary>
	public float[] doorOpenDelay;
	public float[] closeDelayTime;
	public int activationSwitchsCount;
	public bool switchActivationOrderIsImportant;

	// Use this for initialization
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
				_doorFinalPos[d] = doorToOpen[d].transform.position + (doorOpenDir[d] * maxOpenDistance);
				_isDoorSheetOpen[d] = false;
				_isDoorSheetClosed[d] = false;
			}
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

	// Update is called once per frame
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

			// The timer runs from when this component starts, not from when the objective
			// completes. A piece whose delay has already passed starts moving on the first frame
			// after completion.
			_accumTime += Time.deltaTime;
			if (LevelData.objectiveComplete)
			{
				for (int i = 0; i < doorToOpen.Length; ++i)
				{
					if (!_isDoorSheetOpen[i] && _accumTime >= doorOpenDelay[i])
					{
						// A piece moves while it is less than maxOpenDistance from its start, then
						// snaps and is marked open. With openSpeedUp 1 and a unit direction, a
						// piece travels 1.6 units in about 1.6 s.
						if (Vector3.Distance(doorToOpen[i].transform.position, _doorInitialPos[i]) < maxOpenDistance)
							doorToOpen[i].transform.position = doorToOpen[i].transform.position + (doorOpenDir[i] * Time.deltaTime * openSpeedUp);
						else
						{
							SoundManager.PlaySound(transform.parent.position, SndId.SND_DOOR_LOCKS);
							doorToOpen[i].transform.position = _doorFinalPos[i];
							_isDoorSheetOpen[i] = true;
						}
					}
				}
				// Green is set on every frame after completion, not just once.
				setAllSwitchFloor(GREEN);
			}
		}
	}

	public float maxOpenDistance = 1.6f;
	public float openSpeedUp = 1.0f;        // speed for opening

	private Vector3[] _doorInitialPos;
	private Vector3[] _doorFinalPos;
	private bool[] _isDoorSheetOpen;
	private bool[] _isDoorSheetClosed;
	private switch_floor[] _switchFloor;
	private bool _isClosingDoor;
	private float _accumTime;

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
}
