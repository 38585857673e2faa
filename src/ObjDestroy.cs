/*
 * Runs a destroy objective counted through panel notifications. Each NotifyPanelDestroy raises a
 * counter: at half of totalPanelCount (integer division) the visor begins flashing in Update. At
 * the full count the visor is hidden, the markers are switched off, linked breakables are
 * destroyed and the objective completes with music and an optional tooltip. Start finds the visor
 * as a child named objective_1_visor.
 */
using UnityEngine;

public class ObjDestroy : MonoBehaviour, ILevelObjective
{

    //===========================================================================
    // Private Definitions
    //===========================================================================
    private enum State
    {
        NORMAL,
        FLASHING,
        DEATH
    };

    //===========================================================================
    // Public Declarations
    //===========================================================================
    public int totalPanelCount = 6;

    public GameObject explosion;

    public GameObject gem;

    public GameObject[] marker;

    public BreakableObject[] alsoDestroyThis;

    public GameObject visor;

    public StringConsts tipAtDone;

    //===========================================================================
    // Private declarations
    //===========================================================================
    private float _accumTime;

    private State _state;

    private int _panelDestroyCounter;

    // Use this for initialization
    void Start()
    {
        Component[] children;
        // GetComponentsInChildren includes this object's own Transform; if several objects match
        // the name, the last one found becomes the visor.
        children = gameObject.GetComponentsInChildren(typeof(Transform));

        //Busca el visor
        for (int i = 0; i < children.Length; i++)
        {
            if (string.Compare(children[i].name, "objective_1_visor") == 0)
            {
                visor = children[i].gameObject;
            }
        }
        _state = State.NORMAL;
        _panelDestroyCounter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (_state == State.FLASHING)
        {
            // Time loops over 2 s: nothing happens during the first second, the visor renderers
            // toggle every frame during the second, and then the timer resets.
            _accumTime += Time.deltaTime;
            if (_accumTime > 1.0f && _accumTime < 2.0f)
            { //Flash! Flash! -> Destello del visor y luz detr√°s
                if (visor != null)
                {
                    if (visor.renderer != null)
                    {
                        visor.renderer.enabled = visor.renderer.enabled == false ? true : false;
                    }

                    if (visor.transform.childCount > 0)
                    {
                        Renderer r;
                        Component[] rs = visor.GetComponentsInChildren(typeof(Renderer));
                        foreach (Renderer comp in rs)
                        {
                            r = comp as Renderer;
                            r.enabled = r.enabled == false ? true : false;
                        }
                    }
                }
            }
            else if (_accumTime > 2.0f)
            {
                _accumTime = 0;
            }
        }
    }

    public void NotifyPanelDestroy()
    {
        Debug.Log("NotifyPanelDestroy");
        _panelDestroyCounter++;
        // With 6 panels, flashing starts at 3 and the objective ends at 6; with 5 panels, at 2 and
        // 5. With 1 panel the half is 0, which the counter never equals after incrementing, so the
        // first notification ends it.
        if (_panelDestroyCounter == totalPanelCount / 2)
        {
            _state = State.FLASHING;
        }
        else if (_panelDestroyCounter == totalPanelCount)
        {
            // Update does nothing in this state, so the visor stays hidden.
            _state = State.DEATH;

            //Death! Death!
            Renderer r;
            if (visor != null)
            {
                if (visor.renderer != null)
                {
                    visor.renderer.enabled = false;
                }

                if (visor.transform.childCount > 0)
                {
                    Component[] rs = visor.GetComponentsInChildren(typeof(Renderer));
                    foreach (Renderer comp in rs)
                    {
                        r = comp as Renderer;
                        r.enabled = false;
                    }
                }
            }

            foreach (GameObject g in marker)
            {
                g.SetActiveRecursively(false);
            }

            // Each linked breakable is destroyed first and then its object is deactivated.
            foreach (BreakableObject b in alsoDestroyThis)
            {
                Debug.Log("Destroy antena");
                b.Destroy();
                b.gameObject.SetActiveRecursively(false);


            }

            // Sets the flag shared through LevelData and fades the music, with OnAllSoundsStopped
            // as the callback that plays the objective music.
            LevelData.objectiveComplete = true;
            SoundManager.FadeOutMusic(1.0f, OnAllSoundsStopped);
            if (tipAtDone != StringConsts.NOT_DEF)
            {
                GuiHudTooltip.instance.showTooltip(Strings.Get(tipAtDone));
            }

        }
    }

    public void OnAllSoundsStopped()
    {
        SoundManager.PlaySound(transform.position, SndId.SND_MUSIC_OBJECTIVE);
    }

    public bool IsObjectiveDone()
    {
        return _panelDestroyCounter == totalPanelCount;
    }

    public ObjectiveType GetObjectiveType()
    {
        return ObjectiveType.DESTROY;
    }

}
