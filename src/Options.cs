/*
 * Toggles a global pause with the Pause button, stopping time and raising GamePaused or
 * GameResumed; the static OnPause setter does the work and relies on Awake having set the static
 * instance first.
 */
using UnityEngine;

public class Options : MonoBehaviour 
{
	public event OptionsHandler GamePaused;
	public event OptionsHandler GameResumed;
	public static bool optionsEnabled;
	public static Options instance;
	public float lastInput;
	
	
	public void Awake()
	{
		instance = this;
		OnPause = false;
		
		optionsEnabled = false;
	}
	
	void OnApplicationPause(bool pause)
	{
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (optionsEnabled && Input.GetButtonDown("Pause"))
		{
			// Pausing happens only from full speed; resuming also needs the pause menu to allow
			// it.
			if (Time.timeScale == 1)
			{
				OnPause = true;
			}
			else if (GuiPauseManager.instance.pAvailable)
			{
				OnPause = false;
			}
		}
	}
	
	private static bool _onPause;
	public static bool OnPause
	{
		get
		{
			return _onPause;
		}
		set
		{			
			if(value == true) {			
				if(instance.GamePaused != null)
					instance.GamePaused(instance);

				Time.timeScale = 0;
			}
			else{
				if(GuiPauseManager.instance != null)
				{
					GuiPauseManager.instance.hidePause();
				}
				
				if(instance.GameResumed != null)
					instance.GameResumed(instance);
					
				Time.timeScale = 1;
			}
			
			_onPause = value;
		}
	}
}
