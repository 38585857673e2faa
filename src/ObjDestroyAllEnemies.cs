/*
 * Completes a kill-all objective by checking once a second whether every character of the chosen
 * team is dead. The first success sets the shared flag, fades into the objective music and shows
 * an optional tooltip, and further checks stop.
 */
using UnityEngine;

public class ObjDestroyAllEnemies : MonoBehaviour, ILevelObjective
{
    private const float checkAtEverySecs = 1;

    public Team sideToCheckDeathOfNPC;

    public StringConsts tipAtDone;

    private float _accumTime;

    private bool _playOnce;

    // Use this for initialization
    void Start()
    {
        _accumTime = 0;
        _playOnce = false;
    }

    // Update is called once per frame
    void Update()
    {
        _accumTime += Time.deltaTime;
        // The timer resets after each check, so polling happens once per second whatever the
        // result; _playOnce limits the music and the tooltip to one time.
        if (_accumTime >= checkAtEverySecs)
        {
            if (!_playOnce)
            {

                if (CharacterManager.AreAllDeath(sideToCheckDeathOfNPC))
                {
                    LevelData.objectiveComplete = true;
                    if (!_playOnce)
                    {
                        SoundManager.FadeOutMusic(1.0f, OnAllSoundsStopped);
                        _playOnce = true;
                    }
                    if (tipAtDone != StringConsts.NOT_DEF)
                    {
                        GuiHudTooltip.instance.showTooltip(Strings.Get(tipAtDone));
                    }

                }
            }
            _accumTime = 0;
        }
    }
    public void OnAllSoundsStopped()
    {
        SoundManager.PlaySound(transform.position, SndId.SND_MUSIC_OBJECTIVE);
    }

    public ObjectiveType GetObjectiveType()
    {
        return ObjectiveType.KILLEM_ALL;
    }

    public bool IsObjectiveDone()
    {
        // Reports the shared LevelData flag, which the other objectives also set.
        return LevelData.objectiveComplete;
    }

}
