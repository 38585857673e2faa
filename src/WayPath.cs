using UnityEngine;

/// <summary>
/// A patrol route made of its WayPathNode children, in hierarchy order. Play walks a character
/// through them with its CharacterController, facing where it goes, and from the last node back
/// to the first when looping. The walk only runs while this object is active.
/// </summary>
public class WayPath : MonoBehaviour
{
	private Component[] _nodes;
	private int _nextNode;
	private GameObject _who;
	private CharacterController _cc;
	private bool _loop;
	private float _speed;
	private bool _playing;
	private bool _paused;

	/// <summary>
	/// Starts from the first node, at speed units per second.
	/// </summary>
	public void Play(GameObject who, bool loop, float speed)
	{
		findNodes();
		_who = who;
		_cc = who.GetComponent(typeof(CharacterController)) as CharacterController;
		_loop = loop;
		_speed = speed;
		_nextNode = 0;
		_playing = _nodes.Length > 0;
		_paused = false;
	}

	public void Pause()
	{
		if(_playing)
		{
			_playing = false;
			_paused = true;
		}
	}

	public void Resume()
	{
		if(_paused)
		{
			_paused = false;
			_playing = true;
		}
	}

	public bool IsPlaying()
	{
		return _playing;
	}

	public bool IsPaused()
	{
		return _paused;
	}

	/// <summary>
	/// The node the walk heads for: the first one before any Play.
	/// </summary>
	public Vector3 GetNextWayPointPos()
	{
		findNodes();
		return _nodes[_nextNode].transform.position;
	}

	void Update()
	{
		if(Options.OnPause || !_playing)
			return;

		Vector3 target = _nodes[_nextNode].transform.position;
		Vector3 dir = target - _who.transform.position;
		dir.y = 0;

		// A node is reached when this frame's step would get there.
		if(dir.magnitude <= _speed * Time.deltaTime)
		{
			_nextNode++;
			if(_nextNode == _nodes.Length)
			{
				if(_loop)
				{
					_nextNode = 0;
				}
				else
				{
					_nextNode--;
					_playing = false;
				}
			}
			return;
		}

		dir.Normalize();
		_who.transform.LookAt(new Vector3(target.x, _who.transform.position.y, target.z));
		_cc.SimpleMove(dir * _speed);
	}

	/// <summary>
	/// Inactive nodes count too, since the patrol state switches this object off when it leaves.
	/// </summary>
	void findNodes()
	{
		if(_nodes == null)
			_nodes = GetComponentsInChildren(typeof(WayPathNode), true);
	}
}
