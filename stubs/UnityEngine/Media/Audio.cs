// Stand-in for the engine: audio plays nothing; the names of played clips go to Engine.AudioPlayed.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		private float _length;

		/// <summary>Seconds; settable for hosts. 0 (the default) means unknown: a source playing it stays playing until stopped.</summary>
		public float length
		{
			get { return _length; }
			set { _length = value; }
		}
	}

	/// <summary>Playing time runs on real time (Time.realtimeSinceStartup), as audio ignores timeScale.</summary>
	public class AudioSource : Behaviour
	{
		private float _volume = 1f;
		private bool _playing;
		private bool _paused;
		private float _elapsedBefore;
		private float _runStart;

		public AudioClip clip { get; set; }

		public float volume
		{
			get { return _volume; }
			set { _volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}

		public bool loop { get; set; }

		/// <summary>False after Stop or Pause, and once a non-looping clip of known length has played through.</summary>
		public bool isPlaying
		{
			get
			{
				if (!_playing || clip == null)
					return false;
				if (loop || clip.length <= 0f)
					return true;
				float elapsed = _elapsedBefore + (Time.realtimeSinceStartup - _runStart);
				return elapsed < clip.length;
			}
		}

		/// <summary>Starts the clip (recorded in Engine.AudioPlayed); after Pause it resumes instead (not recorded).</summary>
		public void Play()
		{
			if (clip == null)
				return;
			if (_paused)
			{
				_paused = false;
			}
			else
			{
				_elapsedBefore = 0f;
				Engine.AudioPlayed.Add(clip.name ?? "");
			}
			_playing = true;
			_runStart = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			_playing = false;
			_paused = false;
			_elapsedBefore = 0f;
		}

		public void Pause()
		{
			if (!_playing)
				return;
			_elapsedBefore += Time.realtimeSinceStartup - _runStart;
			_playing = false;
			_paused = true;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip != null)
				Engine.AudioPlayed.Add(clip.name ?? "");
		}
	}

	public class AudioListener : Behaviour
	{
	}
}
