/*
 * Each frame, measures the CharacterController's speed and its heading relative to the object's
 * facing. It then walks the avatar's actions in order and plays the first one whose caps, speed
 * window and direction window all match. Other components steer the choice by setting bits in
 * matchCaps. List order decides ties, because the loop stops at the first hit. currentAnimName
 * keeps the last clip chosen, so RewindCurrentAction can restart it.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ActionMatcher : MonoBehaviour
{
	[HideInInspector] public Action _currentAction;
	public Caps matchCaps;
	
	public Animation avatarAnimation;
	private IAvatar avatar;
	
	public string currentAnimName;

	private CharacterController _chrCtrl;
	private float _speed;
	private float _relDirection;

	public bool debug = false;

	// Caps the droid states set: each is the BattleDroid cap of the digit in its name. A stun
	// plays the fall of the death clip (CAP2), then the get-up clip (CAP1).
	public const int CAP1_IDLE = BattleDroid.CAP_GETUP;
	public const int CAP2_STUNNED = BattleDroid.CAP_DEATH;
	public const int CAP3_SHOOT = BattleDroid.CAP_SHOOT;
	public const int CAP8_SHOOT_R = BattleDroid.CAP_SHOOT_2;

 	public void Awake ()
	{
		avatar = this.gameObject.GetComponent(typeof(IAvatar)) as IAvatar;
		_chrCtrl = this.gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
		matchCaps = new Caps();
		
		currentAnimName = string.Empty;
		
		_chrCtrl.SimpleMove(Vector3.zero);
	}

	// Update is called once per frame
	public void Update ()
	{
		_speed = _chrCtrl.velocity.magnitude;
		
		// Atan2(x, z) gives the world heading in degrees, with 0 along +z and 90 along +x.
		float angle = Mathf.Atan2(_chrCtrl.velocity.x, _chrCtrl.velocity.z) * (180 / Mathf.PI);
		angle = clampAngle(angle, -180, 180);
		
		// A character standing still gets a relative direction of 0, so idle actions need a
		// direction window that contains 0.
		if (_chrCtrl.velocity.magnitude == 0) 
		{
			_relDirection = 0;
		}
		else
		{
			// Example: facing 350 while moving at heading 10 gives -340, which clampAngle wraps to
			// 20.
			_relDirection = angle - transform.eulerAngles.y;
			_relDirection = clampAngle(_relDirection, -180, 180);
		}
		
		try
		{
		int count = avatar.GetActionCount();
		for (int i = 0; i < count; ++i)
		{	
			_currentAction = avatar.GetAction(i);
				
			if (checkMatchCaps(_currentAction))
			{
				if (_currentAction.speedMin <= _speed && _speed <= _currentAction.speedMax)
				{	
					if((_currentAction.dirMin <= _relDirection && _relDirection <= _currentAction.dirMax) || 
						(_currentAction.dirMin2 <= _relDirection && _relDirection <= _currentAction.dirMax2))
					{
						avatarAnimation.wrapMode = _currentAction.wrapMode;
						
						try
						{
							avatarAnimation.Play(_currentAction.animName);
						}
						catch (System.Exception e)
						{
							Debug.Log("Err: " + e.Message + " Anim: " + _currentAction.animName);
						}
						
						// Reverse speed is set only when playInReverse is true; otherwise the clip
						// keeps whatever speed it had, and playSpeed is not applied.
						if (_currentAction.playInReverse)
						{
							avatarAnimation[_currentAction.animName].speed = _currentAction.playSpeed * -1;
						}
						
							currentAnimName = _currentAction.animName;
						break;
					}
				}
			}
		}
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}
	}

	
	public void RewindCurrentAction()
	{
		avatarAnimation.Rewind(currentAnimName);
	}
	
	private bool checkMatchCaps (Action action)
	{
		// Matches when every capsOn bit is set in matchCaps and no capsOff bit is; empty cap sets
		// always pass.
		return ((matchCaps.ArePresent(action.capsOn) == true &&
	        		matchCaps.AreNotPresent(action.capsOff) == true) == true);
	}
	
	/// <summary>
	/// Wraps by a single turn, so input must lie within -540..540. A heading in -180..180 minus a
	/// yaw in 0..360 stays inside that range.
	/// </summary>
	private float clampAngle (float angle, float min, float max)
	{
		if (angle > 180)
		{	
			angle -= 360;
		}
		else if (angle < -180)
		{
			angle += 360;
		}
		return Mathf.Clamp(angle, min, max);
	}

}
