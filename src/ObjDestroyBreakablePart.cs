/*
 * A breakable piece whose parent carries an ObjDestroyMultiple hub, which supplies the explosion
 * prefab and receives the damage. HitObject flashes the piece's emission and passes damage to the
 * hub. Destroy spawns the explosion prefab and hides the piece. DestroyParticles then starts a
 * three-second fade of the spawned bricks, after which they are removed and this object is
 * deactivated.
 */
using UnityEngine;

public class ObjDestroyBreakablePart : MonoBehaviour, IBreakable 
{
    //====================================================
    //Public declarations
    //====================================================
    public Transform explosionPoint;    

    
    public GameObject[] additionalObjsToHide; 

    public bool explodeOnFloor = true;

    //====================================================
    //Private declarations
    //====================================================
    float _accumTime;

    float _accumTimeFlash;
    
    Transform _emitPoint;
    
    GameObject _fallingPieces;
    
    bool _hitted;
    
    bool _destroyed;
    
    private bool _destroyParticles;

    ObjDestroyMultiple _hub;

	// Use this for initialization
	void Start () 
    {
        // Requires a parent Transform; the hub is looked up only on the direct parent, not further
        // up.
        _hub = gameObject.transform.parent.GetComponent(typeof(ObjDestroyMultiple)) as ObjDestroyMultiple;
        _hitted = false;
        _destroyed = false;
        _destroyParticles = false;
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        Color color;
        if (_hitted)
        {
            // Emission fades from white to black over 0.3 s, so c is 0.5 at 0.15 s; only materials
            // with an _Emission property are touched.
            _accumTimeFlash += Time.deltaTime;
            if (_accumTimeFlash < 0.3f)
            {
                float c = 1 - _accumTimeFlash / 0.3f;
                Renderer r;
                foreach (Component comp in gameObject.GetComponentsInChildren(typeof(Renderer)))
                {
                    r = comp as Renderer;
                    if (r.material.HasProperty("_Emission"))
                    {
                        r.material.SetColor("_Emission", new Color(c,c,c));
                    }
                }
            }
            else
            {
                _hitted = false;
            }

        }

        if (_destroyParticles)
        {
            _accumTime += Time.deltaTime;
            // Mathf.Lerp clamps its third argument to 0..1, so brick alpha stays 1 until 2 s and
            // then falls to 0 at 3 s, being 0.5 at 2.5 s. Only renderers whose object name starts
            // with Brick and that have _Color fade.
            if (_accumTime < 3) //3 segs
            {
                if (_fallingPieces != null)
                { //Del centro de la explosion se van los escombros :)
                    Renderer r;
                    foreach (Component comp in _fallingPieces.GetComponentsInChildren(typeof(Renderer)))
                    {                    
                        r = comp as Renderer;
                        if (r.gameObject.name.StartsWith("Brick") && r.material.HasProperty("_Color"))
                        {
                            color = r.material.color;
                            r.material.color = new Color(color.r, color.g, color.b, Mathf.Lerp(0, 1, 3 - _accumTime));
                        }
                    }
                }
            }
            else
            {
                // After 3 s the spawned pieces are destroyed and this object is deactivated, which
                // also stops its Update.
                if (_fallingPieces != null)
                {
                    UnityEngine.Object.Destroy(_fallingPieces);
                }
                gameObject.SetActiveRecursively(false);
                _destroyParticles = false;
            }

        }

   
	}

    public void HitObject(float damage)
    {
        // Hits while the flash is running are ignored, both for sound and for damage passed to the
        // hub.
        if (!_hitted)
        {
            _accumTimeFlash = 0;
            _hitted = true;
            // Random here is UnityEngine.Random, whose value is between 0 and 1, so each hit sound
            // is picked about half the time.
            if (Random.value < 0.5f)
            {
                SoundManager.PlaySound(this.transform.position, SndId.SND_SABER_HIT_1);
            }
            else
            {
                SoundManager.PlaySound(this.transform.position, SndId.SND_SABER_HIT_2);
            }
            _hub.HitObject(damage);
        }
    }

    public void Destroy()
    {
        // Runs once; _destroyed blocks repeat explosions.
        if (!_destroyed)
        {
            SoundManager.PlaySound(gameObject.transform.position, SndId.SND_EXPLOSION_MEDIUM);
            if (explosionPoint == null)
            { //No declare punto de explosion, usaremos el del piso

                Vector3 position = this.transform.position;
                if (explodeOnFloor)
                {
                    // The ray starts 10 units above the piece and reaches 50 down, and the mask 1
                    // << 20 lets only layer 20 count as floor; with no hit, the piece's own
                    // position is kept.
                    Vector3 origin = new Vector3(position.x, position.y + 10.0f, position.z);
                    RaycastHit hit;
                    if (Physics.Raycast(origin, Vector3.down, out hit, 50.0f, (1 << 20))) //Que toque el piso
                    {
                        position = hit.point;
                    }
                }
                // The explosion gets a random yaw between 0 and 360 degrees.
                _fallingPieces = (Object.Instantiate(_hub.explosion, position, Quaternion.Euler(new Vector3(0.0f, 360.0f * PseudoRandom.GetNextSingle(), 0.0f))) as GameObject);
                
            }
            else
            {
                _fallingPieces = (Object.Instantiate(_hub.explosion, explosionPoint.position, Quaternion.Euler(new Vector3(0.0f, 360.0f * PseudoRandom.GetNextSingle(), 0.0f))) as GameObject);
             }


            if (gameObject.renderer != null)
            {
                gameObject.renderer.enabled = false;
            }
 
            Renderer r;
            foreach (Component comp in gameObject.GetComponentsInChildren(typeof(Renderer)))
            {
                r = comp as Renderer;
                r.enabled = false;
            }

            // Clearing the MeshCollider's mesh stops it from colliding while the object stays
            // active.
            MeshCollider c = gameObject.GetComponent(typeof(MeshCollider)) as MeshCollider;
            if (c != null)
            {
                c.sharedMesh = null;
            }

			if (additionalObjsToHide != null)
			{
				for (int i = 0; i < additionalObjsToHide.Length; i++)
				{
                    // Each additional object is hidden and loses its collider mesh in the same
                    // way; each must have its own Renderer, since that is read without a null
                    // check.
                    additionalObjsToHide[i].renderer.enabled = false;
		            foreach (Component comp in additionalObjsToHide[i].GetComponentsInChildren(typeof(Renderer)))
                    {
                        r = comp as Renderer;
                        r.enabled = false;
                    }

                    c = additionalObjsToHide[i].GetComponent(typeof(MeshCollider)) as MeshCollider;
                    if (c != null)
                    {
                        c.sharedMesh = null;
                    }
				}
			}


          // Only the timer is reset here; the fade begins when DestroyParticles is called.
          _accumTime = 0;//iniciamos el contador de tiempo antes de destruir
            _destroyed = true;
        }

    }

    public void DestroyParticles()
    {
        // Starts the fade in Update. If Destroy has not run, there are no spawned pieces to fade,
        // but the object is still deactivated after 3 s.
        _accumTime = 0;
        _destroyParticles = true;
    }

}
