using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Objective met once accumulated damage brings energy to zero; parts break in order as energy
/// falls past equal shares.
/// </summary>
public class ObjDestroyMultiple : MonoBehaviour, ILevelObjective
{
	enum State
	{
		NORMAL,
		FLASHING,
		DEATH
	};
	
	public GameObject[] parts;			//List of BreakableObj compoennts found on this object
	public GameObject explosion;		//Prefab to spawn when entity explodes
	public GameObject visor;			//Visor to blink when entity emits red light.
	public GameObject smoke;			//Smoke prefab
	public GameObject[] smokeEmitPos;	//List of positions where the smoke emits
	public GameObject marker;           //Overhead marker depicting destroy

	public int initialLifeEnery = 50;	//Energy that belongs to our entity (for now set initially, can be modified to change with level
	public StringConsts tipAtDone;
	
	private float _currentEnergy;		//Current energy, decreases as the object gets hit
	private float _accumTime;			//Used where object has excess damage because of object impact
	private State _state;
	private GameObject[] _particles;

	void Start () {
		_currentEnergy = initialLifeEnery;
		_state = State.NORMAL;
		
		if(parts != null) {
			_particles = new GameObject[parts.Length];	
		}
	}
	
	void Update () {
		if(_state == State.FLASHING) {
			if(visor != null) {
				_accumTime += Time.deltaTime;
				// Visor toggles every frame during the second half of each two-second cycle, then
				// stays as left while the timer restarts.
				if(_accumTime > 1.0f && _accumTime < 2.0f) {
					visor.renderer.enabled  = !visor.renderer.enabled;
				}
				else if(_accumTime > 2.0f) {
					_accumTime = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Ignored after death, so extra hits never rerun the completion steps.
	/// </summary>
	public void HitObject(float damage)
	{
		if(_state == State.DEATH)
			return;
			
		_currentEnergy -= damage;
		// Clamp keeps energy in 0..initialLifeEnery, so overkill still lands exactly on zero and
		// negative damage cannot overheal.
		_currentEnergy = Mathf.Clamp(_currentEnergy,0,initialLifeEnery);
		
		float checkEnergy = initialLifeEnery;
		for(int i = 0; i < parts.Length; i++) {
			// Integer division: 50 energy with 3 parts gives steps of 16, thresholds 34, 18, 2;
			// part i breaks once energy reaches its threshold.
			checkEnergy -= initialLifeEnery/parts.Length;
			// Every part at or above its threshold is hit again on each call, so Destroy must
			// tolerate repeat calls.
			if(_currentEnergy <= checkEnergy) {
				ObjDestroyBreakablePart objBp = parts[i].GetComponent(typeof(ObjDestroyBreakablePart)) as ObjDestroyBreakablePart;
				objBp.Destroy();
				// One smoke per part index, spawned once; parts beyond smokeEmitPos get none.
				if(_particles[i] == null && smokeEmitPos != null && i < smokeEmitPos.Length ) {
					_particles[i] = (GameObject)Instantiate(smoke,smokeEmitPos[i].transform.position, Quaternion.Euler(Vector3.zero));
				} 				
			}
		}
		
		// Below half energy, e.g. under 25 of 50, each further hit restarts the visor cycle.
		if(_currentEnergy < initialLifeEnery/2) {
			_accumTime = 0;
			_state = State.FLASHING;
		}
		
		//Enemy is dead at this point
		if(_currentEnergy == 0) {
			for(int i = 0; i < parts.Length; i++) {
				ObjDestroyBreakablePart objBp = parts[i].GetComponent(typeof(ObjDestroyBreakablePart)) as ObjDestroyBreakablePart;
				objBp.DestroyParticles();
			}
			
			LevelData.objectiveComplete = true;
			// Objective music plays only after the current music has faded out over one second.
			SoundManager.FadeOutMusic(1f, new SoundManagerCallback(OnAllSoundsStopped));

			for(int i = 0; i < _particles.Length; i++) {
				if(_particles[i] != null)
					Destroy(_particles[i]);
			}

			//Disable its marker
			marker.SetActiveRecursively(false);

			if(tipAtDone != StringConsts.NOT_DEF)
			{
				GuiHudTooltip.instance.showTooltip(Strings.Get(tipAtDone));
			}
						
			_state = State.DEATH;
		}	
	}

	public void OnAllSoundsStopped()
	{
		SoundManager.PlaySound(transform.position,SndId.SND_MUSIC_OBJECTIVE);
	}

	public ObjectiveType GetObjectiveType()
	{
		return ObjectiveType.DESTROY;
	}

	public bool IsObjectiveDone() 
	{
		return LevelData.objectiveComplete;
	}
	
}
