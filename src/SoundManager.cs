using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by SndId through a static API. One SoundManager component does the work:
/// DelayHack adds it and SoundList to each scene's "Managers", so a scene change ends it with all
/// it plays, and the scene's next one takes over. Before it exists the calls do nothing, except
/// that a fade's callback comes at once. The volumes are static and carry across scenes. A
/// sound's clip is the one in SoundList.soundClips named like the sound, and a sound without a
/// clip is not played. The music, the background loop and the looped sounds play
/// through AudioSources on this object, so they pause, fade and follow volume changes while they
/// play; other sounds start through AudioSource.PlayClipAtPoint. Fades run on real time, so they
/// end while the game is paused with Time.timeScale = 0.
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
	/// The music, the background loop and the looped sounds, each with the entry it plays (null
	/// where nothing plays). The index in _loops is the handle that StopSound takes.
	/// </summary>
	SoundProp _music;
	SoundProp _background;
	SoundProp[] _loops = new SoundProp[MAX_CHANNELS];
	AudioSource _musicSource;
	AudioSource _backgroundSource;
	AudioSource[] _loopSources = new AudioSource[MAX_CHANNELS];
	List<AudioSource> _paused = new List<AudioSource>();
	
	/// <summary>
	/// The fades' share of the volume: _fadeIn ramps the music up, _fadeOut ramps the music (and with
	/// _fadeOutAll every sound) down from _fadeOutFrom.
	/// </summary>
	float _fadeIn = 1f;
	float _fadeInStart;
	float _fadeInSecs;
	float _fadeOut = 1f;
	float _fadeOutFrom = 1f;
	float _fadeOutStart;
	
	bool _fadingOut;
	bool _fadeOutAll;
	float _fadeOutEnd;
	SoundManagerCallback _fadeOutCallback;
	
	/// <summary>
	/// Volumes run from 0 to 1. A sound plays at its own volume times MasterVolume times
	/// MusicVolume or FxVolume, and a change reaches what is playing at once.
	/// </summary>
	public static float MasterVolume {
		get { return _masterVolume; }
		set { _masterVolume = value; applyVolumes(); }
	}
	
	public static float MusicVolume {
		get { return _musicVolume; }
		set { _musicVolume = value; applyVolumes(); }
	}
	
	public static float FxVolume {
		get { return _fxVolume; }
		set { _fxVolume = value; applyVolumes(); }
	}
	
	void Awake()
	{
		_instance = this;
		_musicSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		_backgroundSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		for (int i = 0; i < MAX_CHANNELS; ++i)
			_loopSources[i] = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
	}
	
	void Update()
	{
		float now = Time.realtimeSinceStartup;
		if (_fadeIn < 1f)
			_fadeIn = now - _fadeInStart >= _fadeInSecs ? 1f : (now - _fadeInStart) / _fadeInSecs;
		if (_fadingOut)
			_fadeOut = _fadeOutFrom * (now >= _fadeOutEnd ? 0f : 1f - (now - _fadeOutStart) / (_fadeOutEnd - _fadeOutStart));
		applyVolumes();
		
		if (_fadingOut && now >= _fadeOutEnd) {
			_fadingOut = false;
			_fadeOut = 1f;
			if (_fadeOutAll)
				StopAll();
			else
				stop(ref _music, _musicSource);
			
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
		AudioClip clip = clipOf(prop);
		if (clip == null)
			return -1;
		if (!prop.loop) {
			AudioSource.PlayClipAtPoint(clip, pos, volumeOf(prop));
			return -1;
		}
		
		for (int i = 0; i < MAX_CHANNELS; ++i) {
			if (_instance._loops[i] == null) {
				_instance._loops[i] = prop;
				play(_instance._loopSources[i], clip, true);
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
		
		stop(ref _instance._loops[handle], _instance._loopSources[handle]);
	}
	
	/// <summary>
	/// Stops the music, the background and every looped sound. A fade under way still ends with
	/// its callback.
	/// </summary>
	public static void StopAll()
	{
		if (_instance == null)
			return;
		
		stop(ref _instance._music, _instance._musicSource);
		stop(ref _instance._background, _instance._backgroundSource);
		for (int i = 0; i < MAX_CHANNELS; ++i)
			stop(ref _instance._loops[i], _instance._loopSources[i]);
	}
	
	/// <summary>
	/// PauseAll(true) pauses the music, the background and the looped sounds that are playing, and
	/// PauseAll(false) resumes them. Paused music does not count as playing.
	/// </summary>
	public static void PauseAll(bool pause)
	{
		if (_instance == null)
			return;
		
		if (pause) {
			pauseIfPlaying(_instance._musicSource);
			pauseIfPlaying(_instance._backgroundSource);
			for (int i = 0; i < MAX_CHANNELS; ++i)
				pauseIfPlaying(_instance._loopSources[i]);
		} else {
			// A source stopped meanwhile has no clip, and one started again plays already.
			foreach (AudioSource source in _instance._paused)
				if (!source.isPlaying)
					source.Play();
			_instance._paused.Clear();
		}
	}
	
	/// <summary>
	/// Replaces the music with id, looped as its entry says.
	/// </summary>
	public static void PlayMusic(SndId id)
	{
		PlayMusic(id, _sounds[(int)id].loop);
	}
	
	/// <summary>
	/// Replaces the music with id. Music that is not looped stops counting as playing once its clip
	/// has played through.
	/// </summary>
	public static void PlayMusic(SndId id, bool loop)
	{
		if (_instance == null)
			return;
		
		SoundProp prop = _sounds[(int)id];
		AudioClip clip = clipOf(prop);
		_instance._fadeIn = 1f;
		stop(ref _instance._music, _instance._musicSource);
		if (clip == null)
			return;
		_instance._music = prop;
		play(_instance._musicSource, clip, loop);
	}
	
	/// <summary>
	/// Replaces the looped background sound with id. The background is not music.
	/// </summary>
	public static void PlayBackground(SndId id)
	{
		if (_instance == null)
			return;
		
		SoundProp prop = _sounds[(int)id];
		AudioClip clip = clipOf(prop);
		stop(ref _instance._background, _instance._backgroundSource);
		if (clip == null)
			return;
		_instance._background = prop;
		play(_instance._backgroundSource, clip, true);
	}
	
	/// <summary>
	/// Starts the music id silent and ramps it up to its volume over secs seconds.
	/// </summary>
	public static void FadeInMusic(SndId id, float secs)
	{
		PlayMusic(id);
		if (_instance == null)
			return;
		
		_instance._fadeIn = 0f;
		_instance._fadeInStart = Time.realtimeSinceStartup;
		_instance._fadeInSecs = secs;
		applyVolumes();
	}
	
	/// <summary>
	/// Ramps the music down to silence over secs seconds, stops it, then calls callback. Scene changes
	/// wait for that call, so it comes even with no music playing, and at once with no SoundManager.
	/// A fade started during another restarts the count from the volume reached, and both callbacks
	/// come at its end.
	/// </summary>
	public static void FadeOutMusic(float secs, SoundManagerCallback callback)
	{
		fadeOut(secs, callback, false);
	}
	
	/// <summary>
	/// Like FadeOutMusic for the music, the background and the looped sounds, ending with StopAll.
	/// callback may be null.
	/// </summary>
	public static void FadeOutAll(float secs, SoundManagerCallback callback)
	{
		fadeOut(secs, callback, true);
	}
	
	public static bool IsPlayingMusic()
	{
		return _instance != null && _instance._musicSource.isPlaying;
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
		_instance._fadeOutFrom = _instance._fadeOut;
		_instance._fadeOutStart = Time.realtimeSinceStartup;
		_instance._fadeOutEnd = Time.realtimeSinceStartup + secs;
		_instance._fadeOutCallback += callback;
	}
	
	/// <summary>
	/// prop's clip in SoundList.soundClips; null when it has none.
	/// </summary>
	static AudioClip clipOf(SoundProp prop)
	{
		SoundList list = FindObjectOfType(typeof(SoundList)) as SoundList;
		if (list == null || list.soundClips == null)
			return null;
		
		foreach (AudioClip clip in list.soundClips)
			if (clip != null && clip.name == prop.name)
				return clip;
		return null;
	}
	
	static float volumeOf(SoundProp prop)
	{
		float typeVolume = prop.type == SndType.SND_MUSIC ? _musicVolume : _fxVolume;
		return prop.volume / 100f * _masterVolume * typeVolume;
	}
	
	/// <summary>
	/// Sets the volume of what is playing from the volumes and the fades.
	/// </summary>
	static void applyVolumes()
	{
		if (_instance == null)
			return;
		
		float othersFade = _instance._fadeOutAll ? _instance._fadeOut : 1f;
		if (_instance._music != null)
			_instance._musicSource.volume = volumeOf(_instance._music) * _instance._fadeIn * _instance._fadeOut;
		if (_instance._background != null)
			_instance._backgroundSource.volume = volumeOf(_instance._background) * othersFade;
		for (int i = 0; i < MAX_CHANNELS; ++i)
			if (_instance._loops[i] != null)
				_instance._loopSources[i].volume = volumeOf(_instance._loops[i]) * othersFade;
	}
	
	static void play(AudioSource source, AudioClip clip, bool loop)
	{
		source.clip = clip;
		source.loop = loop;
		applyVolumes();
		source.Play();
	}
	
	/// <summary>
	/// Stops source and forgets its entry and clip, so that resuming after a pause leaves it stopped.
	/// </summary>
	static void stop(ref SoundProp prop, AudioSource source)
	{
		prop = null;
		source.Stop();
		source.clip = null;
	}
	
	static void pauseIfPlaying(AudioSource source)
	{
		if (source.isPlaying) {
			source.Pause();
			_instance._paused.Add(source);
		}
	}
}
