/*
 * Cycles an invisible wall through off, flickering, on, flickering, and back to off. Start finds
 * the columns, the two glow parts and the wall child by exact name. In the editor, Update keeps
 * the glow widths and column spacing in line with wallWidth. In play mode, Update runs the state
 * machine by counting the timers down with frame time. LaserWallCollider calls HitCharacter, which
 * passes touchDamage to the Player's PlayerStateMaster.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LaserWallSwitch: MonoBehaviour
{
    /// <summary>
    /// The columns sit at plus and minus wallWidth times this value; a width of 1 places them at -2
    /// and 2.
    /// </summary>
    private const int WALL_POS_X_MULTIPLIER = 2;

    public float wallWidth = 1;

    //Estados del wall
    private enum WallState
    {
        TurnOn,
        TurnOff,
        Flickering 
    }
    public float touchDamage;
    public float maxTurnedOnTime;
    public float maxTurnedOffTime;
    public float maxFlickeringTime;
    /// <summary>
    /// In the code, onTimer times the TurnOff state and offTimer times TurnOn, so the wall stays
    /// off for maxTurnedOnTime and stays on for maxTurnedOffTime.
    /// </summary>
    private float onTimer;
    private float offTimer;
    private float flickeringTimer;

    //Part de prefab
    private GameObject _leftColumn;
    private GameObject _rightColumn;
    //0 y 1 son para glow
    private GameObject[] _laserWall;
    private GameObject _wall;
    //Estado actual
    private WallState _currentState = WallState.TurnOff;

    /// <summary>
    /// Chooses which state follows a flicker: false leads to TurnOn, true leads to TurnOff, and it
    /// flips after each flicker.
    /// </summary>
    private bool stateSwitch = false;

    /// <summary>
    /// Flips every frame while flickering, so the wall blinks at the frame rate rather than on a
    /// timer.
    /// </summary>
    private bool flicker = true;
    
    //Inicializa los game objects de los lsers, postes y wall invisible
	void Start ()
    {
        // All timers start full, so the first TurnOff lasts the whole maxTurnedOnTime.
        onTimer = maxTurnedOnTime;
        offTimer = maxTurnedOffTime;
        flickeringTimer =  maxFlickeringTime;

        _laserWall = new GameObject[2];

        Component[] fragmentatedParts = gameObject.GetComponentsInChildren( typeof(Transform) );
        // Children with other names are ignored; if a name appears twice, the last one found is
        // kept.
        foreach (Transform part in fragmentatedParts) 
        {
            if (part.gameObject.name == "laser_column_small_base_a")
            {
                _leftColumn = part.gameObject;
            }
            else if (part.gameObject.name == "laser_column_small_base_b")
            {
                _rightColumn = part.gameObject;
            }
            else if (part.gameObject.name == "laser_column_small_base_glow")
            {
                _laserWall[0] = part.gameObject;
            }
         else if (part.gameObject.name == "laser_column_small_base_glowline")
            {
                _laserWall[1] = part.gameObject;
            }
            else if (part.gameObject.name == "wall")
            {
                _wall = part.gameObject;
            }
        }
    
    }
	
    //Funcion que determina estado actual, efecto flickering y avanza hasta proximo estado
	void Update ()
    {
        // The editor branch resizes both glow parts to wallWidth and moves the columns apart to
        // match.
        if ( !Application.isPlaying )
        { // Editor

            _laserWall[0].transform.localScale          = new Vector3(wallWidth, _laserWall[0].transform.localScale.y, _laserWall[0].transform.localScale.z);
            _laserWall[1].transform.localScale          = new Vector3(wallWidth, _laserWall[1].transform.localScale.y, _laserWall[1].transform.localScale.z);
            _leftColumn.transform.localPosition         = new Vector3(wallWidth * WALL_POS_X_MULTIPLIER * -1f, _leftColumn.transform.localPosition.y,   _leftColumn.transform.localPosition.z);
            _rightColumn.transform.localPosition        = new Vector3(wallWidth * WALL_POS_X_MULTIPLIER, _leftColumn.transform.localPosition.y , _leftColumn.transform.localPosition.z);
        }
        else // estado de gameplay
        {
            switch (_currentState)
            {
                case WallState.TurnOff:
                    // Every state sets the wall's active flag on each frame it runs, not only when
                    // the state is entered.
                    _wall.SetActiveRecursively(false);
                    onTimer -= Time.deltaTime;
                    if (onTimer < 0)
                    {
                        _currentState = WallState.Flickering;
                        onTimer = maxTurnedOnTime;
                    }
                    break;
                case WallState.TurnOn:
                    _wall.SetActiveRecursively(true);

                    offTimer -= Time.deltaTime;
                    if (offTimer < 0)
                    {
                        _currentState = WallState.Flickering;
                        offTimer = maxTurnedOffTime;
                    }
                    break;
                case WallState.Flickering:
                    _wall.SetActiveRecursively(flicker);
                    flicker = !flicker;
                    flickeringTimer -= Time.deltaTime;
                    // A flicker that starts at 0.5 seconds switches after about half a second of
                    // frames, then resets so the next flicker lasts just as long.
                    if (flickeringTimer < 0)
                    {
                        // Starting from TurnOff, the order runs TurnOff, Flickering, TurnOn,
                        // Flickering, TurnOff, because stateSwitch flips each time a flicker ends.
                        _currentState = (stateSwitch == false) ? WallState.TurnOn : WallState.TurnOff;
                        stateSwitch = !stateSwitch;
                        flickeringTimer = maxFlickeringTime;
                    }
                    break;
                default:
                    break;
            }
        }
	}

    //Metodo que le saca vidas a la nave player
    public void HitCharacter()
    {
        GameObject playerToAttack = GameObject.FindGameObjectWithTag("Player");
        if (playerToAttack != null ){
            PlayerStateMaster damageGiver = (PlayerStateMaster) playerToAttack.GetComponent(typeof(PlayerStateMaster));
            if ( damageGiver != null) {
                damageGiver.Hit( this.gameObject, touchDamage );
            }
        }
    }
}
