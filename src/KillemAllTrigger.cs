/*
 * Shows a tooltip when the player enters the trigger while the given team still has living
 * characters, at most once per triggerOneTimeEvery seconds of real time.
 */
using UnityEngine;

public class KillemAllTrigger : MonoBehaviour
{
	public StringConsts strToTrigger;
	public float duration;
	public Team stopTipWhenThisTeamIsDead;
	public float triggerOneTimeEvery = 10f;

	void Start()
	{
		_timePrevEnter = 0.0f;
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag != "Player")
			return;

		// Zero means the tooltip has never been shown, so the first entry always passes the
		// cooldown.
		if (_timePrevEnter == 0.0f || Time.realtimeSinceStartup - _timePrevEnter >= triggerOneTimeEvery)
		{
			if (!CharacterManager.AreAllDeath(stopTipWhenThisTeamIsDead))
			{
				GuiHudTooltip.instance.showTooltip(Strings.Get(strToTrigger), duration);
				_timePrevEnter = Time.realtimeSinceStartup;
			}
		}
	}

	private float _timePrevEnter;
	private ILevelObjective _lvlObjective;
}
