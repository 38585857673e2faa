/*
 * Runs the in-game pause overlay, which has a main panel with resume, restart, options, controls,
 * main-menu and cheats entries, plus confirmation, options, controls and cheats panels. Awake
 * wires each button's MouseEvent to its own handler. Start then colours the GUI by team, hides the
 * cheats and pause UI, and sets whether the full-screen key is visible. Outside code calls the
 * public showPause and hidePause; between those calls, handlers switch panels through goToPanel,
 * which tracks a single activePanel. Cheat entry locks its input for 1.5 s using Interval timers.
 * Update submits cheats on Return and copies the option slider values into SoundManager every
 * frame.
 */
using UnityEngine;

public class GuiPauseManager : MonoBehaviour
{
	
	/// <summary>
	/// Set in Awake to the last instance that woke up, so other code can reach showPause and
	/// hidePause without holding a reference.
	/// </summary>
	public  static GuiPauseManager instance;

	public  GuiObject	Black;
	
	public  GuiObject	Title;
	public  GuiLabel	MissionNum;
	public  GuiLabel	MissionTitle;
	/// <summary>
	/// Parent of MissionNum, looked up in Awake; it is shown and hidden together with Title as the
	/// mission header.
	/// </summary>
	private GuiObject	Mission;
	
	public  GuiObject	mainPanel;
	public  GuiObject	confirmPanel;
	public  GuiObject	optionsPanel;
	public  GuiObject	controlsPanel;
	public  GuiObject	cheatsPanel;
	
	public  GuiObject	confirmGoToMMPanel;
	
	public  GuiObject	resumeButton;
	public  GuiObject	restartButton;
	public  GuiObject	optionsButton;
	public  GuiObject	controlsButton;
	public  GuiObject	goToMMButton;
	public  GuiObject	cheatsButton;
	
	public  GuiObject	confirmYesButton;
	public  GuiObject	confirmNoButton;
	
	public  GuiObject 	confirmGoToMMYesButton;
	public  GuiObject 	confirmGoToMMNoButton;
	
	public  GuiTextField	cheatInputField;
	public  GuiObject		cheatsInputButton;
	public  GuiLabel		cheatsMessage;
	
	public  GuiObject		optionsBackButton;
	public  GuiObject		controlsBackButton;
	
	public  GuiGroup	timePaused;
	public  GuiLabel	timeCounter;
	
	public  GuiHorizontalSlider masterSlider;
	public  GuiHorizontalSlider musicSlider;
	public  GuiHorizontalSlider fxSlider;
	
	/// <summary>
	/// Assigned only when the scene has a SceneMaster object; otherwise it stays null.
	/// </summary>
	SceneMasterFG	sm;

	/// <summary>
	/// The panel currently shown; goToPanel hides it before showing the next one. showPause sets it
	/// to mainPanel directly.
	/// </summary>
	GuiObject activePanel;
	
	/// <summary>
	/// True from showPause until hidePause.
	/// </summary>
	public  bool showingPause;
	/// <summary>
	/// Public flag: showCheats sets it false, while both hideCheats overloads, showPause and Awake
	/// set it true.
	/// </summary>
	public  bool pAvailable;

	/// <summary>
	/// Interval ids are stored so each timer callback can clear its own interval by id.
	/// </summary>
	int resetCheatsId;
	int hideCheatsId;

	/// <summary>
	/// Found by name in Awake; every hover and click sound plays at its position, so the handlers
	/// need this object to exist.
	/// </summary>
	GameObject gameCamera;

	void Awake()
	{
		instance = this;
		
		Mission = MissionNum.Parent;

		// Every handler follows the same hover/out/click pattern, which is described at
		// resumeButtonHandle.
		resumeButton.MouseEvent	   += new MouseEventHandler(resumeButtonHandle);
		restartButton.MouseEvent   += new MouseEventHandler(restartButtonHandle);
		optionsButton.MouseEvent   += new MouseEventHandler(optionsButtonHandle);
		controlsButton.MouseEvent  += new MouseEventHandler(controlsButtonHandle);
		cheatsButton.MouseEvent    += new MouseEventHandler(cheatsButtonHandle);
		
		confirmYesButton.MouseEvent += new MouseEventHandler(confirmYesButtonHandle);
		confirmNoButton.MouseEvent  += new MouseEventHandler(confirmNoButtonHandle);
		
		optionsBackButton.MouseEvent  += new MouseEventHandler(optionsBackButtonHandle);
		controlsBackButton.MouseEvent += new MouseEventHandler(controlsBackButtonHandle);
		
		cheatsInputButton.MouseEvent  += new MouseEventHandler(cheatsInputButtonHandle);
		
		goToMMButton.MouseEvent += new MouseEventHandler(goToMMInputButtonHandle);
		
		confirmGoToMMYesButton.MouseEvent += new MouseEventHandler(goToMMYesInputButtonHandle);
		confirmGoToMMNoButton.MouseEvent  += new MouseEventHandler(goToMMNoInputButtonHandle);
		
		showingPause = false;
		pAvailable = true;

		gameCamera = GameObject.Find("ScrollCamera_V2");
	}

