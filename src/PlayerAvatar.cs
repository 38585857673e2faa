using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero's avatar: one action per cap the player states set (ACTION ids and the Caps.COMBO_*,
/// DASH_* and JUMP_ATTACK_* ids), each playing the clip that state waits on, then idle and run by
/// speed when no cap is set. The states hold one cap at a time, so every cap action comes before
/// the two that need none.
/// </summary>
public class PlayerAvatar : MonoBehaviour, IAvatar
{
	/// <summary>
	/// Speed at which idle gives way to run.
	/// </summary>
	const float RUN_SPEED_MIN = 0.5f;

	List<Action> actionList;

	public int GetActionCount()
	{
		return actionList.Count;
	}

	public Action GetAction(int idx)
	{
		return actionList[idx];
	}

	/// <summary>
	/// Built on Awake, because ActionMatcher asks for the actions from its first Update.
	/// </summary>
	public void Awake()
	{
		actionList = new List<Action>();

		// Clips whose end a state waits for (time past length) clamp, so their time keeps running.
		addAction("deathFunnyRoll", WrapMode.ClampForever, (int)ACTION.DEATH);
		addAction("deathPost", WrapMode.Loop, (int)ACTION.DEATH_POST);
		addAction("stun", WrapMode.ClampForever, (int)ACTION.STUN);
		addAction("stunRecover", WrapMode.ClampForever, (int)ACTION.STUN_RECOVER);
		addAction("complicity02", WrapMode.ClampForever, (int)ACTION.WINK);
		addAction("forceCharge", WrapMode.ClampForever, (int)ACTION.FORCE);
		addAction("forceLoop", WrapMode.Loop, (int)ACTION.FORCE_LOOP);
		addAction("forceRelease", WrapMode.ClampForever, (int)ACTION.FORCE_RELEASE);

		addAction("combo01_1a", WrapMode.ClampForever, Caps.COMBO_1_1);
		addAction("combo01_2a", WrapMode.ClampForever, Caps.COMBO_1_2);
		addAction("combo01_3a", WrapMode.ClampForever, Caps.COMBO_1_3);
		addAction("combo01_1b", WrapMode.ClampForever, Caps.COMBO_1_1B);
		addAction("combo01_2b", WrapMode.ClampForever, Caps.COMBO_1_2B);
		addAction("combo01_3b", WrapMode.ClampForever, Caps.COMBO_1_3B);
		addAction("combo01_1aRun", WrapMode.ClampForever, Caps.COMBO_1_1_RUN);
		addAction("combo01_2aRun", WrapMode.ClampForever, Caps.COMBO_1_2_RUN);
		addAction("combo01_1bRun", WrapMode.ClampForever, Caps.COMBO_1_1B_RUN);
		addAction("combo01_2bRun", WrapMode.ClampForever, Caps.COMBO_1_2B_RUN);

		addAction("combo02_1a", WrapMode.ClampForever, Caps.COMBO_2_1);
		addAction("combo02_2a", WrapMode.ClampForever, Caps.COMBO_2_2);
		addAction("combo02_3a", WrapMode.ClampForever, Caps.COMBO_2_3);
		addAction("combo02_1b", WrapMode.ClampForever, Caps.COMBO_2_1B);
		addAction("combo02_2b", WrapMode.ClampForever, Caps.COMBO_2_2B);
		addAction("combo02_3b", WrapMode.ClampForever, Caps.COMBO_2_3B);
		addAction("combo02_1aRun", WrapMode.ClampForever, Caps.COMBO_2_1_RUN);
		addAction("combo02_2aRun", WrapMode.ClampForever, Caps.COMBO_2_2_RUN);
		addAction("combo02_1bRun", WrapMode.ClampForever, Caps.COMBO_2_1B_RUN);
		addAction("combo02_2bRun", WrapMode.ClampForever, Caps.COMBO_2_2B_RUN);

		addAction("combo03_1a", WrapMode.ClampForever, Caps.COMBO_3_1);
		addAction("combo03_2a", WrapMode.ClampForever, Caps.COMBO_3_2);
		addAction("combo03_3a", WrapMode.ClampForever, Caps.COMBO_3_3);
		addAction("combo03_1b", WrapMode.ClampForever, Caps.COMBO_3_1B);
		addAction("combo03_2b", WrapMode.ClampForever, Caps.COMBO_3_2B);
		addAction("combo03_3b", WrapMode.ClampForever, Caps.COMBO_3_3B);
		addAction("combo03_1aRun", WrapMode.ClampForever, Caps.COMBO_3_1_RUN);
		addAction("combo03_2aRun", WrapMode.ClampForever, Caps.COMBO_3_2_RUN);
		addAction("combo03_1bRun", WrapMode.ClampForever, Caps.COMBO_3_1B_RUN);
		addAction("combo03_2bRun", WrapMode.ClampForever, Caps.COMBO_3_2B_RUN);

		addAction("dashStart", WrapMode.Loop, Caps.DASH_START);
		addAction("dashAttack", WrapMode.ClampForever, Caps.DASH_ATTACK);
		addAction("dashEnd", WrapMode.ClampForever, Caps.DASH_END);
		addAction("jumpAttackUp", WrapMode.Loop, Caps.JUMP_ATTACK_UP);
		addAction("jumpAttackDown", WrapMode.ClampForever, Caps.JUMP_ATTACK_DOWN);

		addAction("jump", WrapMode.ClampForever, (int)ACTION.JUMP);
		addAction("doubleJump", WrapMode.ClampForever, (int)ACTION.JUMP_MULTIPLE);
		addAction("fall", WrapMode.Loop, (int)ACTION.FALL);

		Action action = addAction("idle", WrapMode.Loop);
		action.speedMax = RUN_SPEED_MIN;
		action = addAction("run", WrapMode.Loop);
		action.speedMin = RUN_SPEED_MIN;
	}

	Action addAction(string animName, WrapMode wrapMode, params long[] capsOn)
	{
		Action action = new Action();
		action.name = animName;
		action.animName = animName;
		action.capsOn.Add(capsOn);
		action.wrapMode = wrapMode;
		actionList.Add(action);
		return action;
	}
}
