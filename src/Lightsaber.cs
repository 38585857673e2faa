/*
 * Builds and animates a blade mesh with a motion trail. Each Update samples the object's pose into
 * a short history every 0.015 s in GenerateTrail, smoothing positions with a cubic spline and
 * rotations with Slerp into finalPositions and finalRotations. GenerateLightsaber then places ten
 * corner offsets around those poses, maps them into local space, writes them into the mesh and
 * asks each halo to refresh from it. The turnSaber flag grows or shrinks the blade length factor
 * largo each frame and shows or hides the renderers at the ends. Start calls CreateLightSaber
 * first, since the first mesh build reads the mesh, the arrays and the halo list.
 */
using System;
using UnityEngine;
using Random = System.Random;



public partial class Lightsaber : MonoBehaviour {

    //For the trail generation
    private const float updateTime     = 0.015f;
    /// <summary>
    /// Last material chosen through SetSaberMaterial.
    /// </summary>
    public SaberMaterials defaultMaterial;

    public float thickness;

    /// <summary>
    /// Indexed by the integer value of a SaberMaterials entry in SetSaberMaterial.
    /// </summary>
    public Material[]   saberMaterials;
    /// <summary>
    /// Value of generateTrail seen on the previous frame; Update compares against it so the pose
    /// history is reset once per toggle.
    /// </summary>
    private bool        generateTrailPrev;
    public bool         generateTrail = true;
    /// <summary>
    /// SetSaberMaterial updates haloCount * 2 halos, so halo must hold at least that many entries.
    /// </summary>
    public int          haloCount = 2;
    
    //References
    [HideInInspector]
    public MeshFilter   lightsaberFilter;
    private Mesh        lightsaberMesh;
    
    //Definitions
    public float        largoMax = 1f;
    /// <summary>
    /// Current blade length factor; it scales the y of the tip corners and is stepped toward
    /// largoMax or 0 each frame according to turnSaber.
    /// </summary>
    public float        largo = 1f;
    private int         trail = 10;
    /// <summary>
    /// Number of recorded pose samples; positions uses prevCount + 3 entries (two of them
    /// extrapolated ends) and rotations uses prevCount + 1.
    /// </summary>
    private int         prevCount = 2;
    /// <summary>
    /// Extra points between samples; the spline step is 1 / (interpolationCount + 1), which is 0.25
    /// with the value 3.
    /// </summary>
    private int         interpolationCount = 3;
    /// <summary>
    /// Number of trail poses turned into quads; the mesh uses count * 6 + 4 points.
    /// </summary>
    private int         count = 2;
    public float        radio = 0.1f;
    
    //Structures for the calculations
    private Vector3[]   positions;
    /// <summary>
    /// Rotation history with the newest at index 0, whereas positions keeps the newest at index 1
    /// and has extrapolated points at 0 and prevCount + 2.
    /// </summary>
    private Quaternion[] rotations;
    
    /// <summary>
    /// Smoothed poses read by GenerateLightsaber, with index 0 the newest and count - 1 the oldest.
    /// </summary>
    private Vector3[] finalPositions;
    private Quaternion[] finalRotations;
    
    private Vector3[] vertex;
    private Vector3[] point;
    private int[]     index;
    
    private Vector3[] normal;
    private Vector2[] uv;
    
    /// <summary>
    /// Offsets in the blade's rotated frame: 0-5 form the quad around each trail pose, and 6-9
    /// close the mesh at the newest and oldest poses.
    /// </summary>
    private Vector3[] corner = new Vector3[10];
    private Color[]   color;
    
    private MeshRenderer mRenderer;
    private Matrix4x4 localSpaceTransform;
    /// <summary>
    /// Starts at updateTime so that the first GenerateTrail call samples at once.
    /// </summary>
    private float time = updateTime;
    private float deltaTimeDec;
    
    //Cache for halo gameobjects
    GameObject[] haloGo;
    
    //The halo object
    HaloGenerator[] halo;
    public bool turnSaber = false;

    //saber light
    public Light saberLight;

    /// <summary>
    /// Creates the saber, switches it on and builds the first mesh before any Update runs.
    /// </summary>
    void Start () 
    {
        CreateLightSaber();
        turnSaber = true;
        GenerateLightsaber();
    }
	
