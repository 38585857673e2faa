using System;
using UnityEngine;

/// <summary>
/// Stun state: one second stunned, pushed away from the nearest enemy for 0.8 s, then one second
/// idle, then Combat.
/// </summary>
public class DroidStun : MonoBehaviour, IState
{	
	private const int LEVEL_LAYER_MASK = 1 << 20;
	
	float _accumTime;
	/// <summary>
	/// _accumTimeFallback is never reset in EnterState, so a second stun on the same droid skips
	/// the push-back.
	/// </summary>
	float _accumTimeFallback;
	
	DroidStateMaster _sm;
	
	UnityEngine.CharacterController _cc;
	
	bool _isStunned;
	
	public void EnterState()
	{
		_accumTime = 0;
		
		//Puedo atacarle porque está aturdido.
		_sm.RemoveAllCaps();
		_sm.AddCap(ActionMatcher.CAP2_STUNNED);
		
		_cc = _sm.parentGO.GetComponentInChildren(typeof(UnityEngine.CharacterController)) as UnityEngine.CharacterController;
		
		_isStunned = true;
		
		if(_sm.npcType == DroidStateMaster.NPCType.Droid)
			SoundManager.PlaySound(_sm.parentGO.transform.position, SndId.SND_FALL_DROID );
		else
			SoundManager.PlaySound(_sm.parentGO.transform.position, SndId.SND_FALL_TROOPER );
	}
	
	public void LeaveState()
	{
		//No hay nada que hacer
	}
	
	public void SetActive(bool active)
	{
		gameObject.active = active;
	}
	
	public void SetStateManager(StateMaster sm)
	{
		_sm = sm as DroidStateMaster;
	}
	
	public string Name
	{
		get
		{
			return gameObject.name;
		}
	}
	
	public void HeavyUpdate()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Options.OnPause)
			return;

		_accumTime += Time.deltaTime;
		
		//Tiempo en el estado de stunned: #TIME-HITTED
		if(_isStunned)
		{
			// Stunned phase lasts more than 1 s; _accumTime then restarts for the idle phase that
			// precedes the switch to COMBAT.
			if(_accumTime > 1)
			{
				//Animacion de stunned acabada.
				//Podemos sacudir al jugador.
				_sm.RemoveAllCaps();
				_sm.AddCap(ActionMatcher.CAP1_IDLE);
			
				_accumTime = 0;
			
				//Fin de isStunned
				_isStunned = false;
			}
			
			//Retrocede alejándose del enemigo
			_accumTimeFallback += Time.deltaTime;
			if(_accumTimeFallback < 0.8f)
			{
				// t runs 0..1 over 0.8 s, so speed eases from 3 to 0. For example at 0.4 s, t is
				// 0.5 and speed is 1.5.
				fallback(_accumTimeFallback/0.8f);
			}
		}
		else
		{
			if(_accumTime > 1)
			{
				//Animacion de stun acabada
				_sm.RemoveAllCaps();
				
				//Cambio de estado: Combat
				if(_sm.debugIA)
					_sm.Notify("STUNNED", "Change to COMBAT. TimeCounter.");
				
				_sm.ChangeState(DroidStateMaster.COMBAT);
			}
		}
	}
	
	void fallback(float t)
	{
		// No push when not over level floor, so a stun cannot shove the droid off a ledge.
		if(isFloorUnderMyFeet())
		{
			//Busca al enemigo más cercano y se aleja de él
			GameObject closestEnemy = _sm.GetClosestEnemy();
			if(closestEnemy == null) 
				return;
			
			Vector3 dir = (_sm.parentGO.transform.position - closestEnemy.transform.position);
			// Flattened before normalizing so the push is purely horizontal at full strength.
			dir = new Vector3(dir.x, 0, dir.z);
			dir.Normalize();
			
			_cc.SimpleMove(dir * 3f * (1-t));
		}
	}
	
	bool isFloorUnderMyFeet()
	{
		RaycastHit hit;
		
		float downDistance = 2;
		
        //Comprueba el suelo bajo los pies.
        Vector3 downV = new Vector3(0, -1, 0);
        if (Physics.Raycast(_sm.parentGO.transform.position, downV, out hit, downDistance, LEVEL_LAYER_MASK))
		{
			return true;
		}
		
		return false;
	}
}
