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
	/// False when another member stands closer than minDistance ahead of pos along dir (XZ), or a
	/// ray cast along dir hits anything (the hero, a wall) within minDistance, so members do not
	/// walk into each other or into the hero and walls.
	/// </summary>
	public bool CanMove(Vector3 pos, Vector3 dir, int memberNum, float minDistance)
	{
		for(int i = 0; i < _followers.Count; ++i)
		{
			if(i == memberNum)
				continue;

			Vector3 toMember = _followers[i].transform.position - pos;
			toMember.y = 0;
			if(toMember.magnitude < minDistance && toMember.x * dir.x + toMember.z * dir.z > 0)
				return false;
		}
		RaycastHit hit;
		return !Physics.Raycast(pos, dir, out hit, minDistance);
	}
}