    /// <summary>
    /// Destroys the lightsabers.
    /// </summary>
    public void DestroyLightsabers() 
    {
        // Removes the GameObject of every HaloGenerator found on this object or below it;
        // GenerateLightsaber calls this before recreating a missing mesh.
        foreach ( Component c in gameObject.GetComponentsInChildren(typeof(HaloGenerator)))
        {
            GameObject.Destroy(c.gameObject);
        }

    }

    /// <summary>
    /// Cubics the interpolate.
    /// </summary>
    /// <returns>A Vector3.</returns>
    /// <param name="v0">V0.</param>
    /// <param name="v1">V1.</param>
    /// <param name="v2">V2.</param>
    /// <param name="v3">V3.</param>
    /// <param name="mu">The alpha value.</param>
    Vector3 CubicInterpolate(Vector3 v0, Vector3 v1, 
                             Vector3 v2, Vector3 v3, float mu) 
    {
        // Cubic spline through v1 and v2, with v0 and v3 as neighbours: mu 0 gives v1 and mu 1
        // gives v2. Example on x with 0, 1, 2, 3 and mu 0.5: a is 2, b is -3, c is 2 and d is 1,
        // so 0.25 - 0.75 + 1 + 1 = 1.5.
        float a, b, c, d, mu2 = mu * mu;
        Vector3 result;
        
        a = v3.x - v2.x - v0.x + v1.x;
        b = v0.x - v1.x - a;
        c = v2.x - v0.x;
        d = v1.x;

        result.x = a * mu * mu2 + b * mu2 + c * mu + d;
   
        a = v3.y - v2.y - v0.y + v1.y;
        b = v0.y - v1.y - a;
        c = v2.y - v0.y;
        d = v1.y;
        
        result.y = a * mu * mu2 + b * mu2 + c * mu + d;
   
        a = v3.z - v2.z - v0.z + v1.z;
        b = v0.z - v1.z - a;
        c = v2.z - v0.z;
        d = v1.z;
        
        result.z = a * mu * mu2 + b * mu2 + c * mu + d;
   
        return result;
    }

    /// <summary>
    /// Generates the trail.
    /// </summary>
    void GenerateTrail() {
        // Samples the pose at most once per call, once more than 0.015 s has built up; subtracting
        // instead of zeroing keeps the remainder, so the sampling rate does not drift with frame
        // time.
        time += Time.deltaTime;
        if ( time > updateTime) 
        {                
            time -= updateTime;
            //Shift the calculated positions
            for ( int i = prevCount+1; i >1; i-- )
            {
                // Ages the history from the end backwards, so no sample is overwritten before it
                // is copied; with prevCount 2 this moves slot 2 to 3 and then slot 1 to 2.
                positions[i]    = positions[i-1];
            }

            //Shift rotations
            for ( int i = prevCount; i >0; i-- )
            {
                // Rotations have no extrapolated slots, so they shift from prevCount down to index
                // 1.
                rotations[i]    = rotations[i-1];
            }
            
            //We place the actual position and rotation in the first position
            positions[1]        = transform.position;

            //Calculate the imaginary first position
            positions[0]        = positions[1] - (positions[2] - positions[1]) * 0.25f + (positions[3] - positions[2]) * 0.75f;
            
            //Calculate the imaginary last position
            positions[prevCount+2]     = positions[prevCount+1] 
                                       + (positions[prevCount+1] 
                                       - positions[prevCount + 0]) / 2.0f
                                       - (positions[ 2] - positions[1]) / 2.0f;
            
            //Define the first rotation
            rotations[0] = transform.rotation;
            //Interpolate the previous points
            float difference = 1.0f / ( interpolationCount+1);
            // The extrapolated points at 0 and prevCount + 2 give the spline a neighbour at both
            // ends, so every segment from j to j + 1 can call CubicInterpolate with four points.
            // With prevCount 2 and a step of 0.25, places 0-7 get mu 0, 0.25, 0.5 and 0.75 for
            // segments 1-2 and 2-3.
            for (int j = 1; j < prevCount+1; j++) 
            {
                for (int k = 0; k < interpolationCount+1; k++) 
                {
                    // For example, j 2 and k 1 give place (2 - 1) * 4 + 1 = 5.
                    int place = (j-1) * (interpolationCount+1) + k;

                    //Interpolate each position
                    finalPositions[place] = this.CubicInterpolate( positions[ j - 1],
                                                                   positions[ j - 0],
                                                                   positions[ j + 1],
                                                                   positions[ j + 2],
                                                                   difference * k);
                }
            }

            //Calculate the last position completly updated
            finalPositions[count-1] = positions[prevCount + 1];
            // Together with the line above, this pins the last final pose to the oldest sample,
            // since the loops stop below mu 1 and never reach it.
            finalRotations[count-1] = rotations[prevCount];
            
            //Rotations                
            for (int j = 0; j < prevCount; j++) 
            {
                for (int k = 0; k < (interpolationCount+1); k++) 
                {
                    // Uses the same slot layout as positions but starts at j 0, blending
                    // rotations[j] toward rotations[j + 1] by the same step.
                    int place = j * (interpolationCount+1) + k;
                    
                    finalRotations[place] = Quaternion.Slerp( rotations[j],
                                                              rotations[j+1],
                                                              difference * k);
                }
            }
        }
    }
    
