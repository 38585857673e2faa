/*
 * Runs the player's death: entering takes a life, then either plays a death roll or, after a pit
 * fall, goes straight to respawn or game over. Update waits for the "deathFunnyRoll" clip to pass
 * its length. If lives remain, it then counts down the MoveStats death cooldown, switches the
 * matcher from DEATH to DEATH_POST, and flickers the renderers and turns off the sabers in the
 * second half, then swaps to Respawn. If lives are below zero it hides the top HUD and loads game
 * over instead. Sleep re-enables every renderer in cs and clears all matcher caps.
 */
using UnityEngine;
using System.Collections.Generic;

public class Death : BaseState
{
    private float deathCooldown;
    private bool rollOver;
    /// <summary>
    /// Renderers under the player, collected once in Awake. Update toggles them and Sleep turns
    /// them all back on, so none stays hidden after the state ends.
    /// </summary>
    private Component[] cs;
    private MoveStats _ms;

    public Death ()
    {
    }

    public override void Awake ()
    {
        base.Awake ();
        _name = STATES.DEATH;

        GetSabers ();

        cs = player.GetComponentsInChildren (typeof(Renderer));
        _ms = player.GetComponent (typeof(MoveStats)) as MoveStats;
        lookForward = false;
    }

    public override void Wake ()
    {
        // A life is taken only when entering from another state, so waking Death again from Death
        // does not count a second loss.
        if (_lastState.Name != _name)
            PlayerStateMaster.instance.lives--;

        // pitFall is reset to false once read, so the next death takes the normal path unless
        // something sets the flag again.
        if (!PlayerStateMaster.pitFall) {
            _actionMatcher.matchCaps.Add ((int)ACTION.DEATH);
            SoundManager.PlaySound (player.transform.position, SndId.SND_CHARACTER_FALL);
        } else {
            PlayerStateMaster.pitFall = false;
            if (PlayerStateMaster.instance.lives >= 0) {
                SwapState (STATES.RESPAWN);
            } else {
                SoundManager.StopAll ();
                // Toogle Hud & Load Game Over Scene.
                GuiMaster.instance.SetActiveTopHud (false);
                SceneMasterFG.LoadGameOver ();
            }
        }

        // The HUD is told only while lives are 0 or more; at -1 the game over path has already
        // been taken.
        if (GuiMaster.instance != null && GuiMaster.instance.TopHud != null &&
            PlayerStateMaster.instance.lives >= 0)
            GuiMaster.instance.TopHud.looseLife (PlayerStateMaster.instance.lives);
        
        // The roll moves backwards on the ground plane, opposite the facing, until Update zeroes
        // direction when the clip ends.
        direction.x = player.transform.forward.x * -1f;
        direction.z = player.transform.forward.z * -1f;
        rollOver = false;
        deathCooldown = _ms.deathCooldown;
    }

    public override void Sleep ()
    {
        base.Sleep ();

        for (int i = 0; i < cs.Length; i++) {
            Renderer r = cs [i] as Renderer;
            r.enabled = true;
        }

        _actionMatcher.matchCaps.Clear ();

        PlayerStateMaster p = player.GetComponent (typeof(PlayerStateMaster)) as PlayerStateMaster;
        if (p != null)
            p.EnableStarsFun (false);
    }

    public override void Falling ()
    {
    }

    public override void Update ()
    {
        float total = _actionMatcher.avatarAnimation ["deathFunnyRoll"].length;
        float current = _actionMatcher.avatarAnimation ["deathFunnyRoll"].time;
        // Clip time beyond its length means the roll has finished; rollOver then stays true for
        // the rest of the state.
        if (current > total) {
            rollOver = true;
            direction.x = 0f;
            direction.z = 0f;
        }
        if (rollOver) {
            if (PlayerStateMaster.instance.lives >= 0) {
                deathCooldown -= Time.deltaTime;
                _actionMatcher.matchCaps.Remove ((int)ACTION.DEATH);
                _actionMatcher.matchCaps.Add ((int)ACTION.DEATH_POST);
                PlayerStateMaster p = player.GetComponent (typeof(PlayerStateMaster)) as PlayerStateMaster;
                if (p != null)
                    p.EnableStarsFun (true);
                // Flicker starts once less than half the cooldown is left. With a cooldown of 4 it
                // starts when 2 remain. Mathf.Lerp clamps its third argument to 0..1, so alpha is
                // the seconds elapsed since the countdown began, capped at 1.
                if (deathCooldown < (_ms.deathCooldown / 2)) {
                    for (int i = 0; i < cs.Length; i++) {
                        Renderer r = cs [i] as Renderer;
                        if (r.material.HasProperty ("_Color")) {
                            Color c = r.material.color;
                            r.material.color = new Color (c.r, c.g, c.b, Mathf.Lerp (0f, 1f, _ms.deathCooldown - deathCooldown));
                        }
                        // Toggling enabled on every frame produces the flicker; Sleep restores
                        // enabled = true.
                        r.enabled = !r.enabled;
                    }
                    foreach (Lightsaber l in _saberFX) {
                        l.turnSaber = false;
                        if (l.saberLight != null)
                            l.saberLight.enabled = false;
                    }
                }
                // A negative cooldown means the wait is over.
                if (deathCooldown < 0f) {
                    SwapState (STATES.RESPAWN);
                }
            } else {
                // Toogle Hud & Load Game Over Scene.
                GuiMaster.instance.SetActiveTopHud (false);
                SceneMasterFG.LoadGameOver ();
                SoundManager.StopAll ();
            }
        }
    }
}
