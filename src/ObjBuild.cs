/*
 * Tracks a build objective driven by where the player is. While idle, Update measures the player's
 * distance and shows the force marker within radiusForForceMarker. StartBuilding plays the named
 * clip forward, and StopBuilding plays it backward and returns to idle. The build completes once
 * the time since starting reaches the clip length: the rotators start, the shared objective flag
 * is set, the music fades into the objective theme, the markers hide and an optional tooltip
 * appears.
 */
using UnityEngine;

public class ObjBuild : MonoBehaviour, ILevelObjective
{
    //===========================================================================
    // Private Definitions
    //===========================================================================
    private enum State
    {
        IDLE,
        BUILDING,
        BUILT
    };

    //===========================================================================
    // Public Declarations
    //===========================================================================

    public GameObject marker;
	public GameObject forceMarker;
    public Object_rotator[] rotators;
    public string animName;
    public StringConsts tipAtDone;


    //===========================================================================
    // Private declarations
    //===========================================================================
    private bool _animationStopped = false;
    private float _accumTime;
    private State _state;
    private bool _isReadyForBuilding;
    private GameObject _player;
	public  float radiusForForceMarker = 6;

    //===========================================================================
    // Private methods
    //===========================================================================
    int _updateCountStop = 2;
    // Use this for initialization
    void Start()
    {
        // Start plays the default animation and Update stops it two frames later; the rotators
        // stay off until the build completes.
        enableRotators(false);
        gameObject.animation.Play();
        _state = State.IDLE;
        _isReadyForBuilding = false;
		if (forceMarker != null) forceMarker.SetActiveRecursively(false);

        _player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (!_animationStopped)
        {
            // Counts frames down, so the stop happens on the second Update.
            _updateCountStop--;
            if (_updateCountStop == 0)
            {
                gameObject.animation.Stop();
                _animationStopped = true;
            }
        }

        switch (_state)
        {
            case State.IDLE:

				// The player is looked up again on each idle frame until found, which covers a
				// player that appears after Start.
				if (_player == null) _player = GameObject.FindGameObjectWithTag("Player");
				if (_player != null)
				{
					// Readiness is refreshed only while idle, so IsReadyForBuilding keeps its last
					// idle value during the build and after it.
					_isReadyForBuilding = Vector3.Distance(_player.transform.position, gameObject.transform.position) < radiusForForceMarker;
					if (forceMarker != null) forceMarker.SetActiveRecursively(_isReadyForBuilding);
				}
                break;
            case State.BUILDING:
                _accumTime += Time.deltaTime;
                // Progress is the time measured here since StartBuilding, not the animation's own
                // time; reaching the clip length completes the build once, because the state then
                // leaves BUILDING.
                if (_accumTime >= gameObject.animation[animName].length)
                {
                    enableRotators(true);
                    LevelData.objectiveComplete = true;
                    // OnAllSoundsStopped is passed as the fade's callback and plays the objective
                    // music at this object's position.
                    SoundManager.FadeOutMusic(1.0f, OnAllSoundsStopped);
                    if (marker != null) marker.SetActiveRecursively(false);
					if (forceMarker != null) forceMarker.SetActiveRecursively(false);
                    if (tipAtDone != StringConsts.NOT_DEF)
                    {
                        GuiHudTooltip.instance.showTooltip(Strings.Get(tipAtDone));
                    }
                    _state = State.BUILT;
                }
                break;
        }
    }

    public void OnAllSoundsStopped()
    {
        SoundManager.PlaySound(transform.position, SndId.SND_MUSIC_OBJECTIVE);
    }

    public ObjectiveType GetObjectiveType()
    {
        return ObjectiveType.BUILD;
    }

    public bool IsObjectiveDone()
    {
        return IsBuilt();
    }

    public void StartBuilding()
    {
        // Starts only from idle; rewinding and resetting _accumTime means an interrupted build
        // starts over from zero.
        if (_state == State.IDLE)
        {
            gameObject.animation.Rewind();
            gameObject.animation[animName].speed = 1;
            gameObject.animation.Play();
            _accumTime = 0;
            _state = State.BUILDING;
        }
    }

    public void StopBuilding()
    {
        if (_state == State.BUILDING)
        {
            // Speed -1 plays the clip backward from its current point, and the state drops to
            // idle, so the player must enter the trigger again to restart.
            gameObject.animation[animName].speed = -1;
            gameObject.animation.Play();
            _state = State.IDLE;
        }
    }

    #region public_methods
    private void enableRotators(bool val)
    {
        for (int i = 0; i < rotators.Length; i++)
        {
            rotators[i].enabled = val;
        }
    }

    public bool IsReadyForBuilding()
    {
        return _isReadyForBuilding;
    }

    public bool IsBuilt()
    {
        return _state == State.BUILT;
    }
    #endregion
}
