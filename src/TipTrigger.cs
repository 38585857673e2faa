/*
 * Shows the tooltip text for strToTrigger when the player walks into this trigger. It does not
 * show if the level objective is done, if any listed enemy is still alive, or if the tip was shown
 * too recently.
 */
using UnityEngine;

public class TipTrigger : MonoBehaviour {
	public StringConsts strToTrigger;
	public float triggerOneTimeEvery = 10.0f;
	public float duration;
	public GameObject[] theseEnemiesShouldBeDead;
	
	private float _timePrevEnter;
	private ILevelObjective _lvlObjective;
	
	
	// Use this for initialization
	void Start () {
		_timePrevEnter = 0.0f;
		
		GameObject lvlObjs = GameObject.FindGameObjectWithTag("Objective");
		if (lvlObjs != null)
		{
			_lvlObjective = lvlObjs.GetComponent(typeof(ILevelObjective)) as ILevelObjective;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider c){
		if (c.gameObject.tag != "Player") return;
		
		if (_lvlObjective != null && _lvlObjective.IsObjectiveDone()){
			return;
		}
		
		if (theseEnemiesShouldBeDead != null)
		{
			for (int i = 0; i < theseEnemiesShouldBeDead.Length; ++i)
			{
				if (CharacterManager.IsDead(theseEnemiesShouldBeDead[i]) == false)
				{
					return;
				}
			}
		}
		
		// Zero means never shown. Real time ignores the time scale; for example, with 10 s, a show
		// at 3 s blocks any re-entry until 13 s.
		if (_timePrevEnter == 0.0f || (Time.realtimeSinceStartup - _timePrevEnter) >= triggerOneTimeEvery)
		{
			GuiHudTooltip.instance.showTooltip(Strings.Get(strToTrigger), duration);
			_timePrevEnter = Time.realtimeSinceStartup;
		}
	}
}