    /// <summary>
    /// Generates the lightsaber mesh.
    /// </summary>
    public void GenerateLightsaber()
    {

        // A missing mesh triggers a full rebuild: old halos are destroyed before CreateLightSaber
        // runs, and the saber is switched on.
        if ( lightsaberMesh == null )
        {
            DestroyLightsabers();
            CreateLightSaber (); 
            turnSaber = true;
        }

        // Six points per trail pose: corners 0-2 at full size, corners 3 and 5 with their y scaled
        // by largo, and corner 4 scaled whole, so a shorter blade pulls in only the tip points.
        for (int i = 0; i < count; i++) 
        {
        
            
            //Define each quad mesh point
            point[i*6+0]    = finalPositions[i] + finalRotations[i] * corner[0];
            point[i*6+1]    = finalPositions[i] + finalRotations[i] * corner[1];
            point[i*6+2]    = finalPositions[i] + finalRotations[i] * corner[2];
            
            Vector3 temp;    
            
            temp.x = corner[3].x;
            temp.y = corner[3].y*largo;
            temp.z = corner[3].z;
            point[i*6+3]   = finalPositions[i] + finalRotations[i] * temp;
            // Corner 4 is scaled on every axis, unlike 3 and 5, which scale only y.
            point[i*6+4]   = finalPositions[i] + finalRotations[i] * corner[4] * largo;
            
            
            //Keep the size of the quad mesh
            temp.x = corner[5].x;
            temp.y = corner[5].y*largo;
            temp.z = corner[5].z;
            point[i*6+5]   = finalPositions[i] + finalRotations[i] * temp;
        }

        
        //Last part of the mesh 
        Vector3 temp2;
        
        // The four closing points: corners 6 and 7 sit on the newest pose (index 0) and 8 and 9 on
        // the oldest (count - 1); 6 and 8 have their y scaled by largo.
        temp2.x = corner[6].x;
        temp2.y = corner[6].y*largo;
        temp2.z = corner[6].z;        
        point[count*6+0]    = finalPositions[0] + finalRotations[0] * temp2;
        
        point[count*6+1]    = finalPositions[0] + finalRotations[0] * corner[7];
        
        temp2.x = corner[8].x;
        temp2.y = corner[8].y*largo;
        temp2.z = corner[8].z; 
        point[count*6+2]    = finalPositions[count-1] + finalRotations[count-1] * temp2;
        
        point[count*6+3]    = finalPositions[count-1] + finalRotations[count-1] * corner[9];    
      

    

        
        //Calculate the transform to local space to draw
        localSpaceTransform = transform.worldToLocalMatrix;
        
        
        // The points were built in world space from sampled world positions, but mesh vertices are
        // read in the object's local space, so each point is mapped back through
        // worldToLocalMatrix.
        for (int k = 0; k < count; k++) 
        {
            //Place each point in local space to be drawn
            vertex[k*6+0]   = localSpaceTransform.MultiplyPoint(point[k*6+0]); 
            vertex[k*6+1]   = localSpaceTransform.MultiplyPoint(point[k*6+1]);
            vertex[k*6+2]   = localSpaceTransform.MultiplyPoint(point[k*6+2]);
            
            vertex[k*6+3]   = localSpaceTransform.MultiplyPoint(point[k*6+3]);       
            vertex[k*6+4]   = localSpaceTransform.MultiplyPoint(point[k*6+4]); 
            vertex[k*6+5]   = localSpaceTransform.MultiplyPoint(point[k*6+5]); 
        }
        
        //Last part of the mesh 
        vertex[count*6+0]   = localSpaceTransform.MultiplyPoint(point[count*6+0]);
        vertex[count*6+1]   = localSpaceTransform.MultiplyPoint(point[count*6+1]);
        vertex[count*6+2]   = localSpaceTransform.MultiplyPoint(point[count*6+2]);    
        vertex[count*6+3]   = localSpaceTransform.MultiplyPoint(point[count*6+3]);   
        
        //Define the vertex for the mesh
        
        lightsaberMesh.vertices  = vertex;
        lightsaberFilter.mesh    = lightsaberMesh;
        // Normals are recalculated after the vertices are assigned, since RecalculateNormals works
        // from the mesh's current vertices.
        lightsaberMesh.RecalculateNormals();

        //Apply the new light saber mesh
        for (int i = 0; i < halo.Length; i++) {

            // Each non-null halo gets SetMesh once the mesh has been updated; empty slots are
            // skipped.
            if ( halo[i] != null )
            {
                halo[i].SetMesh();
            }
        }
    }
        
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update () 
    {
        // Runs only on the frame generateTrail changes. Both branches fill the history with the
        // current pose, so the trail does not stretch from where the object was when sampling last
        // ran.
        if ( generateTrail != generateTrailPrev ) 
        {
            if ( generateTrail ) 
            {
                //Reactivate
                for (int i = 0; i < prevCount + 2; i++) 
                {
                    positions[i] = transform.position;
                }

                for (int i = 0; i < prevCount; i++) 
                {
                    rotations[i] = transform.rotation;
                }
            
            } else
            {
                //Desactivate
                for (int i = 0; i < prevCount + 2; i++) 
                {
                    positions[i] = transform.position;
                }

                for (int i = 0; i < prevCount; i++) 
                {
                    rotations[i] = transform.rotation;
                }
            
                // Setting time to updateTime makes the GenerateTrail call below sample at once,
                // because it adds this frame's time before comparing.
                time = updateTime;
                GenerateTrail();
             
                    
             }

             generateTrailPrev = generateTrail;
        }

        // With the trail off, every final pose collapses to the current pose, so the quads overlap
        // into a single blade.
        if ( generateTrail ) 
        {
            GenerateTrail();
        } else
        {
            for (int i = 0; i < count; i++) 
            {
                finalPositions[i] = transform.position;
            }

            for (int i = 0; i < count; i++) 
            {
                finalRotations[i] = transform.rotation;
            }
        }

        GenerateLightsaber();
        
        // The length changes by a fixed amount per frame, not scaled by Time.deltaTime: +0.1 up to
        // largoMax when on. Starting from largo 0, the renderers are enabled on the next frame,
        // once the first step has made it 0.1.
        if (turnSaber)
        {
            if (largo>0)
                EnableRenderers(true);

            largo+=0.1f;
            if (largo>largoMax)
                largo = largoMax;
        }
        else
        {
            // Retracting from 1 takes about 20 frames; the renderers are hidden only once largo
            // would drop below 0.
            largo-=.05f;
            if (largo<0)
            {
                largo=0;
                EnableRenderers(false);
            }
        }

    }

    private void EnableRenderers(bool value)
    {
        // Shows or hides this object's renderer together with the renderer of every non-null halo.
        renderer.enabled = value;

        for (int i = 0; i < halo.Length; i++)
        {           
            if ( halo[i] != null ) 
            {
                halo[i].renderer.enabled = value;
            }
        }
    }


    public void SetSaberMaterial(SaberMaterials type)
    {
        // Expects halo to hold haloCount * 2 set entries and saberMaterials to have an entry at
        // the enum's integer value; the light takes that material's color.
        for (int i = 0; i < haloCount * 2; i++) 
        {
            halo[i].SetMaterial( saberMaterials[(int)type] );
        }
        defaultMaterial = type;

        saberLight.color = saberMaterials[ (int) type ].color;
    }
}
