// Stand-in for the engine: legacy animation as named states whose time advances each frame; no poses.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Clamp = 1,
		Loop = 2,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		private float _length = 1f;

		/// <summary>Seconds; settable so hosts can give clips their lengths (default 1).</summary>
		public float length
		{
			get { return _length; }
			set { _length = value; }
		}
	}

	/// <summary>
	/// Time advances by deltaTime * speed while the state plays. Once stops at the end and
	/// rewinds to 0; Loop and ClampForever keep playing and their time keeps growing past the
	/// length (as in the engine, where time is not wrapped).
	/// </summary>
	public class AnimationState
	{
		private readonly string _name;
		private float _length = 1f;
		private float _speed = 1f;
		private float _time;
		private WrapMode _wrapMode;
		private bool _enabled;
		internal bool _justStarted;

		internal AnimationState(string name, float length, WrapMode wrapMode)
		{
			_name = name;
			_length = length;
			_wrapMode = wrapMode;
		}

		public string name { get { return _name; } }

		/// <summary>Seconds (default 1, or the default clip's length); settable for hosts.</summary>
		public float length
		{
			get { return _length; }
			set { _length = value; }
		}

		/// <summary>Negative plays backwards.</summary>
		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		public float time
		{
			get { return _time; }
			set { _time = value; }
		}

		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set { _wrapMode = value; }
		}

		/// <summary>True while the state plays.</summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value && !_enabled)
					_justStarted = true;
				_enabled = value;
			}
		}

		internal void Advance(float dt)
		{
			if (!_enabled)
				return;
			if (_justStarted && _speed < 0f && _time <= 0f)
				_time = _length; // playing backwards from the start begins at the end
			_justStarted = false;
			_time += dt * _speed;
			if (_wrapMode == WrapMode.Once)
			{
				if ((_speed >= 0f && _time >= _length) || (_speed < 0f && _time <= 0f))
				{
					_enabled = false;
					_time = 0f;
				}
			}
		}
	}

	public class Animation : Behaviour
	{
		private readonly List<AnimationState> _states = new List<AnimationState>();
		private readonly Dictionary<string, AnimationState> _byName = new Dictionary<string, AnimationState>();
		private AnimationClip _clip;
		private WrapMode _wrapMode = WrapMode.Once;

		/// <summary>The state for a clip name, created on first access.</summary>
		public AnimationState this[string name]
		{
			get { return GetState(name); }
		}

		/// <summary>The default clip (played by Play()).</summary>
		public AnimationClip clip
		{
			get { return _clip; }
			set { _clip = value; }
		}

		/// <summary>Setting it sets the wrap mode of every state (and of states created later).</summary>
		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set
			{
				_wrapMode = value;
				foreach (AnimationState s in _states)
					s.wrapMode = value;
			}
		}

		/// <summary>Plays the default clip; false when there is none.</summary>
		public bool Play()
		{
			if (_clip == null)
				return false;
			return Play(_clip.name);
		}

		/// <summary>Plays the named state (from its current time) and stops the others.</summary>
		public bool Play(string animation)
		{
			if (animation == null)
				return false;
			AnimationState state = GetState(animation);
			foreach (AnimationState s in _states)
			{
				if (s != state && s.enabled)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
			state.enabled = true;
			return true;
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop()
		{
			foreach (AnimationState s in _states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in _states)
				s.time = 0f;
		}

		public void Rewind(string name)
		{
			AnimationState s;
			if (name != null && _byName.TryGetValue(name, out s))
				s.time = 0f;
		}

		private AnimationState GetState(string name)
		{
			string key = name ?? "";
			AnimationState s;
			if (!_byName.TryGetValue(key, out s))
			{
				float length = (_clip != null && _clip.name == key) ? _clip.length : 1f;
				s = new AnimationState(key, length, _wrapMode);
				_byName[key] = s;
				_states.Add(s);
			}
			return s;
		}

		// Advances the playing states of every enabled Animation on an active object.
		internal static void AdvanceAll(float dt)
		{
			Object[] found = Object.FindObjectsOfType(typeof(Animation));
			if (found == null)
				return;
			foreach (Object o in found)
			{
				Animation a = o as Animation;
				if (a == null || !a.enabled)
					continue;
				GameObject go = a.gameObject;
				if (go == null || !go.active)
					continue;
				foreach (AnimationState s in a._states)
					s.Advance(dt);
			}
		}
	}
}