	void Start ()
	{
		// Deferred to Start so that the scene lookups in init run after every object's Awake.
		init();
	}
	
	void init()
	{
		// hideCheats runs before hidePause because hidePause never touches cheatsPanel or
		// cheatsButton.
		colorizeGUI();
		hideCheats();
		hidePause();
		setFullScreenWidgetVis();
	}

	void setFullScreenWidgetVis()
	{
		// Found by hierarchy path; if it is absent the step is skipped, but if it is present it
		// must carry a GuiGroup component.
		GameObject fsButton = GameObject.Find("Controls/Bottom/FSKey");
		if (fsButton != null)
		{
			GuiGroup fsGroup = fsButton.GetComponent( typeof(GuiGroup) ) as GuiGroup;
			fsGroup.visible = ConfigParams.canGoFullScreen;
		}
	}
	
	void colorizeGUI()
	{
		// The team colour comes from SceneMasterFG when a SceneMaster exists, otherwise from
		// LoadingFromEditor on LevelParameters; if neither exists, no setTeamColor message is
		// sent.
		GameObject saux = GameObject.Find("SceneMaster");
		if (saux != null)
		{
			sm = saux.GetComponent(typeof(SceneMasterFG)) as SceneMasterFG;
			// DontRequireReceiver lets children without a setTeamColor method ignore the broadcast
			// instead of logging an error.
			BroadcastMessage("setTeamColor", sm.playOnSide, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			saux = GameObject.Find("LevelParameters");
			if (saux != null)
			{
				LoadingFromEditor lfe = saux.GetComponent(typeof(LoadingFromEditor)) as LoadingFromEditor;
				BroadcastMessage("setTeamColor", lfe.playOnSideStandalone, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void resumeButtonHandle(object sender, MouseEventArgs args)
	{
		
		// MouseOver and DragOver play the hover sound and broadcast goToColor with this button's
		// name. MouseOut and DragOut broadcast comeFromColor. MouseUp plays the click sound,
		// resets the highlight, then acts. Any other interaction type does nothing.
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", resumeButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", resumeButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
			BroadcastMessage("comeFromColor", resumeButton.name, SendMessageOptions.DontRequireReceiver);
			// This only clears the global pause flag; the handler does not call hidePause itself.
			Options.OnPause = false;
			break;
		}
	}
	
	void restartButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", restartButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", restartButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
			BroadcastMessage("comeFromColor", restartButton.name, SendMessageOptions.DontRequireReceiver);
			// Restart asks for confirmation first; confirmYesButtonHandle performs the actual
			// restart.
			goToPanel(confirmPanel);
			break;
		}
	}
	
	void optionsButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor",  optionsButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", optionsButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );						
			BroadcastMessage("comeFromColor", optionsButton.name, SendMessageOptions.DontRequireReceiver);
			// While optionsPanel is visible, Update writes the slider values to SoundManager every
			// frame.
			goToPanel(optionsPanel);
			break;
		}
	}
	
	void controlsButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", controlsButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", controlsButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
			BroadcastMessage("comeFromColor", controlsButton.name, SendMessageOptions.DontRequireReceiver);
			goToPanel(controlsPanel);
			// The controls panel hides the mission header; controlsBackButtonHandle restores it.
			Title.visible = false;
			Mission.visible = false;
			break;
		}
	}
	
	void cheatsButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", cheatsButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", cheatsButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
			BroadcastMessage("comeFromColor", cheatsButton.name, SendMessageOptions.DontRequireReceiver);
			// Clearing first makes sure no message, or input lock, from an earlier attempt carries
			// over into the newly opened panel.
			resetCheatsField();
			showCheats();
			break;
		}
	}
	
	void confirmYesButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", confirmYesButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", confirmYesButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:
			
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );						
			BroadcastMessage("comeFromColor", confirmYesButton.name, SendMessageOptions.DontRequireReceiver);
			
			// The pause UI is hidden before the room switch. A Player found by tag gets
			// PreventStillDying before the switch, and the pause flag is cleared last.
			hidePause();
			GameObject playerObj =  GameObject.FindGameObjectWithTag("Player");
			if (playerObj != null)
			{
				PlayerStateMaster psm = playerObj.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
				psm.PreventStillDying();
			}
			SceneMasterFG.SwitchToFirstRoom();
			Options.OnPause = false;
			break;
		}
	}
	
	void confirmNoButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", confirmNoButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", confirmNoButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
			BroadcastMessage("comeFromColor", confirmNoButton.name, SendMessageOptions.DontRequireReceiver);
			// Declining the restart simply returns to the main panel.
			goToPanel(mainPanel);
			break;
		}
	}
	
	void optionsBackButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", optionsBackButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", optionsBackButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );				
			BroadcastMessage("comeFromColor", optionsBackButton.name, SendMessageOptions.DontRequireReceiver);
			goToPanel(mainPanel);
			break;
		}
	}
	
	void controlsBackButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", controlsBackButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", controlsBackButton.name, SendMessageOptions.DontRequireReceiver);
			break;

		case MouseInteraction.MouseUp:				
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );				
			BroadcastMessage("comeFromColor", controlsBackButton.name, SendMessageOptions.DontRequireReceiver);
			// Restores the header that controlsButtonHandle hid, then returns to the main panel.
			Title.visible = true;
			Mission.visible = true;
			goToPanel(mainPanel);
			break;
		}
	}
	
	void cheatsInputButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", cheatsInputButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", cheatsInputButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			// No sound is played here because insertCheatcode plays the click itself; the Return
			// key path in Update shares that method.
			insertCheatcode();
			break;
		}
	}
	
	void goToMMInputButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );	
			BroadcastMessage("goToColor", goToMMButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", goToMMButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
			BroadcastMessage("comeFromColor", goToMMButton.name, SendMessageOptions.DontRequireReceiver);
			// Leaving for the main menu also goes through a confirmation panel first.
			goToPanel(confirmGoToMMPanel);
			break;
		}
	}
	
	void goToMMYesInputButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );
			BroadcastMessage("goToColor", confirmGoToMMYesButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", confirmGoToMMYesButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
			BroadcastMessage("comeFromColor", confirmGoToMMYesButton.name, SendMessageOptions.DontRequireReceiver);
			
			// Same teardown as restart, minus the player step: hide the UI, clear the pause flag,
			// then return to the lobby.
			hidePause();
			Options.OnPause = false;
			SceneMasterFG.ReturnToLobby();
			break;
		}
	}
	
	void goToMMNoInputButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );				
			BroadcastMessage("goToColor", confirmGoToMMNoButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BroadcastMessage("comeFromColor", confirmGoToMMNoButton.name, SendMessageOptions.DontRequireReceiver);
			break;
		
		case MouseInteraction.MouseUp:	
			SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );		
			BroadcastMessage("comeFromColor", confirmGoToMMNoButton.name, SendMessageOptions.DontRequireReceiver);
			goToPanel(mainPanel);
			break;
		}
	}
	
	// HANDLERS /////////////////////////////////////////
	
	public void resetCheatsField(object sender, System.EventArgs args)
	{
		// Timer callback form: it resets the field, then clears the reset interval using its
		// stored id.
		resetCheatsField();
		Interval.ClearInterval(resetCheatsId);
	}

	public void resetCheatsField()
	{
		// Clears the text and unlocks both input widgets that insertCheatcode locked.
		cheatsMessage.text = "";
		cheatInputField.text = "";
		cheatsInputButton.MouseEnabled = true;
		cheatInputField.Editable = true;
	}

	void insertCheatcode()
	{
		// Shared by the submit button handler and the Return key check in Update.
		SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );	
		BroadcastMessage("comeFromColor", cheatsInputButton.name, SendMessageOptions.DontRequireReceiver);
				
		// Started on every attempt, so 1.5 s later the field is cleared and unlocked whether the
		// code was right or wrong.
		resetCheatsId = Interval.SetInterval(1.5f, new TimerElapsed(resetCheatsField));
		
		// A correct code also starts a second 1.5 s timer, which closes the cheats panel through
		// the timer overload of hideCheats.
		if (CheatMaster.instance.CheckCheat(cheatInputField.text))
		{
			cheatsMessage.text = Strings.Get(StringConsts.CHEATCODE_ACTIVATED);
			hideCheatsId = Interval.SetInterval(1.5f, new TimerElapsed(hideCheats));
		}
		else
		{
			cheatsMessage.text = Strings.Get(StringConsts.CHEATCODE_WRONG);
		}
			
		// Locks input until the reset timer fires. Update checks MouseEnabled, so the Return key
		// is ignored during this time as well.
		cheatsInputButton.MouseEnabled = false;
		cheatInputField.Editable = false;
	}
	

	// PANELS /////////////////////////////////////////
	void goToPanel(GuiObject obj)
	{
		// Moving to any panel other than main clears and closes the cheats panel; returning to
		// main leaves it as it is.
		if(obj != mainPanel)
		{
			resetCheatsField();
			hideCheats();
		}

		// activePanel is null only before the first showPause or goToPanel call.
		if (activePanel != null)
		{
			hidePanel(activePanel);
		}
		showPanel(obj);
	}
	
	void showPanel(GuiObject obj)
	{
		activePanel = obj;		
		// The panel receives a goToColor broadcast under its own name before it becomes visible.
		BroadcastMessage("goToColor", obj.name, SendMessageOptions.DontRequireReceiver);
		obj.visible = true;
	}
	
	void hidePanel(GuiObject obj)
	{
		obj.visible = false;
	}
	
	/// <summary>
	/// While the cheat field has focus, full-screen toggling is disabled and pAvailable is false.
	/// </summary>
	void showCheats()
	{
		cheatsButton.visible = false;
		cheatsPanel.visible = true;
		pAvailable = false;
		cheatInputField.focus();
		GuiParameters.allowFullScreen = false;
	}

	void hideCheats()
	{
		cheatsButton.visible = true;
		cheatsPanel.visible = false;
		GuiParameters.allowFullScreen = true;
		pAvailable = true;
	}
	
	/// <summary>
	/// Timer callback used after a correct code. Like the parameterless overload, it sets
	/// pAvailable back to true.
	/// </summary>
	void hideCheats(object sender, System.EventArgs args)
	{
		cheatsButton.visible = true;
		cheatsPanel.visible = false;
		Interval.ClearInterval(hideCheatsId);
		GuiParameters.allowFullScreen = true;
		pAvailable = true;
	}
	
	public void showPause()
	{
		// The sliders are loaded from SoundManager first, so that Update, once the options panel
		// opens, writes back current values rather than stale ones.
		masterSlider.currentValue = SoundManager.MasterVolume;
		musicSlider.currentValue =  SoundManager.MusicVolume;
		fxSlider.currentValue = SoundManager.FxVolume;
		
		int currentLevel = PlayerSession.GetCurrentPlayingLevel();
		// The level index is zero-based: index 0 displays the mission string followed by " 1". The
		// same index selects the objective title from the table for the player's team, so it must
		// be within that table's range.
		MissionNum.text = Strings.Get(StringConsts.MISSION) + " " + (currentLevel + 1);
		if ( PlayerSession.GetSelectedCharacterTeam() == Team.REPUBLIC)
		{
			MissionTitle.text = Levels.ObjectiveRep[currentLevel].title;
		}
		else
		{
			MissionTitle.text = Levels.ObjectiveSep[currentLevel].title;
		}
		
		pAvailable = true;
		
		// Set directly instead of through goToPanel, so no panel is hidden and no cheats reset
		// happens; setColorTo is broadcast rather than goToColor.
		activePanel = mainPanel;
		
		Black.visible = true;
		
		Title.visible = true;
		Mission.visible = true;
		
		mainPanel.visible = true;
		
		BroadcastMessage("setColorTo", mainPanel.name, SendMessageOptions.DontRequireReceiver);
		
		showingPause = true;
		
		timePaused.visible = true;
		GuiParameters.allowFullScreen = true;
		
		// The timer text is read once when the pause opens and is not refreshed in Update.
		setTimer();
		
		// Closing cheats here also sets pAvailable back to true.
		hideCheats();
	}
	
	public void hidePause()
	{
		// Hides the overlay and every panel except cheatsPanel; activePanel still points at the
		// last panel shown.
		Black.visible = false;
		
		Title.visible = false;
		Mission.visible = false;
		
		mainPanel.visible = false;
		confirmPanel.visible = false;
		confirmGoToMMPanel.visible = false;
		optionsPanel.visible = false;
		controlsPanel.visible = false;
		
		showingPause = false;
		
		timePaused.visible = false;
		GuiParameters.allowFullScreen = true;
	}
	
	void Update () 
	{
		// Return submits a cheat only while the panel is open and not locked by an earlier
		// attempt.
		if (cheatsPanel.visible)
		{
			if ( cheatsInputButton.MouseEnabled )
			{
				if (Input.GetKeyDown(KeyCode.Return))
				{
					insertCheatcode();
				}
			}
		}
		
		// Runs every frame the options panel is open, so volume changes take effect as the sliders
		// move.
		if (optionsPanel.visible)
		{
			Debug.Log("SETTING VOLMUM");

			SoundManager.MasterVolume = masterSlider.currentValue;
			SoundManager.MusicVolume = 	musicSlider.currentValue;
			SoundManager.FxVolume = 	fxSlider.currentValue;
		}
	}
	
	public void setTimer()
	{
		timeCounter.text = ScoreManager.GetTimer();
	}
	
}
