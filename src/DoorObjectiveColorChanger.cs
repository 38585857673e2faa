/*
 * Shows a level objective's status on floor switch meshes. Start collects the switch_floor
 * components under the given objects and sets them red. Update sets them green once the objective
 * reports done.
 */
using UnityEngine;

public class DoorObjectiveColorChanger : MonoBehaviour
{
	public const int RED = 0;
	public const int YELLOW = 1;
	public const int GREEN = 2;

	public GameObject[] switchMeshGO = null;
	
	public ILevelObjective lvlObjective;

	void Start()
	{
		_objCompleted = false;
		if (switchMeshGO != null)
		{
			// The first pass counts, so the array can be sized to just the objects that have a
			// switch_floor. The second pass fills it in the same order.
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

	void Update()
	{
		if (!_objCompleted && lvlObjective.IsObjectiveDone())
		{
			setAllSwitchFloor(GREEN);
			// Latches, so green is applied once and IsObjectiveDone is no longer called, thanks to
			// the short-circuit above.
			_objCompleted = true;
		}
	}

	private switch_floor[] _switchFloor;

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

	private bool _objCompleted;
}
