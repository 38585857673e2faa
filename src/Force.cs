/*
 * Runs the Force power. Wake stops horizontal motion, spawns a team-specific charge effect
 * parented to the animated model, and marks target enemies. FixedUpdate then steps through CHARGE,
 * where the effect fades in until the "forceCharge" clip ends, and HOLD, a countdown taken from
 * upgrades or base stats. When HOLD expires, the state either starts a buildable objective
 * (BUILDING) or damages the marked enemies. RELEASE waits for the "forceRelease" clip and returns
 * to Idle. Sleep destroys the spawned effects and stops any building in progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class Force : BaseState
{
    /// <summary>
    /// Sub-phase of the power; Wake resets it to CHARGE.
    /// </summary>
    enum State
    {
        CHARGE,
        HOLD,
        RELEASE,
        BUILDING
    }

    ForceStats _forceStats;
    UpgradeStats _upgradeStats;
    float _timer;
    GameObject _chargeFX;
    Component[] _rendererComponents;
    float _colorTimer = 0;
    /// <summary>
    /// First holds the colliders around the player, then collectTargetInfo replaces them with the
    /// colliders around the closest enemy. hitTarget damages this second set.
    /// </summary>
    Collider[] enemiesInRange;
    /// <summary>
    /// Marker effects placed on targeted enemies. Cleared when targets are collected and destroyed
    /// in Sleep.
    /// </summary>
    List<GameObject> _target;
    GameObject closestEnemy = null;
    GameObject explodeFX;
    State _state = State.CHARGE;

    /// <summary>
    /// Set as a side effect of isInsideBuildObjective; Sleep calls StopBuilding on it if it is set.
    /// </summary>
    ObjBuild _buildLevelObjective;

    public Force ()
    {

    }

    public override void Awake ()
    {
        base.Awake ();
        _name = STATES.FORCE;

        _forceStats = player.GetComponent (typeof(ForceStats)) as ForceStats;
        _upgradeStats = player.GetComponent (typeof(UpgradeStats)) as UpgradeStats;
        _target = new List<GameObject> ();
    }

    public override void Wake ()
    {
        direction.x = 0;
        direction.z = 0;

        _colorTimer = 0;

        _actionMatcher.matchCaps.Add ((int)ACTION.FORCE);

        SoundManager.PlaySound (player.transform.position, SndId.SND_FORCE_START);
        if (PlayerStateMaster.instance.team == Team.REPUBLIC)
            _chargeFX = FXManager.instance.GetFXWithCopy (FXID.FORCE_CHARGE, Vector3.zero, Quaternion.identity);
        else
            _chargeFX = FXManager.instance.GetFXWithCopy (FXID.FORCE_DARK_CHARGE, Vector3.zero, Quaternion.identity);
        // Parenting at local zero makes the charge effect follow the animated model.
        Animation anim = player.GetComponentInChildren (typeof(Animation)) as Animation;
        _chargeFX.transform.parent = anim.gameObject.transform;
        _chargeFX.transform.localPosition = Vector3.zero;

        _state = State.CHARGE;

        // These renderers are faded in during CHARGE.
        _rendererComponents = _chargeFX.GetComponentsInChildren (typeof(Renderer));

        // Targets are chosen once, on entry; the release later uses this same collider set.
        collectTargetInfo ();
    }

    public override void Sleep ()
    {
        base.Sleep ();
        _actionMatcher.matchCaps.Clear ();

        GameObject.Destroy (_chargeFX);
        GameObject.Destroy (explodeFX);
        foreach (GameObject target in _target) {
            GameObject.Destroy (target);
        }

        if (_buildLevelObjective != null)
            _buildLevelObjective.StopBuilding ();
    }

    public override void Move ()
    {
    
    }

    public override void Move (Vector3 move)
    {
    }

    public override void FixedUpdate ()
    {
        switch (_state) {
        case State.CHARGE:

            // Alpha grows linearly with time. With forceFadeFX 2, alpha is 0.5 after 0.25 s and
            // reaches 1 after 0.5 s.
            _colorTimer += Time.deltaTime;
            foreach (Component c in _rendererComponents) {
                Renderer r = c as Renderer;
                Color cAux = r.material.GetColor ("_TintColor");
                r.material.SetColor ("_TintColor", new Color (cAux.r, cAux.g, cAux.b, _colorTimer * _forceStats.forceFadeFX));
            }

            // Charging ends when the clip's time passes its length.
            if (_actionMatcher.avatarAnimation ["forceCharge"].time > _actionMatcher.avatarAnimation ["forceCharge"].length) {
                SoundManager.PlaySound (player.transform.position, SndId.SND_FORCE_LOOP);
                _actionMatcher.matchCaps.Remove ((int)ACTION.FORCE);
                _actionMatcher.matchCaps.Add ((int)ACTION.FORCE_LOOP);

                // With a loaded session, hold time comes from the upgrade table, indexed by the
                // selected character's charge speed upgrade count. Otherwise the base stat is
                // used.
                if (PlayerSession.IsLoaded ())
                    _timer = _upgradeStats.forceChargeSpeed [PlayerSession.characterPrg [PlayerSession.selectedCharacter].forceChargeSpeedUpgrades];
                else
                    _timer = _forceStats.forceChargeTimer;
                _state = State.HOLD;
            }

            break;
				
        case State.HOLD:
         
            _timer -= Time.deltaTime;

            // When the hold expires the power either builds or releases.
            if (_timer < 0f) {
                SoundManager.PlaySound (player.transform.position, SndId.SND_FORCE_END);

                // The building path skips damage and keeps the FORCE_LOOP animation until the
                // objective reports built.
                if (isInsideBuildObjective ()) {
                    if (_buildLevelObjective != null) {
                        _buildLevelObjective.StartBuilding ();
                        _state = State.BUILDING;
                    } else
                        _state = State.RELEASE;
                } else {
                    _actionMatcher.matchCaps.Remove ((int)ACTION.FORCE_LOOP);
                    _actionMatcher.matchCaps.Add ((int)ACTION.FORCE_RELEASE);

                    Debug.Log (_actionMatcher.avatarAnimation ["forceRelease"].speed);

                    // hitClosestTarget moves the markers to their enemies' current positions, then
                    // hitTarget spawns the explosion and applies damage.
                    hitClosestTarget ();
                    hitTarget ();

                    _state = State.RELEASE;
                }
            }

            break;

        case State.RELEASE:
            if (_actionMatcher.avatarAnimation ["forceRelease"].time > _actionMatcher.avatarAnimation ["forceRelease"].length) {
                SwapState (STATES.IDLE);
            }
            break;

        case State.BUILDING:
            // Polled every fixed step; once built, the release animation plays and RELEASE returns
            // to Idle.
            if (_buildLevelObjective.IsBuilt ()) {
                _actionMatcher.matchCaps.Remove ((int)ACTION.FORCE_LOOP);
                _actionMatcher.matchCaps.Add ((int)ACTION.FORCE_RELEASE);
                _state = State.RELEASE;
            }
            break;
        }
    }

    /// <summary>
    /// Looks up the object tagged "Objective". Returns true only if it has an ObjBuild that is not
    /// yet built and reports ready for building. _buildLevelObjective is still cached when the
    /// result is false.
    /// </summary>
    bool isInsideBuildObjective ()
    {
        GameObject obj = GameObject.FindGameObjectWithTag ("Objective");
        if (obj != null) {
            _buildLevelObjective = obj.GetComponent (typeof(ObjBuild)) as ObjBuild;
            if (_buildLevelObjective != null && !_buildLevelObjective.IsBuilt ()) {
                return _buildLevelObjective.IsReadyForBuilding ();
            }
        }

        return false;
    }

    /// <summary>
    /// Two passes. First, the nearest collider within the radius of the player whose BattleDroid is
    /// on another team becomes closestEnemy. Second, the same radius is queried around that enemy
    /// and every other enemy droid there is marked. Example: with radius 5 and the closest enemy 4
    /// away, a droid 3 beyond it (7 from the player) is marked too.
    /// </summary>
    void collectTargetInfo ()
    {
        _target.Clear ();

        float forceFromAvatarRadius;
        // The radius comes from the upgrade table for the selected character when a session is
        // loaded, otherwise from ForceStats.
        if (PlayerSession.IsLoaded ())
            forceFromAvatarRadius = _upgradeStats.forceFromAvatarRadio [PlayerSession.characterPrg [PlayerSession.selectedCharacter].forceHitRadiusUpgrades];
        else
            forceFromAvatarRadius = _forceStats.forceFromPlayerRadius;
		
        enemiesInRange = Physics.OverlapSphere (player.transform.position, forceFromAvatarRadius);
		
        if (enemiesInRange != null) {

            float closestEnemyDist = Mathf.Infinity;
            closestEnemy = null;
            BattleDroid battleDroid = null;
            foreach (Collider c in enemiesInRange) {
                battleDroid = c.gameObject.GetComponentInChildren (typeof(BattleDroid)) as BattleDroid;
                if (battleDroid != null && battleDroid.GetStateMaster ().GetTeam () != PlayerStateMaster.instance.team) {
                    float dist = Vector3.Distance (player.transform.position, c.transform.position);
                    if (dist < closestEnemyDist) {
                        closestEnemyDist = dist;
                        closestEnemy = c.gameObject;
                    }
                }
            }
			
            // With no closest enemy, enemiesInRange keeps the player sphere. It holds no enemy
            // droid, so the second loop marks nothing.
            if (closestEnemy != null) {
                enemiesInRange = Physics.OverlapSphere (closestEnemy.transform.position, forceFromAvatarRadius);
                _target.Add (FXManager.instance.GetFXWithCopy (FXID.FORCE_ENEMY, closestEnemy.transform.position, closestEnemy.transform.rotation));
                // The marker is lowered from the enemy's position by half its collider height.
                _target [_target.Count - 1].transform.position = new Vector3 (closestEnemy.transform.position.x, closestEnemy.transform.position.y - closestEnemy.collider.bounds.size.y / 2, 
                                                                              closestEnemy.transform.position.z);
                // Parenting lets the marker move with the enemy.
                _target [_target.Count - 1].transform.parent = closestEnemy.transform;
            }
			
            foreach (Collider c in enemiesInRange) {
                // The closest enemy already has its marker, so it is skipped here.
                if (c.gameObject != closestEnemy) {
                    battleDroid = c.gameObject.GetComponentInChildren (typeof(BattleDroid)) as BattleDroid;
                    if (battleDroid != null && battleDroid.GetStateMaster ().GetTeam () != PlayerStateMaster.instance.team) {
                        _target.Add (FXManager.instance.GetFXWithCopy (FXID.FORCE_ENEMY, c.gameObject.transform.position, c.gameObject.transform.rotation));
                        _target [_target.Count - 1].transform.position = new Vector3 (c.gameObject.transform.position.x, c.gameObject.transform.position.y - c.bounds.size.y / 2, 
                                                                                      c.gameObject.transform.position.z);
                        _target [_target.Count - 1].transform.parent = c.gameObject.transform;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Markers exist only when closestEnemy was found, so the explosion always has a position.
    /// Damage goes to every enemy droid in the sphere around the closest enemy.
    /// </summary>
    void hitTarget ()
    {
        if (_target.Count > 0) {
            if (PlayerStateMaster.instance.team == Team.REPUBLIC)
                explodeFX = FXManager.instance.GetFXWithCopy (FXID.FORCE_EXPLODE, closestEnemy.transform.position, closestEnemy.transform.rotation);
            else
                explodeFX = FXManager.instance.GetFXWithCopy (FXID.FORCE_DARK_EXPLODE, closestEnemy.transform.position, closestEnemy.transform.rotation);
            BattleDroid battleDroid;
            foreach (Collider c in enemiesInRange) {
                battleDroid = c.gameObject.GetComponentInChildren (typeof(BattleDroid)) as BattleDroid;
				
                if (battleDroid != null && battleDroid.GetStateMaster().GetTeam() != PlayerStateMaster.instance.team) {
                    SoundManager.PlaySound (c.gameObject.transform.position, SndId.SND_FORCE_BLOWING_UP);
                    float forceDamageUpgradesDamage;
                    // Damage is the upgrade table value for the selected character when a session
                    // is loaded, otherwise the ForceStats value.
                    if (PlayerSession.IsLoaded ())
                        forceDamageUpgradesDamage = _upgradeStats.forceDamage [PlayerSession.characterPrg [PlayerSession.selectedCharacter].forceDamageUpgrades];
                    else
                        forceDamageUpgradesDamage = _forceStats.forceDamage;
                    battleDroid.Hit (player, forceDamageUpgradesDamage, true);
                }
            }
        }
    }

    /// <summary>
    /// Moves the explosion effect and each marker to the current position of its enemy, lowered by
    /// half the collider height, since enemies may have moved since Wake.
    /// </summary>
    void hitClosestTarget ()
    {
        if (closestEnemy != null) {
            if (explodeFX != null) {
                Vector3 pos = Vector3.zero;
                pos.x = closestEnemy.transform.position.x;
                pos.y = closestEnemy.transform.position.y - closestEnemy.collider.bounds.size.y / 2;
                pos.z = closestEnemy.transform.position.z;
                explodeFX.transform.position = pos;
            }
            foreach (GameObject target in _target) {
                Vector3 pos = Vector3.zero;

                // Markers are skipped if they are gone or no longer have a parent enemy.
                if (target != null && target.transform.parent != null) {
                    pos.x = target.transform.parent.position.x;
                    pos.y = target.transform.parent.position.y - target.transform.parent.collider.bounds.size.y / 2;
                    pos.z = target.transform.parent.position.z;
                    target.transform.position = pos;
                }
            }
        }
    }
}
