using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero's squad in a room (a component of the "RoomManagers" object): allies freed from a
/// BreakableObject join it and follow the hero in a formation of pairs behind him.
/// </summary>
public class NPCGroup : MonoBehaviour
{
	/// <summary>
	/// Distance between the rows of the formation, the first row included, behind the hero.
	/// </summary>
	private const float ROW_DISTANCE = 2f;
	/// <summary>
	/// Sideways distance of each member from the hero's line.
	/// </summary>
	private const float SIDE_DISTANCE = 1.5f;
	/// <summary>
	/// Two half widths of 0.5: how much further apart than a gap the centres of two bodies stand.
	/// </summary>
	private const float BODY_WIDTH = 1f;

	private List<GameObject> _followers = new List<GameObject>();
	private GameObject _player;

	/// <summary>
	/// follower is the NPC's root object; its DroidStateMaster learns its place in the group.
	/// </summary>
	public void AddFollower(GameObject follower)
	{
		_followers.Add(follower);

		DroidStateMaster dsm = follower.GetComponentInChildren(typeof(DroidStateMaster)) as DroidStateMaster;
		dsm.SetSquadGroup(this, _followers.Count - 1);
	}

	/// <summary>
	/// Members 0 and 1 stand left and right one row behind the hero, 2 and 3 two rows behind, and
	/// so on. Vector3.zero, which the followers read as "no place", while there is no hero.
	/// </summary>
	public Vector3 GetPositionInFormation(int memberNum)
	{
		if(_player == null)
			_player = GameObject.FindGameObjectWithTag("Player");
		if(_player == null)
			return Vector3.zero;

		Vector3 forward = _player.transform.forward;
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		float side = (memberNum % 2 == 0) ? -SIDE_DISTANCE : SIDE_DISTANCE;
		return _player.transform.position - forward * ROW_DISTANCE * (memberNum / 2 + 1) + right * side;
	}

	/// <summary>
	/// False when another member or the hero stands ahead of pos along dir with less than
	/// minDistance between the two bodies (on the ground plane, XZ), or a ray cast along dir
	/// flattened to the ground hits anything (a wall) within minDistance, so members stop short of
	/// each other, the hero and walls.
	/// </summary>
	public bool CanMove(Vector3 pos, Vector3 dir, int memberNum, float minDistance)
	{
		if(_player == null)
			_player = GameObject.FindGameObjectWithTag("Player");
		for(int i = -1; i < _followers.Count; ++i)
		{
			if(i == memberNum || (i < 0 && _player == null))
				continue;

			Vector3 toMember = (i < 0 ? _player : _followers[i]).transform.position - pos;
			toMember.y = 0;
			if(toMember.magnitude < minDistance + BODY_WIDTH && toMember.x * dir.x + toMember.z * dir.z > 0)
				return false;
		}
		dir.y = 0;
		RaycastHit hit;
		return !Physics.Raycast(pos, dir.normalized, out hit, minDistance);
	}
}
