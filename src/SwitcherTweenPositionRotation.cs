/*
 * Switcher stage that moves and rotates target toward endTarget using the Tweenable base. begin
 * switches on the activateBegin objects, records the starting pose and launches a 0-to-1 tween.
 * operate advances the tween and interpolates every frame. onMotionFinished sets the flag that
 * Switcher polls through isFinished, after which end switches off the deactivateEnd objects.
 */
using UnityEngine;

public class SwitcherTweenPositionRotation : Tweenable, IStage {

	public GameObject[] activateBegin;
	public GameObject[] deactivateEnd;
	
	public bool activateRecursively;
	public bool deactivateRecursively;
	
	public GameObject target;
	public GameObject endTarget;
	
	private bool	finished = false;
	
	public easings easing;
	public float tweenDuration;
	public bool tweenUseSeconds = true;
	
	private Vector3 initPos;
	private Quaternion initRot;
	
	public void begin() {
		finished = false;
		
		duration = tweenDuration;
		useSeconds = tweenUseSeconds;
		
		for(int i=0; i< activateBegin.Length; i++) {
			if (activateRecursively) {
				activateBegin[i].SetActiveRecursively(true);
			} else {
				activateBegin[i].active = true;
			}
		}
		
		initPos = target.transform.position;
		initRot = target.transform.rotation;
		
		t = new Tween(this, getEasingFunction((int)easing), 0.0f, 1.0f, duration, useSeconds);
		start();
	}
			
	public void operate() {
		
		update();
		// endTarget is read every frame, so a moving endTarget is followed to the end.
		target.transform.position = Vector3.Lerp(initPos, endTarget.transform.position, value);
		
		// Skipped when the start and end rotations compare equal, so the rotation is then left as
		// it was.
		if (initRot != endTarget.transform.rotation) {
			target.transform.rotation = Quaternion.Lerp(initRot, endTarget.transform.rotation, value);
		}
	}
	
	public void end()
	{
		for(int i=0; i< deactivateEnd.Length; i++) {
			if (deactivateRecursively) {
				deactivateEnd[i].SetActiveRecursively(false);
			} else {
				deactivateEnd[i].active = false;
			}
		}
	}
	
	public bool isFinished {
		get {
			return finished;
		}
	}
	
	public override void onMotionFinished(Tween tween) {
		finished = true;
    }
}
