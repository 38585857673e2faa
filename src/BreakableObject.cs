/*
 * Gives a scene object hit points, flash and spark feedback on each accepted hit, and a timed
 * break sequence once its energy reaches zero. Awake finds an ObjDestroy up the hierarchy and
 * copies its explosion and gem prefabs, and Start looks up the named child points. HitObject
 * lowers the energy and, at zero, calls Destroy, which spawns the explosion pieces and restarts
 * the clock. Update drives the rest from that clock: it notifies the hub once, hides the geometry
 * and spawns the gem after 0.15 s, fades the pieces until 3 s, and then deactivates everything.
 */
using UnityEngine;

//Script Base para romper cosas del juego.

//*** This script need an ObjDestroy parent somewhere in the hierarchy.

public class BreakableObject : MonoBehaviour, IBreakable
 {
	public GameObject explosion;										//Prefab de explosion particulas
	public GameObject gem;												//GameObject Gema(o cualquier otra cosa) que se instancia cuando sale rota.
	/// <summary>
	/// These are hidden 0.15 s after breaking, in the same step as the renderers.
	/// </summary>
	public GameObject[] additionalObjsToHideImmediate;					//Sometimes there are more objects to hide besides the mesh.
	/// <summary>
	/// Deactivated together with this object when the 3 s break sequence ends.
	/// </summary>
	public GameObject[] additionalObjsToHideAtEnd;					
	
	public int initialLifeEnery = 50;									//Aguante de la cosa.
	/// <summary>
	/// HitObject keeps this clamped at exactly 0, so Update can test for zero to run the break
	/// sequence.
	/// </summary>
	private float _currentEnergy;
	/// <summary>
	/// Seconds since Destroy was called; Update's hide, fade and deactivate steps are timed from
	/// it.
	/// </summary>
	private float _accumTime;
	/// <summary>
	/// Seconds since the last accepted hit; the emission flash lasts 0.3 s.
	/// </summary>
	private float _accumTimeFlash;
	
	private Transform _emitPoint;										//Punto RO, local coordinates
	private  Transform _emitPointSmoke;									//Punto RO, local coordinates
	private Transform _explosionPoint;
	private GameObject _fallingPieces;
	private ObjDestroy _hub;
	/// <summary>
	/// Set at most once, when energy first drops under 50 and a smoke point exists.
	/// </summary>
	private Particle _smokePS;
	
	/// <summary>
	/// Makes sure the hub is told about the break only once, although Update runs the break branch
	/// every frame.
	/// </summary>
	private bool _notifyDestroy;
	private bool _geometryHidden;
	
	/// <summary>
	/// True during the 0.3 s flash; HitObject ignores hits while it is set.
	/// </summary>
	private bool _hitted;
	
	private void Awake()
	{
		{
			// Walks from this object up to, but not including, the root. A match on the current
			// transform overwrites _hub, so a higher match replaces a lower one. The parent and
			// grandparent lookups only fill _hub while it is still empty, and they are the only
			// way a component on the root itself can be found.
			for(Transform t = transform; t != transform.root; t = t.parent)
			{				
				if(t.GetComponent(typeof(ObjDestroy)) != null)
				{
					_hub = t.GetComponent(typeof(ObjDestroy)) as ObjDestroy;
				}
				else
				{
					if(_hub == null && t.parent !=null)
					{
						_hub = t.parent.GetComponent(typeof(ObjDestroy)) as ObjDestroy;
					}
					
					if(_hub == null && t.parent!=null && t.parent.parent!=null)
					{
						_hub = t.parent.parent.GetComponent(typeof(ObjDestroy)) as ObjDestroy;
					}
				}
			}
		
			// The hub's prefabs replace whatever was assigned to this component in the inspector.
			if(_hub != null)
			{
				explosion = _hub.explosion;
				gem = _hub.gem;
			}
		}
	}
	
	
	private void Start()
	{
		_currentEnergy = initialLifeEnery;
		_notifyDestroy = false;
		
		// Includes this object's own transform; if several children share a name, the last one
		// found wins.
		Component[] ts = gameObject.GetComponentsInChildren(typeof(Transform));
		for(int i = 0; i < ts.Length; i++)
		{
			if(string.Compare(ts[i].name, "emitPoint") == 0)
				_emitPoint = ts[i].transform; 
			
			if(string.Compare(ts[i].name, "emitPointSmoke") == 0)
				_emitPointSmoke = ts[i].transform;
			
			if(string.Compare(ts[i].name, "explosionPoint") == 0)
				_explosionPoint = ts[i].transform;
		}

		// Sounds and sparks in HitObject use this point, so it falls back to the object's own
		// position.
		if(_emitPoint == null)
			_emitPoint = gameObject.transform;
		
		_geometryHidden = false;
		
		_hitted=false;
	}
	
	private void Update()
	{
		if(_hitted)
		{
			_accumTimeFlash+= Time.deltaTime;
			if(_accumTimeFlash<0.3f)
			{
				
				// Emission fades linearly from white to black: 0.15 s into the flash, val is 0.5,
				// giving a grey of 0.5.
				float val = 1-_accumTimeFlash/0.3f;
				foreach(Component r in gameObject.GetComponentsInChildren(typeof(Renderer)))
				{
					Renderer rr=r as Renderer;
					if(rr.material.HasProperty("_Emission"))
					{
						rr.material.SetColor("_Emission",new Color(val,val,val));
					}
							
				}
			}
			else
			{
				// Ends the flash window so HitObject accepts hits again.
				_hitted=false;
			}
		}

		
		if(_currentEnergy == 0.0f)
		{
			if(!_notifyDestroy)
			{
				//Notify the panel destroy manager otherwise.
				if(_hub != null)
					_hub.NotifyPanelDestroy();	
			
				_notifyDestroy = true;
			}
			
			_accumTime += Time.deltaTime;
			
			
			//Hide the object after some time.
			//_geometryHidden = true indica que son las piezas volando pero que la caja ya no existe
			if(_accumTime > 0.15f && !_geometryHidden)
			{
				// Captured before hiding, as the location spawnObject uses.
				Vector3 pos = gameObject.transform.position;
				
				gameObject.renderer.enabled = false;
				
				MeshCollider mc = gameObject.collider as MeshCollider;
				
				if(mc != null)
				{
					mc.sharedMesh = null;
				}
				else
				{
					// Without a mesh collider, a BoxCollider is assumed, and a zero size stops it
					// from blocking anything while the object stays active so this Update keeps
					// running.
					BoxCollider bc = gameObject.collider as BoxCollider;
					bc.size = Vector3.zero;
				}
				
				foreach(Component r in gameObject.GetComponentsInChildren(typeof(Renderer)))
				{
					Renderer rr = r as Renderer;
					rr.enabled = false;
				}
				
				//Something else to hide
				if(additionalObjsToHideImmediate!=null)
				{
					for(int i=0;i<additionalObjsToHideImmediate.Length;i++)
					{
						if(additionalObjsToHideImmediate[i]!=null)
						{
							additionalObjsToHideImmediate[i].SetActiveRecursively(false);
						}
					}
				}
				
				
				//Spawn the gem or whatever
				spawnObject(pos);
				
				_geometryHidden = true;
			}
			
			// Lerp clamps its factor to 0..1, so brick alpha stays 1 until 2 s and then fades
			// linearly: at 2.5 s, 3 - 2.5 = 0.5 gives alpha 0.5, reaching 0 at 3 s. Only renderers
			// on objects whose names start with Brick and whose material has _Color are faded.
			if(_accumTime < 3.0f)
			{
				if(_smokePS!=null)
				_smokePS.StopEmit();
				
				if(_fallingPieces != null)
				{
					foreach(Component r in _fallingPieces.GetComponentsInChildren(typeof(Renderer)))
					{
						Renderer rr = r as Renderer;
						
						if(rr.gameObject.name.StartsWith("Brick") && rr.material.HasProperty("_Color"))
						{
							Color col = rr.material.color;
							rr.material.color = new Color(col.r, col.g, col.b, Mathf.Lerp(0.0f, 1.0f, 3.0f - _accumTime));
						}
					}
				}
			}
			else
			{
				// After 3 s the pieces are destroyed and this object is deactivated, which also
				// stops this Update.
				if(_fallingPieces != null)
					Destroy(_fallingPieces);
				
				//Destroy should be a good solution but when we have the same object in the room as a prefab we can't.
				gameObject.SetActiveRecursively(false);
				
				//Something else to hide
				if(additionalObjsToHideAtEnd!=null)
				{
					for(int i=0;i<additionalObjsToHideAtEnd.Length;i++)
					{
						if(additionalObjsToHideAtEnd[i]!=null)
						{
							additionalObjsToHideAtEnd[i].SetActiveRecursively(false);
						}
					}
				}
			}
		}
	}
	
	public void HitObject(float damage)
	{
		// Allows one hit per flash window: hits within 0.3 s of the last accepted one are dropped,
		// as is any hit after breaking.
		if(_hitted)return;
		
		if(_currentEnergy == 0.0f)
			return;
		else
		{
			// Picks one of the two hit sounds with even odds.
			if(Random.value<0.5f)
			{
				SoundManager.PlaySound(_emitPoint.position, SndId.SND_SABER_HIT_1);
			}
			else
			{
				SoundManager.PlaySound(_emitPoint.position, SndId.SND_SABER_HIT_2);
			}
		}
		
		_currentEnergy -= damage;
		
		// Clamping to exactly zero is what lets the equality tests here and in Update detect the
		// break. Example: with 50 energy, damage 20 leaves 30; damage 60 gives -10, which is
		// clamped to 0 and calls Destroy.
		if(_currentEnergy < 0.0f)
			_currentEnergy = 0.0f;
		
		if(_currentEnergy == 0.0f)
		{
			Destroy();
		}
		else
		{
			if(_emitPoint != null)
				ParticleManager.EmitSparks(_emitPoint.position, _emitPoint);
			
			// Smoke starts once, on the first surviving hit that leaves energy under 50; with the
			// default of 50, that is any surviving hit.
			if(_emitPointSmoke != null && _currentEnergy < 50 && _smokePS==null)
			{
				_smokePS = ParticleManager.EmitSmoke(_emitPointSmoke.position, _emitPointSmoke);
			}
			
			// Only surviving hits start the flash and the hit cooldown.
			_accumTimeFlash=0.0f;
			_hitted=true;
		}
	}
	
	private void spawnObject(Vector3 pos)
	{
		if(gem != null)
		{
			// A gem prefab carrying a BattleDroid component is spawned as a character; anything
			// else is placed as a plain object.
			bool isSoldier = (gem.GetComponent(typeof(BattleDroid)) as BattleDroid !=null );
			
			if(!isSoldier)
			{
				if(_explosionPoint == null)
				{
					// Plain objects appear 0.21 units above the object or the explosion point,
					// rotated 270 degrees about X.
					Instantiate(gem, new Vector3(pos.x, pos.y + 0.21f, pos.z), Quaternion.Euler(new Vector3(270.0f, 0.0f, 0.0f)));
				}
				else
				{
					Instantiate(gem, new Vector3(_explosionPoint.position.x, _explosionPoint.position.y + 0.21f, _explosionPoint.position.z), Quaternion.Euler(new Vector3(270.0f, 0.0f, 0.0f)));
				}
			}
			else
			{
				//Raycast to find safe place.
				RaycastHit hit;

				// Casts down from 20 units above, up to 50 units, against layer 20 only; if
				// nothing is hit, no character is spawned.
				if(Physics.Raycast(new Vector3(pos.x, pos.y + 20.0f, pos.z), -Vector3.up, out hit, 50, 1 << 20))
				{
					Vector3 h = hit.point;
					
					CharacterController cc = gem.GetComponent(typeof(CharacterController)) as CharacterController;
					
					// Raised by the controller height above the hit point, so the prefab needs a
					// CharacterController.
					GameObject dyNPC = (GameObject)Instantiate(gem, new Vector3(h.x, h.y + cc.height, h.z), Quaternion.Euler(Vector3.zero));

					DroidStateMaster dsm = (DroidStateMaster)dyNPC.GetComponentInChildren(typeof(DroidStateMaster));
					if(dsm != null) dsm.pathFindingMaxDepth = 200;
					
					GameObject player = GameObject.FindGameObjectWithTag("Player");
					
					if(player!=null)
					{
                    	// Uses the new character's own height as the target's y, so it turns
                    	// toward the player horizontally only.
                    	dyNPC.transform.LookAt(new Vector3(player.transform.position.x, dyNPC.transform.position.y, player.transform.position.z));
					}
					
					CharacterManager.AddCharacter(dyNPC);
					
					if(player!=null)
					{
						LegoCharacterProps props = (LegoCharacterProps)dyNPC.GetComponent(typeof(LegoCharacterProps));
						LegoCharacterProps propsPlayer = (LegoCharacterProps)player.GetComponent(typeof(LegoCharacterProps));
						
						
						// A character on the player's team joins the room's NPCGroup as a follower
						// and speaks a team-specific line; characters on other teams are only
						// registered with CharacterManager.
						if(props.team==propsPlayer.team)
						{
							GameObject room = GameObject.FindGameObjectWithTag("RoomManagers");
							
							if(room != null)
							{
								NPCGroup npcG = (NPCGroup)room.GetComponent(typeof(NPCGroup));
								npcG.AddFollower(dyNPC);
								Debug.Log("Add a follower");
							}
							else
							{
								Debug.Log("Please add the RoomManagers prefab to the room because I cannot add a follower for the player.");
							}
							//Speech
							if(props.team == Team.REPUBLIC)
							{
								SoundManager.PlaySound(props.transform.position,SndId.SND_YES_SIR);
							}
							else
							{
								SoundManager.PlaySound(props.transform.position,SndId.SND_ROGER_ROGER);
							}
						}
						
					}
				}
			}
		}
	}
	
	public void Destroy()
	{							
		// Spawns the explosion prefab with a yaw of 360 degrees times the PseudoRandom value, at
		// the explosion point if there is one, and keeps it in _fallingPieces so Update can fade
		// it and later destroy it.
		SoundManager.PlaySound(gameObject.transform.position, SndId.SND_EXPLOSION_MEDIUM);
		
		if(_explosionPoint == null)
			_fallingPieces = (GameObject)Instantiate(explosion, gameObject.transform.position, Quaternion.Euler(new Vector3(0.0f, 360.0f * PseudoRandom.GetNextSingle(), 0.0f)));
		else
			_fallingPieces = (GameObject)Instantiate(explosion, _explosionPoint.position, Quaternion.Euler(new Vector3(0.0f, 360.0f * PseudoRandom.GetNextSingle(), 0.0f)));
			
		// Restarting the clock here ties Update's 0.15 s and 3 s thresholds to the moment of
		// breaking.
		_accumTime = 0.0f;//Pa guardar el momento en que cae la caja
	}
}
