using UnityEngine;

/// <summary>
/// Plays the game's sounds by SndId through a static API. One SoundManager component (DelayHack adds
/// it to "Managers") does the work; before it exists the calls do nothing, except that a fade's
/// callback comes at once. A sound's clip is the one in SoundList.soundClips named like the
/// sound, and a sound without a clip is not played. Every clip starts through
/// AudioSource.PlayClipAtPoint at its volume, so this class keeps what is playing: the music, the
/// background loop and the looped sounds. Fades run on real time, so they end while the game is
/// paused with Time.timeScale = 0.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public const int MAX_CHANNELS = 32;
	
	/// <summary>
	/// One entry per SndId, in SndId order, so _sounds[(int)id] is the entry for id. Music entries
	/// follow MusicVolume and all others FxVolume.
	/// </summary>
	static SoundProp[] _sounds = new SoundProp[] {
		new SoundProp(SndId.SND_FALL_DROID, "SND_FALL_DROID", 0),
		new SoundProp(SndId.SND_FALL_TROOPER, "SND_FALL_TROOPER", 0),
		new SoundProp(SndId.SND_LASER_FIRE, "SND_LASER_FIRE", 0),
		new SoundProp(SndId.SND_LASER_HIT_HUMAN, "SND_LASER_HIT_HUMAN", 0),
		new SoundProp(SndId.SND_LS_HIT_DROID, "SND_LS_HIT_DROID", 0),
		new SoundProp(SndId.SND_LS_HIT_LASER_1, "SND_LS_HIT_LASER_1", 0),
		new SoundProp(SndId.SND_PICK_RED_CRYSTAL, "SND_PICK_RED_CRYSTAL", 0),
		new SoundProp(SndId.SND_LS_HIT_LASER_3, "SND_LS_HIT_LASER_3", 0),
		new SoundProp(SndId.SND_DUMMY_4, "SND_DUMMY_4", 0),
		new SoundProp(SndId.SND_LS_MOTION_2, "SND_LS_MOTION_2", 0),
		new SoundProp(SndId.SND_DUMMY_5, "SND_DUMMY_5", 0),
		new SoundProp(SndId.SND_PICK_ITEM, "SND_PICK_ITEM", 0),
		new SoundProp(SndId.SND_DUMMY_3, "SND_DUMMY_3", 0),
		new SoundProp(SndId.SND_BLUE_CRYSTAL_PICK, "SND_BLUE_CRYSTAL_PICK", 0),
		new SoundProp(SndId.SND_DUMMY_6, "SND_DUMMY_6", 0),
		new SoundProp(SndId.SND_DASH_ATTACK, "SND_DASH_ATTACK", 0),
		new SoundProp(SndId.SND_DUMMY_7, "SND_DUMMY_7", 0),
		new SoundProp(SndId.SND_DUMMY_8, "SND_DUMMY_8", 0),
		new SoundProp(SndId.SND_FORCE_BLOWING_UP, "SND_FORCE_BLOWING_UP", 0),
		new SoundProp(SndId.SND_FORCE_END, "SND_FORCE_END", 0),
		new SoundProp(SndId.SND_FORCE_LOOP, "SND_FORCE_LOOP", 0),
		new SoundProp(SndId.SND_FORCE_START, "SND_FORCE_START", 0),
		new SoundProp(SndId.SND_DUMMY_2, "SND_DUMMY_2", 0),
		new SoundProp(SndId.SND_DUMMY_9, "SND_DUMMY_9", 0),
		new SoundProp(SndId.SND_SABER_A1, "SND_SABER_A1", 0),
		new SoundProp(SndId.SND_SABER_A2, "SND_SABER_A2", 0),
		new SoundProp(SndId.SND_SABER_A3, "SND_SABER_A3", 0),
		new SoundProp(SndId.SND_SABER_B1, "SND_SABER_B1", 0),
		new SoundProp(SndId.SND_SABER_B2, "SND_SABER_B2", 0),
		new SoundProp(SndId.SND_SABER_B3, "SND_SABER_B3", 0),
		new SoundProp(SndId.SND_SABER_C1, "SND_SABER_C1", 0),
		new SoundProp(SndId.SND_SABER_C2, "SND_SABER_C2", 0),
		new SoundProp(SndId.SND_SABER_C3, "SND_SABER_C3", 0),
		new SoundProp(SndId.SND_SABER_OFF, "SND_SABER_OFF", 0),
		new SoundProp(SndId.SND_SABER_ON, "SND_SABER_ON", 0),
		new SoundProp(SndId.SND_MUSIC_COMBAT_V3LM, "SND_MUSIC_COMBAT_V3LM", 0, true, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_MUSIC_EXPLORATION_BRIGHT_SIDE_V2, "SND_MUSIC_EXPLORATION_BRIGHT_SIDE_V2", 0, false, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_MUSIC_EXPLORATION_DARK_SIDE, "SND_MUSIC_EXPLORATION_DARK_SIDE", 0, false, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_AVATAR_FALLS, "SND_AVATAR_FALLS", 0),
		new SoundProp(SndId.SND_DUMMY_10, "SND_DUMMY_10", 0),
		new SoundProp(SndId.SND_CHARACTER_FALL, "SND_CHARACTER_FALL", 0),
		new SoundProp(SndId.SND_DOOR_CLOSES, "SND_DOOR_CLOSES", 0),
		new SoundProp(SndId.SND_DOOR_LOCK_OPENS, "SND_DOOR_LOCK_OPENS", 0),
		new SoundProp(SndId.SND_DOOR_LOCKS, "SND_DOOR_LOCKS", 0),
		new SoundProp(SndId.SND_DOOR_OPENS, "SND_DOOR_OPENS", 0),
		new SoundProp(SndId.SND_DUMMY_11, "SND_DUMMY_11", 0),
		new SoundProp(SndId.SND_DUMMY_12, "SND_DUMMY_12", 0),
		new SoundProp(SndId.SND_DUMMY_13, "SND_DUMMY_13", 0),
		new SoundProp(SndId.SND_DUMMY_14, "SND_DUMMY_14", 0),
		new SoundProp(SndId.SND_DUMMY_15, "SND_DUMMY_15", 0),
		new SoundProp(SndId.SND_EXPLOSION_MEDIUM, "SND_EXPLOSION_MEDIUM", 0),
		new SoundProp(SndId.SND_EXPLOSION_SMALL, "SND_EXPLOSION_SMALL", 0),
		new SoundProp(SndId.SND_JUMP, "SND_JUMP", 0),
		new SoundProp(SndId.SND_JUMP_DOUBLE, "SND_JUMP_DOUBLE", 0),
		new SoundProp(SndId.SND_DUMMY_16, "SND_DUMMY_16", 0),
		new SoundProp(SndId.SND_SHIP_INTERIOR_LOOP, "SND_SHIP_INTERIOR_LOOP", 0, true, SndType.SND_FX),
		new SoundProp(SndId.SND_TROOPER_FIRE, "SND_TROOPER_FIRE", 0),
		new SoundProp(SndId.SND_DUMMY_17, "SND_DUMMY_17", 0),
		new SoundProp(SndId.SND_DUMMY_18, "SND_DUMMY_18", 0),
		new SoundProp(SndId.SND_DUMMY_19, "SND_DUMMY_19", 0),
		new SoundProp(SndId.SND_MUSIC_OBJECTIVE, "SND_MUSIC_OBJECTIVE", 0, false, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_ENERGY_CHARGER_LOOP, "SND_ENERGY_CHARGER_LOOP", 0, true, SndType.SND_FX),
		new SoundProp(SndId.SND_ANAKIN_SELECTED, "SND_ANAKIN_SELECTED", 0),
		new SoundProp(SndId.SND_ASSAJ_SELECTED, "SND_ASSAJ_SELECTED", 0),
		new SoundProp(SndId.SND_DOOKU_SELECTED, "SND_DOOKU_SELECTED", 0),
		new SoundProp(SndId.SND_PLASMA_ELEVATOR_LOOP, "SND_PLASMA_ELEVATOR_LOOP", 0, true, SndType.SND_FX),
		new SoundProp(SndId.SND_SABER_HIT_1, "SND_SABER_HIT_1", 0),
		new SoundProp(SndId.SND_SABER_HIT_2, "SND_SABER_HIT_2", 0),
		new SoundProp(SndId.SND_TRIVIA_MOUSE_OVER, "SND_TRIVIA_MOUSE_OVER", 0),
		new SoundProp(SndId.SND_TRIVIA_RIGHT, "SND_TRIVIA_RIGHT", 0),
		new SoundProp(SndId.SND_TRIVIA_WRONG, "SND_TRIVIA_WRONG", 0),
		new SoundProp(SndId.SND_TURRET_DOWN, "SND_TURRET_DOWN", 0),
		new SoundProp(SndId.SND_TURRET_FIRE, "SND_TURRET_FIRE", 0),
		new SoundProp(SndId.SND_TURRET_UP, "SND_TURRET_UP", 0),
		new SoundProp(SndId.SND_FULL_RETREAT, "SND_FULL_RETREAT", 0),
		new SoundProp(SndId.SND_LOOK_SIR, "SND_LOOK_SIR", 0),
		new SoundProp(SndId.SND_ROGER_ROGER, "SND_ROGER_ROGER", 0),
		new SoundProp(SndId.SND_UH_OH, "SND_UH_OH", 0),
		new SoundProp(SndId.SND_YES_SIR, "SND_YES_SIR", 0),
		new SoundProp(SndId.SND_ENEMY_CRYSTAL, "SND_ENEMY_CRYSTAL", 0),
		new SoundProp(SndId.SND_LOBBY_LOOP, "SND_LOBBY_LOOP", 0, true, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_BLUE_CRYSTAL, "SND_BLUE_CRYSTAL", 0),
		new SoundProp(SndId.SND_BRIDGE, "SND_BRIDGE", 0),
		new SoundProp(SndId.SND_OVER_CHARACTER, "SND_OVER_CHARACTER", 0),
		new SoundProp(SndId.SND_DUMMY_20, "SND_DUMMY_20", 0),
		new SoundProp(SndId.SND_OBI_WAN_SELECTED, "SND_OBI_WAN_SELECTED", 0),
		new SoundProp(SndId.SND_GUI_MOUSE_OVER, "SND_GUI_MOUSE_OVER", 0),
		new SoundProp(SndId.SND_GUI_MOUSE_CLICK, "SND_GUI_MOUSE_CLICK", 0),
		new SoundProp(SndId.SND_GUI_PAN_LEFT_RITE, "SND_GUI_PAN_LEFT_RITE", 0),
		new SoundProp(SndId.SND_GUI_PAN_IN_OUT, "SND_GUI_PAN_IN_OUT", 0),
		new SoundProp(SndId.SND_SCORE_DISPLAY, "SND_SCORE_DISPLAY", 0),
		new SoundProp(SndId.SND_SPLASH, "SND_SPLASH", 0, false, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_MISSION_COMPLETE, "SND_MISSION_COMPLETE", 0, false, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_MISSION_FAIL, "SND_MISSION_FAIL", 0, false, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_MISSION_COMPLETE_DARK, "SND_MISSION_COMPLETE_DARK", 0, false, SndType.SND_MUSIC),
		new SoundProp(SndId.SND_GALAXY_MISSION_SELECT, "SND_GALAXY_MISSION_SELECT", 0),
		new SoundProp(SndId.SND_GALAXY_POPUP, "SND_GALAXY_POPUP", 0),
		new SoundProp(SndId.SND_GALAXY_SHIPUP, "SND_GALAXY_SHIPUP", 0),
		new SoundProp(SndId.SND_GALAXY_STARTGAME, "SND_GALAXY_STARTGAME", 0),
		new SoundProp(SndId.SND_MISSION_1, "SND_MISSION_1", 0),
		new SoundProp(SndId.SND_MISSION_2_LIFE, "SND_MISSION_2_LIFE", 0),
		new SoundProp(SndId.SND_MISSION_3_TOTAL, "SND_MISSION_3_TOTAL", 0),
		new SoundProp(SndId.SND_PLANET_INTERIOR_LOOP, "SND_PLANET_INTERIOR_LOOP", 0, true, SndType.SND_FX)
	};
	
	static SoundManager _instance;
	static float _masterVolume = 1f;
	static float _musicVolume = 1f;
	static float _fxVolume = 1f;
	
	/// <summary>
	/// The music, the background loop and the looped sounds playing; null where nothing plays. The
	/// index in _loops is the handle that StopSound takes.
	/// </summary>
	SoundProp _music;
	SoundProp _background;
	SoundProp[] _loops = new SoundProp[MAX_CHANNELS];
	bool _paused;
	
	bool _fadingOut;
	bool _fadeOutAll;
	float _fadeOutEnd;
	SoundManagerCallback _fadeOutCallback;
	
	/// <summary>
	/// Volumes run from 0 to 1. A sound starts at its own volume times MasterVolume times
	/// MusicVolume or FxVolume.
	/// </summary>
	public static float MasterVolume {
		get { return _masterVolume; }
		set { _masterVolume = value; }
	}
	
	public static float MusicVolume {
		get { return _musicVolume; }
		set { _musicVolume = value; }
	}
	
	public static float FxVolume {
		get { return _fxVolume; }
		set { _fxVolume = value; }
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	void Update()
	{
		if (_fadingOut && Time.realtimeSinceStartup >= _fadeOutEnd) {
			_fadingOut = false;
			if (_fadeOutAll)
				StopAll();
			else
				_music = null;
			
			// Cleared before the call, so the callback may start new music or another fade.
			SoundManagerCallback callback = _fadeOutCallback;
			_fadeOutCallback = null;
			if (callback != null)
				callback();
		}
	}
	
	/// <summary>
	/// Plays id at pos. A looped sound returns a handle for StopSound. A sound that is not looped,
	/// or has no clip, returns -1, since it ends by itself.
	/// </summary>
	public static int PlaySound(Vector3 pos, SndId id)
	{
		if (_instance == null)
			return -1;
		
		SoundProp prop = _sounds[(int)id];
		if (!play(prop, pos) || !prop.loop)
			return -1;
		
		for (int i = 0; i < MAX_CHANNELS; ++i) {
			if (_instance._loops[i] == null) {
				_instance._loops[i] = prop;
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Plays id at the SoundManager's position, for interface sounds.
	/// </summary>
	public static void PlaySound(SndId id)
	{
		if (_instance == null)
			return;
		
		PlaySound(_instance.transform.position, id);
	}
	
	/// <summary>
	/// Stops the looped sound that PlaySound returned handle for; -1 is ignored.
	/// </summary>
	public static void StopSound(int handle)
	{
		if (_instance == null || handle == -1)
			return;
		
		_instance._loops[handle] = null;
	}
	
	/// <summary>
	/// Stops the music, the background and every looped sound. A fade under way still ends with
	/// its callback.
	/// </summary>
	public static void StopAll()
	{
		if (_instance == null)
			return;
		
		_instance._music = null;
		_instance._background = null;
		for (int i = 0; i < MAX_CHANNELS; ++i)
			_instance._loops[i] = null;
	}
	
	/// <summary>
	/// PauseAll(true) holds the music, the background and the looped sounds where they are, and
	/// PauseAll(false) lets them go on. Paused music does not count as playing.
	/// </summary>
	public static void PauseAll(bool pause)
	{
		if (_instance == null)
			return;
		
		_instance._paused = pause;
	}
	
	/// <summary>
	/// Replaces the music with id, looped as its entry says.
	/// </summary>
	public static void PlayMusic(SndId id)
	{
		PlayMusic(id, _sounds[(int)id].loop);
	}
	
	/// <summary>
	/// Replaces the music with id. Music that is not looped still counts as playing until it is
	/// stopped or faded out, as no clip lengths are known.
	/// </summary>
	public static void PlayMusic(SndId id, bool loop)
	{
		if (_instance == null)
			return;
		
		SoundProp prop = _sounds[(int)id];
		_instance._music = play(prop, _instance.transform.position) ? prop : null;
	}
	
	/// <summary>
	/// Replaces the looped background sound with id. The background is not music.
	/// </summary>
	public static void PlayBackground(SndId id)
	{
		if (_instance == null)
			return;
		
		SoundProp prop = _sounds[(int)id];
		_instance._background = play(prop, _instance.transform.position) ? prop : null;
	}
	
	/// <summary>
	/// Starts the music id. A clip starts at one volume, so the music starts at its volume and secs
	/// adds nothing.
	/// </summary>
	public static void FadeInMusic(SndId id, float secs)
	{
		PlayMusic(id);
	}
	
	/// <summary>
	/// Stops the music secs seconds from now, then calls callback. Scene changes wait for that call,
	/// so it comes even with no music playing, and at once with no SoundManager. A fade started
	/// during another restarts the count, and both callbacks come at its end.
	/// </summary>
	public static void FadeOutMusic(float secs, SoundManagerCallback callback)
	{
		fadeOut(secs, callback, false);
	}
	
	/// <summary>
	/// Like FadeOutMusic for every sound, ending with StopAll. callback may be null.
	/// </summary>
	public static void FadeOutAll(float secs, SoundManagerCallback callback)
	{
		fadeOut(secs, callback, true);
	}
	
	public static bool IsPlayingMusic()
	{
		return _instance != null && _instance._music != null && !_instance._paused;
	}
	
	static void fadeOut(float secs, SoundManagerCallback callback, bool all)
	{
		if (_instance == null) {
			if (callback != null)
				callback();
			return;
		}
		
		_instance._fadeOutAll = all || (_instance._fadingOut && _instance._fadeOutAll);
		_instance._fadingOut = true;
		_instance._fadeOutEnd = Time.realtimeSinceStartup + secs;
		_instance._fadeOutCallback += callback;
	}
	
	/// <summary>
	/// Starts prop's clip at pos and its volume; false when it has no clip.
	/// </summary>
	static bool play(SoundProp prop, Vector3 pos)
	{
		SoundList list = FindObjectOfType(typeof(SoundList)) as SoundList;
		if (list == null || list.soundClips == null)
			return false;
		
		foreach (AudioClip clip in list.soundClips) {
			if (clip != null && clip.name == prop.name) {
				float typeVolume = prop.type == SndType.SND_MUSIC ? _musicVolume : _fxVolume;
				AudioSource.PlayClipAtPoint(clip, pos, prop.volume / 100f * _masterVolume * typeVolume);
				return true;
			}
		}
		return false;
	}
}
