/*
 * Scene-wide GUI hub reached through a static instance. It caches the HUD and pause managers and
 * reacts to the Options pause and resume events by toggling the pause screen, the HUD items, the
 * score timer and sound. It also spawns fade and pop-up prefabs as its own children.
 */
using UnityEngine;


public class GuiMaster : MonoBehaviour 
{
	public static GuiMaster instance;
	
	#region Inspector data	
	public GameObject fadeToBlack;
	
	public GameObject howToPlay;
	
	public GameObject topHud;
	public GameObject pause;
	public GameObject pupMissionObjective;
	#endregion
	
	private GuiLabel _timeCounter;
	private GuiHudManager _guiHudManager;
	private GuiPauseManager _pauseManager;
	private GuiHowToManager _guiHowToManager;
	
	public GameObject currentPopUp;
	
	void Awake()
	{
		// A newer GuiMaster replaces an existing one; Destroy removes the old component, not its
		// GameObject.
		if(instance!=null)
			Destroy(instance);
		instance=this;
		
		_guiHudManager = topHud.GetComponent(typeof(GuiHudManager)) as GuiHudManager;
		_pauseManager = pause.GetComponent(typeof(GuiPauseManager)) as GuiPauseManager;
	}
	
	public void Start()
	{
	    if(Options.instance==null)
		{
			Debug.Log("Cannot find the Options instance.");
			return;
		}
		
		// Without these subscriptions OnPause and OnResume never run; when Options is missing they
		// stay unhooked.
		Options.instance.GamePaused+=OnPause;
		Options.instance.GameResumed+=OnResume;
	}
	
	public void OnLevelLoaded()
	{
		if(SceneMasterFG.IsFirstRoom())
			ShowFade();
	
	}
	
	public GuiHudManager TopHud
	{
		get{return _guiHudManager;}
	}
	
	public GameObject Pause
	{
		get{return pause;}
	}
	
	public void SetActiveTopHud(bool active)
   {
	  topHud.SetActiveRecursively(active);
   }
	
	public void OnPause(object sender)
	{
		_pauseManager.showPause();
		_guiHudManager.showItemsNow();
		ScoreManager.PauseTimer(true);
		SoundManager.PauseAll(true);
		
	}
	
	public void OnResume(object sender)
	{
		_pauseManager.hidePause();
		_guiHudManager.hideItemsNow();
		ScoreManager.PauseTimer(false);
		SoundManager.PauseAll(false);
		
	}
	
	public bool IsFading()
	{
		// Reports the prefab's own active flag, not that of any clone ShowFade made.
		return fadeToBlack.active;
	}
	
	public void ShowFade()
	{
		GameObject fade=Instantiate(fadeToBlack) as GameObject;	
		fade.transform.parent= instance.gameObject.transform;
	
	}
	
	public void ShowPopUp(PopUps type)
	{
		if(type==PopUps.MISSION_OBJECTIVE)
		{
			currentPopUp = Instantiate(pupMissionObjective) as GameObject;
			currentPopUp.transform.parent= gameObject.transform;
		}
	}
}
