/*
 * Drives a laser trap whose beams travel back and forth between two path points. Start walks every
 * child transform once, sorts children into fields by exact name, resets the bars' local
 * positions, records each moving object's offset from the start point, and applies the chosen
 * color. Because of ExecuteInEditMode, Update either resizes and recolors the prefab live in the
 * editor, or, in play mode, moves the objects along the path as a forward-and-back loop. Update
 * depends on the references Start collected. LaserCollider calls HitCharacter when the Player
 * touches a beam, and HitCharacter passes touchDamage to PlayerStateMaster.Hit.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LaserMover: MonoBehaviour
{
    /// <summary>
    /// Doubled in Update to give six beams: one colored and one white per row, matching the six
    /// slots in _lasers.
    /// </summary>
    private const int LASER_COUNT = 3;
    /// <summary>
    /// The bars sit at plus and minus laserWidth times this value in local x; a width of 1.5 puts
    /// the left bar at -3 and the right bar at 3.
    /// </summary>
    private const float BAR_X_POS_MULTIPLIER = 2;
    private const float BAR_INI_Z_POS = -0.2f;
    

    public GameObject[] laserObjs;

    public float laserWidth = 1;
    public float laserPathLong = 17;
    public float initialRelPosition = 0;

    public float speed = 5.0f;
    public bool laserTop = true;
    public bool laserMiddle = true;
    public bool laserBottom = true;

    /// <summary>
    /// Damage passed to PlayerStateMaster.Hit on each contact reported by LaserCollider.
    /// </summary>
    public float touchDamage = 20; //Inicializado
    /// <summary>
    /// Numbering starts at 3, so the int casts sent to the TileDecal lights give Red 3, Purple 4,
    /// Blue 5 and Green 6; reordering or renumbering these changes which light setting each color
    /// selects.
    /// </summary>
    public enum LaserColor
    {
        Red = 3,
        Purple,
        Blue,
        Green
    }
    public LaserColor laserColor;

    /// <summary>
    /// One offset per laserObjs element, measured from pntFrom at Start, so every object keeps its
    /// spacing while the shared path point moves.
    /// </summary>
    private Vector3[] _offsetObjs;
    private GameObject _pntFrom;
    private GameObject _pntTo;
    /// <summary>
    /// Seconds into the current pass; it rises toward _totalTime going forward and falls toward 0
    /// coming back.
    /// </summary>
    private float _accumTime;
    private enum MoveState
    {
        Forward,
        Back
    } 
    private MoveState _moveState;
    /// <summary>
    /// Length of one pass in seconds, set once in Start, so later changes to speed or laserPathLong
    /// do not affect it.
    /// </summary>
    private float _totalTime;

    private GameObject[] _lasers;
    private GameObject _leftBar;
    private GameObject _rightBar;
    private GameObject[] _barBase;
    // blue or red lasers, one for each bar and direction
    private GameObject[] _laserTop; 
    private GameObject[] _laserMiddle;
    private GameObject[] _laserBottom;

    /// <summary>
    /// Only the three colored beams provide lights, stored in the order the child search finds
    /// them.
    /// </summary>
    private TileDecal[] _laserLights;

    //Initialization method
	void Start ()
    {
        // Array sizes fix how many children the prefab may have: six beams, two bar bases, two
        // beams per row and three lights; one more matching child would index past the end.
        _lasers        = new GameObject[6];
        int iLasers    = 0;
        
        _barBase       = new GameObject[2];
        int iBarBase   = 0;

        _laserTop      = new GameObject[2];
        int iLaserTop  = 0;

        _laserMiddle   = new GameObject[2];
        int iLaserMid  = 0;

        _laserBottom   = new GameObject[2];
        int iLaserBot  = 0;

        _laserLights   = new TileDecal[3];
        int iLaserLights = 0;
  
        // queries and store gameobjects
        Component[] allTransforms = gameObject.GetComponentsInChildren( typeof(Transform));
        // Each child passes through three separate if-chains (position reset, reference storage,
        // row sorting), so one name can land in several arrays; laser_color_top, for example, goes
        // into _lasers, _laserTop and _laserLights.
        for ( int i = 0; i < allTransforms.Length; ++i )
        {

            if ( string.Compare(allTransforms[i].gameObject.name, "laser_left_bar") == 0 )
            {
                // Both bars go back to the same starting depth every time Start runs, including in
                // the editor.
                allTransforms[i].gameObject.transform.localPosition = new Vector3(0, 0, BAR_INI_Z_POS);                
            }

            else if ( string.Compare(allTransforms[i].gameObject.name, "laser_right_bar") == 0 )
            {
                allTransforms[i].gameObject.transform.localPosition = new Vector3(0, 0, BAR_INI_Z_POS);                
            }

            else if ( string.Compare(allTransforms[i].gameObject.name, "laser_bar_lasers") == 0 )
            {
                allTransforms[i].gameObject.transform.localPosition = new Vector3(0, 0.27f, 0.225f);
            }

           

            // The second chain stores single references, with the last match winning, and fills
            // the six-slot beam array.
            if ( string.Compare(allTransforms[i].gameObject.name, "pntFrom" ) == 0 )
            {
                _pntFrom = allTransforms[i].gameObject;
            }

            else if ( string.Compare(allTransforms[i].gameObject.name, "pntTo" ) == 0 )
            {
                _pntTo = allTransforms[i].gameObject;
            }

            // check white or red lasers
            else if (   string.Compare(allTransforms[i].gameObject.name, "laser_color_bottom") == 0 ||
                        string.Compare(allTransforms[i].gameObject.name, "laser_color_middle") == 0 ||
                        string.Compare(allTransforms[i].gameObject.name, "laser_color_top" ) == 0 )
            {
                _lasers[iLasers++] = allTransforms[i].gameObject;
            }
            else if (   string.Compare(allTransforms[i].gameObject.name, "laser_white_bottom") == 0 ||
                        string.Compare(allTransforms[i].gameObject.name, "laser_white_middle") == 0 ||
                        string.Compare(allTransforms[i].gameObject.name, "laser_white_top" ) == 0 )
            {
                _lasers[iLasers++] = allTransforms[i].gameObject;
            }

            //bars
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_left" ) == 0 )
            {
                _leftBar = allTransforms[i].gameObject;
            }
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_right" ) == 0 )
            {
                _rightBar = allTransforms[i].gameObject;
            }
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_bar_base" ) == 0 )
            {
                // Two bar bases are expected; Update scales both of them.
                _barBase[iBarBase++] = allTransforms[i].gameObject;
            }

            // check white or red lasers
            if (string.Compare(allTransforms[i].gameObject.name, "laser_color_bottom", true) == 0 )
            {
                _laserBottom[iLaserBot++] = allTransforms[i].gameObject;
                // Colored beams also provide their TileDecal, while the white beams below are only
                // sorted into rows.
                _laserLights[iLaserLights++] = (TileDecal)allTransforms[i].gameObject.GetComponent(typeof(TileDecal));
            }
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_color_middle") == 0 )
            {
                _laserMiddle[iLaserMid++] = allTransforms[i].gameObject;
                _laserLights[iLaserLights++] = (TileDecal)allTransforms[i].gameObject.GetComponent(typeof(TileDecal));
            }
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_color_top" ) == 0)
            {
                _laserTop[iLaserTop++] = allTransforms[i].gameObject;
                _laserLights[iLaserLights++] = (TileDecal)allTransforms[i].gameObject.GetComponent(typeof(TileDecal));
            }            
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_white_bottom") == 0 )
            {
                _laserBottom[iLaserBot++] = allTransforms[i].gameObject;
            }
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_white_middle") == 0 )
            {
                _laserMiddle[iLaserMid++] = allTransforms[i].gameObject;
            }
            else if (string.Compare(allTransforms[i].gameObject.name, "laser_white_top") == 0 )
            {
                _laserTop[iLaserTop++] = allTransforms[i].gameObject;
            }
 
            // selects floor color
            if ( string.Compare(allTransforms[i].gameObject.name, "glow_plane" ) == 0 && Application.isPlaying )
            {
                // The floor glow is set only in play mode, and only for Blue and Red; Purple and
                // Green leave its renderer as it was.
                LaserBarGlow glow = (LaserBarGlow) allTransforms[i].gameObject.GetComponent(typeof(LaserBarGlow));

                if ( laserColor == LaserColor.Blue )
                {
                    glow.SetLightColor( LaserBarGlow.LightType.BLUE );
                    allTransforms[i].gameObject.renderer.enabled = true;
                }
                else if ( laserColor == LaserColor.Red )
                {
                    glow.SetLightColor( LaserBarGlow.LightType.RED );
                    allTransforms[i].gameObject.renderer.enabled = true;
                }
            }
        }  // end for loop

        // Offsets are captured only when laserObjs is assigned, and they need pntFrom to have been
        // found above.
        if (laserObjs != null)
        {
            // store current initial position offsets
            _offsetObjs = new Vector3[laserObjs.Length];

            for (int i = 0; i < laserObjs.Length; i++)
            {
                // An object at (1,0,5) with pntFrom at (0,0,5) gets offset (1,0,0), which Update
                // adds to the interpolated path point.
                _offsetObjs[i] = laserObjs[i].transform.position - _pntFrom.transform.position;
    
            }
        }
        // initialize member variables
        _moveState  = MoveState.Forward;
        // With the defaults, 17 / 5 gives 3.4 seconds per pass.
        _totalTime  = laserPathLong / speed;

        // lights initial color
        _laserLights[0].lightConfig1 =  (int)laserColor;
        _laserLights[1].lightConfig1 =  (int)laserColor;
        _laserLights[2].lightConfig1 =  (int)laserColor;

        // initialRelPosition is a fraction of the path; 0.5 with a 3.4 second pass starts the
        // objects 1.7 seconds in, at the midpoint, moving forward.
        _accumTime = initialRelPosition * _totalTime;

        if ( Application.isPlaying )
        {
            // In play mode, switching rows off deactivates the objects; the editor branch of
            // Update only hides their renderers, so they stay in the scene.
            for (int i = 0; i < 2; i++)
            {
                _laserBottom[i].active = laserBottom;
                _laserMiddle[i].active = laserMiddle;
                _laserTop[i].active = laserTop;
            }
    }
}

void Update()
{
    // The editor branch runs every edit-mode update and applies inspector values straight to the
    // prefab parts.
    if (!Application.isPlaying)
    {
        if (_pntFrom != null && _pntTo != null)
        {
            Debug.DrawLine(_pntFrom.transform.position, _pntTo.transform.position, Color.blue);
        }

        // Stretches every beam's local x scale to laserWidth and keeps its y and z.
        for (int i = 0; i < LASER_COUNT * 2; i++)
        {
            _lasers[i].transform.localScale = new Vector3(laserWidth, _lasers[i].transform.localScale.y, _lasers[i].transform.localScale.z);
        }
        // bars
        _leftBar.transform.localPosition = new Vector3(laserWidth * BAR_X_POS_MULTIPLIER * -1f, _leftBar.transform.localPosition.y, _leftBar.transform.localPosition.z);
        _rightBar.transform.localPosition = new Vector3 (laserWidth * BAR_X_POS_MULTIPLIER, _rightBar.transform.localPosition.y, _rightBar.transform.localPosition.z);
        // The bar bases stretch along y to the path length.
        _barBase[0].transform.localScale = new Vector3 (_barBase[0].transform.localScale.x, laserPathLong, _barBase[0].transform.localScale.z);
        _barBase[1].transform.localScale = new Vector3 (_barBase[0].transform.localScale.x, laserPathLong, _barBase[1].transform.localScale.z);
        // The end point's local z becomes -0.2 times the path length; for 17 that is -3.4.
        _pntTo.transform.localPosition = new Vector3( _pntTo.transform.localPosition.x, _pntTo.transform.localPosition.y, (-1) * laserPathLong * 0.2f);
        
        for (int i = 0; i < 2; i++)
        {
            _laserBottom[i].renderer.enabled = laserBottom;
            _laserMiddle[i].renderer.enabled = laserMiddle;
            _laserTop[i].renderer.enabled = laserTop;
        }

        // In the editor the color goes through ChangeConfig1 each frame, while Start writes
        // lightConfig1 directly.
        _laserLights[0].ChangeConfig1( (int)laserColor);
        _laserLights[1].ChangeConfig1( (int)laserColor);
        _laserLights[2].ChangeConfig1( (int)laserColor);
    }
    else //estado de game play normal
    {
            // Ping-pong movement: Forward adds frame time until a full pass is reached, then Back
            // subtracts it until it reaches zero.
            switch ( _moveState )
            {
            case MoveState.Forward:
                    _accumTime += Time.deltaTime;
                
                    for ( int i = 0; i < laserObjs.Length; i++ )
                    {
                        //Con LERP
                        laserObjs[i].transform.position = _offsetObjs[i] + Vector3.Lerp(_pntFrom.transform.position, _pntTo.transform.position, _accumTime / _totalTime);
                    }
                    // The overshoot is not cleared, so Back starts from the overshot value and
                    // waits that extra fraction of a frame before moving.
                    if (_accumTime >= _totalTime)
                    {
                        _moveState = MoveState.Back;
                    }
                    break;
            case MoveState.Back:
                    _accumTime -= Time.deltaTime;
                    for (int i = 0; i < laserObjs.Length; i++)
                    {
                        laserObjs[i].transform.position = _offsetObjs[i] + Vector3.Lerp(_pntFrom.transform.position, _pntTo.transform.position, _accumTime / _totalTime);
                    }
                    // Same handling at the start of the path: a slightly negative time clamps to
                    // pntFrom before the direction flips.
                    if ( _accumTime <= 0 )
                    {
                        _moveState = MoveState.Forward;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Draws 0.1-unit blue cubes at both path ends in the Scene view, once Start has found them.
    /// </summary>
    void OnDrawGizmos()
    {        
        if ( _pntFrom != null && _pntTo != null )
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawCube( _pntFrom.transform.position, new Vector3(0.1f, 0.1f, 0.1f) );
            Gizmos.DrawCube( _pntTo.transform.position, new Vector3(0.1f, 0.1f, 0.1f) );
        }
    }

    //Metodo que hace daño a nave player
    public void HitCharacter()
    {
        // The target is looked up again by tag on every hit rather than taken from the collider
        // LaserCollider received.
        GameObject playerToAttack = GameObject.FindGameObjectWithTag("Player");
        if (playerToAttack != null ){
            PlayerStateMaster damageGiver = (PlayerStateMaster) playerToAttack.GetComponent(typeof(PlayerStateMaster));
            if ( damageGiver != null) {
                damageGiver.Hit( this.gameObject, touchDamage );
            }
        }
    }
}
