/*
 * Drives the main lobby menu as a state machine of integer section codes: goToSection hides the
 * previous section, moves the camera and shows the next one, with its own timing for specific
 * pairs of sections. The back and forward arrows step through sectionsCycle, whose contents depend
 * on whether BackEnd reports a login. Three 3D hotspots, polled in Update, jump into the level
 * grid, profile and options screens. After a one-second delay, init picks the starting section: a
 * character win screen if PlayerSession reports one, otherwise the intro or the level grid as
 * SceneMasterFG asks. Delayed steps are scheduled through IntervalEx and cleared on each
 * goToSection, and each arrow step briefly locks the arrows and hotspots.
 */
using System;
using UnityEngine;

//-------------------------------------
public class GuiMainMenuManager : MonoBehaviour
{
  /// <summary>
  /// Section codes; NONE means no section yet, and goToSection skips hiding and the pair-specific
  /// timing when the previous section is NONE or SPACE.
  /// </summary>
  public const int NONE = -1;
  public const int INTRO = 10;
  public const int SPACE = 0;
  public const int CHARACTER_SELECTION = 1;
  public const int LEVEL_SELECTION = 2;
  public const int OPTIONS = 3;
  public const int PROFILE = 4;
  public const int LEVEL_SELECTION_GRID = 5;
  public const int PROFILE_ZOOMED = 6;
  public const int OPTIONS_ZOOMED = 7;
  public const int LEVEL_SELECTED = 8;
  public const int CHARACTER_PROFILE = 9;
  public const int OBIWAN_WIN = 11;
  public const int ANAKIN_WIN = 12;
  public const int ASAJJ_WIN = 13;
  public const int DOOKU_WIN = 14;
  public const int GAME_WIN = 15;

  public int currentSection = NONE;
  public int previousSection = NONE;
  /// <summary>
  /// Index into sectionsCycle for arrow navigation; showSection resets it for each cycle section,
  /// so the arrows step from whatever screen was reached, including one reached through a hotspot.
  /// </summary>
  private int currentCycleSection = NONE;
  /// <summary>
  /// Character code read in init from PlayerSession.GetCharacterJustWon; NONE means no win screen.
  /// </summary>
  public int characterJustWon = NONE;

  /// <summary>
  /// While false, showSection(CHARACTER_PROFILE) leaves the arrow buttons hidden.
  /// </summary>
  public bool selectedCaharcterOnce = false;
  /// <summary>
  /// Cleared by goToSection whenever the target is not CHARACTER_PROFILE.
  /// </summary>
  public bool comingFromProfileButton = false;

  public Color overColor = Color.white;

  public static GuiMainMenuManager instance = null;

  public GuiObject MainMenuGroup;

  public GuiObject backArrowButton = null;
  public GuiObject forwardArrowButton = null;

  public GameObject LevelGridHotspot = null;
  public GameObject ProfileHotspot= null;
  public GameObject OptionsHotspot= null;

  public TeamMainColorSet profileScreenColor = null;
  public TeamMainColorSet optionsScreenColor = null;

  public holographic_board HolographicBoard1 = null;
  public holographic_board HolographicBoard2 = null;

  public GameObject ProyectedLight = null;
  /// <summary>
  /// Tint read from the projected light material in Awake, restored when the pointer leaves or
  /// releases the level grid hotspot.
  /// </summary>
  private Color ProyLightColor;
  public Color ProyLightOverColor;

  public AnimCameraPosition cameraAnim = null;

  public GuiMenuSelection MenuLevelSelection = null;
  public GuiMenuSelection MenuProfile = null;
  public GuiMenuSelection MenuOptions = null;

  public Color defaultColor = Color.white;
  /// <summary>
  /// Sections the arrows rotate through, built in Awake: with a login it holds CHARACTER_PROFILE,
  /// LEVEL_SELECTION, PROFILE and OPTIONS, and without one PROFILE is left out; its indices match
  /// the currentCycleSection values that showSection assigns.
  /// </summary>
  public int[] sectionsCycle;
  public bool loggedIn = false;
  /// <summary>
  /// Set in init only when all four characterPrg entries have r2d2Progress equal to 1; three at 1
  /// and one at 0 leaves it false.
  /// </summary>
  public bool gameJustWon = false;

  /// <summary>
  /// Gates the hotspot polling in Update; tempDisableButtons and disableButtons clear it, and
  /// enableButtons sets it.
  /// </summary>
  private bool hotspotsEnabled = true;

  //-------------------------------------
  void Awake()
  {
    // Static reference used by setSection, GetCurrentSection and other managers such as
    // GuiOptionsManager.
    instance = this;

    selectedCaharcterOnce = false;
    comingFromProfileButton = false;

	ProyLightColor = ProyectedLight.renderer.material.GetColor("_TintColor");

	backArrowButton.MouseEvent += new MouseEventHandler(backArrowButtonHandle);
	forwardArrowButton.MouseEvent += new MouseEventHandler(forwardArrowButtonHandle);

	//Had to do this because of the ordering of awake and start...
	GameObject BackEnd = GameObject.Find("BackEnd");
	
	if (BackEnd != null)
	{
	    global::BackEnd h = BackEnd.GetComponent(typeof(global::BackEnd)) as global::BackEnd;
	    if (h.IsLoggedIn==true)
	    {
		loggedIn = true;
		    
		sectionsCycle = new int[4];
		sectionsCycle[0] = CHARACTER_PROFILE;
		sectionsCycle[1] = LEVEL_SELECTION;
		sectionsCycle[2] = PROFILE;
		sectionsCycle[3] = OPTIONS;
	    }
	    else
	     {
		loggedIn = false;
		    
		sectionsCycle = new int[3];
		sectionsCycle[0] = CHARACTER_PROFILE;
		sectionsCycle[1] = LEVEL_SELECTION;
		sectionsCycle[2] = OPTIONS;	       
	     }
	}
    }

  //-------------------------------------
  void Start()
  {
    MainMenuGroup.visible = true;

    cameraAnim.resetCameraPosition();
    hideArrowButtons();
    GuiCharacterName.instance.hide();

    Invoke("init", 1.0f);
  }

  //-------------------------------------
  private void init()
  {
    // A value other than NONE routes to that character's win screen instead of the intro or the
    // level grid.
    this.characterJustWon = PlayerSession.GetCharacterJustWon();
    if (this.characterJustWon != NONE)
    {
      if(PlayerSession.characterPrg[0].r2d2Progress == 1 &&
	 PlayerSession.characterPrg[1].r2d2Progress == 1 &&
	 PlayerSession.characterPrg[2].r2d2Progress == 1 &&
	 PlayerSession.characterPrg[3].r2d2Progress == 1) 
      {
	gameJustWon = true;
      }
      else
      {
	gameJustWon = false;
      }

	// Maps the character code to its win section; for example, Characters.ANAKIN gives ANAKIN_WIN.
	switch (characterJustWon)
	{
		case Characters.OBIWAN:
		currentSection = OBIWAN_WIN;
		break;
		
		case Characters.ANAKIN:
		currentSection = ANAKIN_WIN;
		break;

		case Characters.ASAJJ:
		currentSection = ASAJJ_WIN;
		break;

		case Characters.DOOKU:
		currentSection = DOOKU_WIN;
		break;
	}

      // The camera starts moving now, and showSection runs one second before introAnimDuration has
      // elapsed.
      cameraAnim.goToSection(currentSection);
      IntervalEx.SetInterval(cameraAnim.introAnimDuration - 1, showSection, currentSection);
      // Turns off the character selection manager's own hotspot flag, which is separate from this
      // class's hotspotsEnabled.
      GuiCharSelManager.instance.hotspotsEnabled = false;
      SoundManager.PlayMusic(SndId.SND_SPLASH);      
    }
    else 
    {
      GameObject sceneMasterGO = GameObject.Find("SceneMaster");
      if(sceneMasterGO != null) 
      {
	SceneMasterFG sceneMaster = sceneMasterGO.GetComponent(typeof(SceneMasterFG)) as SceneMasterFG;
	// SceneMasterFG chooses between the intro to character selection and going straight to the
	// level grid.
	if(sceneMaster.GetLobbyStartSection() == SceneMasterFG.StartLobbyOn.CHAR_SEL) 
	{
	  goToSection(INTRO);
	}
	else  //start in level select
	{
	  // Going straight to the grid skips character selection, so the saved character is placed and
	  // the buttons are enabled here; setSection then shows the grid without hiding a previous
	  // section or running a transition.
	  GuiCharSelManager.instance.placeCharacterOnSelectionArea(PlayerSession.selectedCharacter);
	  GuiCharSelManager.instance.hideLights();
	  enableButtons();
	  setSection(LEVEL_SELECTION_GRID);
	}
      }
      else
      {
	// Without a SceneMaster object the menu starts at the intro.
	goToSection(INTRO);
      }		
      
      SoundManager.FadeInMusic(SndId.SND_LOBBY_LOOP, 2.0f);
    }
  }

  //-------------------------------------
  public void colorizeObjects()
  {
    // Applies the selected character's team to both screens and both holographic boards.
    profileScreenColor.setTeamColor(PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter));
    optionsScreenColor.setTeamColor(PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter));

    HolographicBoard1.setSide(PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter));
    HolographicBoard2.setSide(PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter));
  }

  //-------------------------------------
  void Update()
  {
    // Each hotspot is polled for its latest left-button event; only MouseUp navigates, and only
    // the level grid hotspot changes the projected light tint on hover.
    if (hotspotsEnabled)
    {
      GuiEvent guiEvent = Picker3D.GetLastEvent((int) MouseButton.LEFT, LevelGridHotspot);
      if (guiEvent != null) 
      {
	switch (guiEvent.type) 
	{
	  case MouseInteraction.MouseOver:
	  case MouseInteraction.DragOver:
	    ProyectedLight.renderer.material.SetColor("_TintColor", ProyLightOverColor);
	    break;
	  
	  case MouseInteraction.MouseOut:
	  case MouseInteraction.DragOut:
	    ProyectedLight.renderer.material.SetColor("_TintColor", ProyLightColor);
	    break;
    
	  case MouseInteraction.MouseUp:
	    ProyectedLight.renderer.material.SetColor("_TintColor", ProyLightColor);
	    goToSection(GuiMainMenuManager.LEVEL_SELECTION_GRID);
	    break;
	}
      }
      
      guiEvent = Picker3D.GetLastEvent((int) MouseButton.LEFT, ProfileHotspot);
      if (guiEvent != null) 
      {
	switch (guiEvent.type) 
	{
	  case MouseInteraction.MouseOver:
	  case MouseInteraction.DragOver:
	    break;
	  
	  case MouseInteraction.MouseOut:
	  case MouseInteraction.DragOut:
	    break;
    
	  case MouseInteraction.MouseUp:
	    goToSection(GuiMainMenuManager.PROFILE_ZOOMED);
	    break;
	}
      }
      
      guiEvent = Picker3D.GetLastEvent((int) MouseButton.LEFT, OptionsHotspot);
      if (guiEvent != null) 
      {
	switch (guiEvent.type) 
	{
	  case MouseInteraction.MouseOver:
	  case MouseInteraction.DragOver:
	    break;
	  
	  case MouseInteraction.MouseOut:
	  case MouseInteraction.DragOut:
	    break;
    
	  case MouseInteraction.MouseUp:
	    goToSection(GuiMainMenuManager.OPTIONS_ZOOMED);
	    break;
	}
      }
    }
  }

  //----------------------------------
  private	void backArrowButtonHandle(System.Object sender, MouseEventArgs args)
  {
    // Hover recolors the arrow; on release the arrow disables itself and returns to defaultColor
    // before stepping back, and the tempDisableButtons call inside prevSection re-enables both
    // arrows after its delay.
    switch (args.Type)
    {
      case MouseInteraction.MouseOver:
      case MouseInteraction.DragOver:
	backArrowButton.color = overColor;
	break;

      case MouseInteraction.MouseOut:
      case MouseInteraction.DragOut:
	backArrowButton.color = defaultColor;
	break;
    
      case MouseInteraction.MouseUp:
	SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_PAN_LEFT_RITE);
	backArrowButton.MouseEnabled = false;
	backArrowButton.color = defaultColor;
	prevSection();
	break;
    }
  }

  //----------------------------------
  private	void forwardArrowButtonHandle(System.Object sender, MouseEventArgs args)
  {
    // Same handling as the back arrow, but it steps forward through nextSection.
    switch (args.Type)
    {
      case MouseInteraction.MouseOver:
      case MouseInteraction.DragOver:
	forwardArrowButton.color = overColor;
	break;

      case MouseInteraction.MouseOut:
      case MouseInteraction.DragOut:
	forwardArrowButton.color = defaultColor;
	break;
    
      case MouseInteraction.MouseUp:
	SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_PAN_LEFT_RITE);
	forwardArrowButton.MouseEnabled = false;
	forwardArrowButton.color = defaultColor;
	nextSection();
	break;
    }
  }

  //-------------------------------------
  private void prevSection()
  {
    // With a login, stepping back from index 3 (OPTIONS) lands on PROFILE and locks the buttons
    // for 1.5 seconds instead of the default 0.6.
    if (loggedIn && currentCycleSection == 3)
    {
      tempDisableButtons(1.5f);
    }
    else
    {
      tempDisableButtons();
    }

    // Wraps around: from index 0, or from NONE (-1) before any cycle section has been shown,
    // stepping back goes to the last entry, OPTIONS.
    if (currentCycleSection <= 0)
    {
      currentCycleSection = sectionsCycle.Length - 1;
    }
    else
    {
      currentCycleSection--;
    }
    goToSection(sectionsCycle[currentCycleSection]);
  }

  //-------------------------------------
  public void nextSection()
  {
    // With a login, stepping forward from index 1 (LEVEL_SELECTION) lands on PROFILE and gets the
    // same 1.5 second lock.
    if (loggedIn && currentCycleSection == 1)
    {
      tempDisableButtons(1.5f);
    }
    else
    {
      tempDisableButtons();
    }

    // Wraps from the last entry to index 0, CHARACTER_PROFILE; from NONE (-1) the increment also
    // gives 0.
    if (currentCycleSection >= sectionsCycle.Length - 1)
    {
      currentCycleSection = 0;
    }
    else
    {
      currentCycleSection++;
    }
    goToSection(sectionsCycle[currentCycleSection]);
  }

  //-------------------------------------
  public static void setSection(int section)
  {
    // Jumps to a section without clearing intervals, hiding the current section or updating
    // previousSection, and calls cameraAnim.setSection rather than cameraAnim.goToSection.
    instance.currentSection = section;
    instance.showSection(section);
    instance.cameraAnim.setSection(section);
  }

  //-------------------------------------
  public void 	goToSection(System.Object sender, int section)
  {
    // Overload with the (sender, int) shape of the callbacks passed to IntervalEx.SetInterval; it
    // forwards to goToSection(int).
    goToSection(section);
  }

  //-------------------------------------
  public void 	goToSection(int section)
  {
    // Set when a pair-specific block schedules its own camera move and show; otherwise both run
    // immediately at the end.
    bool	specialSection = false;

    // Pending IntervalEx calls from an earlier transition are cleared first, so a late showSection
    // cannot reveal the old target.
    IntervalEx.ClearAll();
    previousSection = currentSection;
    currentSection = section;

    if (currentSection != GuiMainMenuManager.CHARACTER_PROFILE)
    {
      comingFromProfileButton = false;
    }

    // Coming from NONE or SPACE there is nothing to hide and no pair-specific timing, so the
    // camera move and the show run at once.
    if (previousSection != NONE && previousSection != SPACE)
    {
      hideSection(previousSection);

      // Each block below matches one (previous, current) pair and schedules the camera move and
      // the show separately; for example, going from the grid back to level selection moves the
      // camera at 0.5 seconds and shows at 1.0 seconds.
      if (previousSection == LEVEL_SELECTION_GRID && currentSection == LEVEL_SELECTION)
      {
	specialSection = true;
      	IntervalEx.SetInterval(0.5f, cameraAnim.goToSection, section);
	IntervalEx.SetInterval(1.0f, showSection, section);
      }

      // Entering the grid from level selection starts the camera at once and shows the grid one
      // second before animDuration ends; the grid hotspot is disabled immediately so it has no
      // clickable area during the move.
      if (previousSection == LEVEL_SELECTION && currentSection == LEVEL_SELECTION_GRID)
      {
	specialSection = true;
      	IntervalEx.SetInterval(0.0f, cameraAnim.goToSection, section);
	disableHotspot(LevelGridHotspot);
	IntervalEx.SetInterval(cameraAnim.animDuration - 1.0f, showSection, section);
      }

      if (previousSection == LEVEL_SELECTED && currentSection == LEVEL_SELECTION_GRID)
      {
	specialSection = true;
      	IntervalEx.SetInterval(0.0f, cameraAnim.goToSection, section);
      	IntervalEx.SetInterval(0.6f, showSection, section);
      }

      // Returning from a zoomed screen to its menu starts the camera one second after the zoomed
      // screen's Hide was called and shows the menu half a second later.
      if (previousSection == PROFILE_ZOOMED && currentSection == PROFILE)
      {
	specialSection = true;
      	IntervalEx.SetInterval(1.0f, cameraAnim.goToSection, section);
      	IntervalEx.SetInterval(1.5f, showSection, section);
      }

      if (previousSection == OPTIONS_ZOOMED && currentSection == OPTIONS)
      {
	specialSection = true;
      	IntervalEx.SetInterval(1.0f, cameraAnim.goToSection, section);
      	IntervalEx.SetInterval(1.5f, showSection, section);
      }

      // From a selected level to the character profile, the level is hidden first, then the camera
      // moves at 0.5 seconds and the profile shows at 1.0 seconds.
      if (previousSection == LEVEL_SELECTED && currentSection == CHARACTER_PROFILE)
      {
	specialSection = true;
	
	GuiLevelSelected.instance.hideLevel();
	IntervalEx.SetInterval(0.5f, cameraAnim.goToSection, section);
	IntervalEx.SetInterval(1.0f, showSection, section);
      }

      if (previousSection == LEVEL_SELECTION_GRID && currentSection == CHARACTER_PROFILE)
      {
	specialSection = true;

	IntervalEx.SetInterval(0.5f, cameraAnim.goToSection, section);
	IntervalEx.SetInterval(1.0f, showSection, section);
      }

      if (previousSection == CHARACTER_PROFILE && currentSection == LEVEL_SELECTION_GRID)
      {
	specialSection = true;

	IntervalEx.SetInterval(0.0f, cameraAnim.goToSection, section);
	IntervalEx.SetInterval(1.0f, showSection, section);
      }

      // This move goes through two camera steps, with codes 100 and then 101, half a second apart,
      // before showing OPTIONS at 1.0 seconds.
      if (previousSection == LEVEL_SELECTION && currentSection == OPTIONS)
      {
	specialSection = true;

	IntervalEx.SetInterval(0.0f, cameraAnim.goToSection, 100);
	IntervalEx.SetInterval(0.5f, cameraAnim.goToSection, 101);
	IntervalEx.SetInterval(1.0f, showSection, section);
      }

      // The reverse move uses codes 100 and then 102.
      if (previousSection == OPTIONS && currentSection == LEVEL_SELECTION)
      {
	specialSection = true;

	IntervalEx.SetInterval(0.0f, cameraAnim.goToSection, 100);
	IntervalEx.SetInterval(0.5f, cameraAnim.goToSection, 102);
	IntervalEx.SetInterval(1.0f, showSection, section);
      }

      // After a win screen, the camera returns to the intro position at once, character selection
      // shows after 2 seconds, and comeFromColor on the winner's slot reverses the goToColor run
      // by showSection.
      if (previousSection == OBIWAN_WIN && currentSection == CHARACTER_SELECTION)
      {
	specialSection = true;

	cameraAnim.goToSection(INTRO);
	IntervalEx.SetInterval(2.0f, showSection, section);
	
	GuiCharSelManager.instance.slotObiwan.comeFromColor();
      }

      if (previousSection == ANAKIN_WIN && currentSection == CHARACTER_SELECTION)
      {
	specialSection = true;

	cameraAnim.goToSection(INTRO);
	IntervalEx.SetInterval(2.0f, showSection, section);
	
	GuiCharSelManager.instance.slotAnakin.comeFromColor();
      }

      if (previousSection == ASAJJ_WIN && currentSection == CHARACTER_SELECTION)
      {
	specialSection = true;
	
	cameraAnim.goToSection(INTRO);
	IntervalEx.SetInterval(2.0f, showSection, section);
	GuiCharSelManager.instance.slotAsajj.comeFromColor();
      }

      if (previousSection == DOOKU_WIN && currentSection == CHARACTER_SELECTION)
      {
	specialSection = true;
	
	cameraAnim.goToSection(INTRO);
	IntervalEx.SetInterval(2.0f, showSection, section);
	GuiCharSelManager.instance.slotDooku.comeFromColor();
      }

      // GAME_WIN matches from any previous section and also switches hotspot polling off until
      // enableButtons runs.
      if (currentSection == GAME_WIN)
      {
	specialSection = true;
	
	cameraAnim.goToSection(section);
	IntervalEx.SetInterval(3.0f, showSection, section);
	
	hotspotsEnabled = false;
      }

      // Entering PROFILE or OPTIONS disables its hotspot, and showSection enables it again, so
      // during a delayed show from the zoomed screen the hotspot stays inactive until the menu
      // appears.
      if (currentSection == PROFILE)
      {
	disableHotspot(ProfileHotspot);
      }

      if (currentSection == OPTIONS)
      {
	disableHotspot(OptionsHotspot);
      }
    }

    if (!specialSection)
    {
        cameraAnim.goToSection(section);
      	showSection(section);
    }
  }

  //-------------------------------------
  public void   hideSection(int section)
  {
    previousSection = section;
    // Hides the GUI for the given section; leaving the character profile or a zoomed screen also
    // re-enables the hotspot that was disabled on entry.
    switch (section)
    {
      //Character Selection -----
      case  CHARACTER_SELECTION:
	GuiCharSelManager.instance.Hide();
	break;

      //Character Profile -----
      case  CHARACTER_PROFILE:
	GuiCharProfile.instance.Hide();
	enableHotspot(GuiMainMenuManager.instance.LevelGridHotspot);
	break;

      //Level Selection -----
      case LEVEL_SELECTION:
	MenuLevelSelection.Hide();
	break;

      //Level Selection Grid -----
      case  LEVEL_SELECTION_GRID:
	// Stops the grid manager's pending Invoke calls before hiding, so none of them fires after the
	// grid is hidden.
	GuiLevelGridManager.instance.CancelInvoke();
	GuiLevelGridManager.instance.Hide();
	break;

      //Level Selection Grid Zoomed -----
      case  LEVEL_SELECTED:
	GuiLevelSelected.instance.Hide();
	break;

      //Profile -----
      case  PROFILE:
	// MenuProfile is hidden only with a login, the only case in which PROFILE is in the cycle.
	if (loggedIn)
	{
	  MenuProfile.Hide();
	}
	break;

      //Profile Zoomed -----
      case  PROFILE_ZOOMED:
	GuiProfileManager.instance.Hide();
	enableHotspot(GuiMainMenuManager.instance.ProfileHotspot);
	break;

      //Options -----
      case  OPTIONS:
	MenuOptions.Hide();
	break;

      //Options Zoomed -----
      case  OPTIONS_ZOOMED:
	GuiOptionsManager.instance.Hide();
	enableHotspot(GuiMainMenuManager.instance.OptionsHotspot);
	break;
    }
  }

  //-------------------------------------
  public void   showSection(System.Object sender, int section)
  {
    showSection(section);
  }

  //-------------------------------------
  public void   showSection(int section)
  {
    // Any visible tooltip is hidden on every section change.
    GuiTooltip.instance.hideTooltip();

    switch (section)
    {
      //Intro Space -----
      case  SPACE:
	// SPACE moves the camera itself and shows the level loading preloader after 4 seconds.
	hideArrowButtons();
	GuiCharacterName.instance.hide();
	cameraAnim.goToSection(SPACE);
	IntervalEx.SetInterval(4.0f, onLevelLoadingShown);
	break;
	
      //Intro -----
      case  INTRO:
	hideArrowButtons();
	// INTRO is not a resting section: currentSection becomes CHARACTER_SELECTION, and the
	// selection GUI appears one second before introAnimDuration ends.
	currentSection = CHARACTER_SELECTION;
	IntervalEx.SetInterval(cameraAnim.introAnimDuration - 1, GuiCharSelManager.instance.Show);
	break;

      //Character Selection -----
      case  CHARACTER_SELECTION:
	hideArrowButtons();
	GuiCharSelManager.instance.showLights();
	GuiCharSelManager.instance.deselectCharacter();
	IntervalEx.SetInterval(0.5f, GuiCharSelManager.instance.Show);
	break;

      //Character Profile -----
      case  CHARACTER_PROFILE:
	GuiCharacterName.instance.hide();
	disableHotspot(LevelGridHotspot);
	// currentCycleSection is set per section so the arrows step from the right index: 0 for the
	// character profile, 1 for the level screens, 2 for the profile, and 3 for options with a
	// login or 2 without.
	currentCycleSection = 0;
	if (selectedCaharcterOnce)
	{
	  showArrowButtons();
	}
	GuiCharProfile.instance.showLights();
	IntervalEx.SetInterval(0.25f, GuiCharProfile.instance.Show);
	break;

      //Level Selection -----
      case  LEVEL_SELECTION:
	GuiCharacterName.instance.show();	
	currentCycleSection = 1;
	// The level grid hotspot is enabled only on LEVEL_SELECTION; the grid and the character
	// profile disable it.
	enableHotspot(LevelGridHotspot);
	showArrowButtons();
	MenuLevelSelection.Show();
	break;

      //Level Selection Grid -----
      case  LEVEL_SELECTION_GRID:
	GuiCharacterName.instance.show();	
	currentCycleSection = 1;
	disableHotspot(LevelGridHotspot);
	hideArrowButtons();
	GuiLevelGridManager.instance.Show();
	break;

      //Level Selection Grid Zoomed -----
      case  LEVEL_SELECTED:
	GuiCharacterName.instance.show();	
	currentCycleSection = 1;
	hideArrowButtons();
	GuiLevelGridManager.instance.hideContents();
	IntervalEx.SetInterval(0.5f, GuiLevelSelected.instance.Show);
	break;

      //Profile -----
      case  PROFILE:
	GuiCharacterName.instance.show();	
	currentCycleSection = 2;
	enableHotspot(ProfileHotspot);
	showArrowButtons();
	MenuProfile.Show();
	break;

      //Profile Zoomed -----
      case  PROFILE_ZOOMED:
	GuiCharacterName.instance.hide();	
	currentCycleSection = 2;
	disableHotspot(ProfileHotspot);
	hideArrowButtons();
	// The zoomed profile and options managers show one second before animDuration ends.
	IntervalEx.SetInterval(cameraAnim.animDuration - 1, GuiProfileManager.instance.Show);
	break;

      //Options -----
      case  OPTIONS:
	if (loggedIn)
	{
	  currentCycleSection = 3;
	}
	else 
	{
	  currentCycleSection = 2;
	}
	GuiCharacterName.instance.show();	
	enableHotspot(OptionsHotspot);
	showArrowButtons();
	MenuOptions.Show();
	break;

      //Options Zoomed -----
      case  OPTIONS_ZOOMED:
	GuiCharacterName.instance.hide();	

	if (loggedIn)
	{
	  currentCycleSection = 3;
	}
	else 
	{
	  currentCycleSection = 2;
	}

	disableHotspot(OptionsHotspot);
	hideArrowButtons();
	IntervalEx.SetInterval(cameraAnim.animDuration - 1, GuiOptionsManager.instance.Show);
	break;

      //Obiwan win -----
      case OBIWAN_WIN:
	GuiCharacterName.instance.hide();	
	hideArrowButtons();
	// Each win section runs goToColor on the winner's slot in the selection manager; leaving for
	// character selection undoes it with comeFromColor.
	GuiCharSelManager.instance.slotObiwan.goToColor();
	GuiCharacterWin.instance.Show();
	break;
      
      //Anakin win -----
      case ANAKIN_WIN:
	GuiCharacterName.instance.hide();	
	hideArrowButtons();
	GuiCharSelManager.instance.slotAnakin.goToColor();
	GuiCharacterWin.instance.Show();
	break;

      //Asajj win -----
      case ASAJJ_WIN:
	GuiCharacterName.instance.hide();	
	hideArrowButtons();
	GuiCharSelManager.instance.slotAsajj.goToColor();
	GuiCharacterWin.instance.Show();
	break;

      //Dooku win -----
      case DOOKU_WIN:
	GuiCharacterName.instance.hide();	
	hideArrowButtons();
	GuiCharSelManager.instance.slotDooku.goToColor();
	GuiCharacterWin.instance.Show();
	break;

      //Game win -----
      case GAME_WIN:
	GuiGameWin.instance.Show();
	break;
    }
  }

  //-------------------------------------
  private void tempDisableButtons()
  {
    // Default lock of 0.6 seconds after an arrow step.
    tempDisableButtons(0.6f);
  }

  //-------------------------------------
  private void tempDisableButtons(float duration)
  {
    // Locks both arrows and the hotspots, then Invoke re-enables all three after duration seconds;
    // a second call adds another Invoke rather than replacing the first one.
    backArrowButton.MouseEnabled = false;
    forwardArrowButton.MouseEnabled = false;
	hotspotsEnabled = false;
	    
      Invoke("enableButtons", duration);
  }

  //-------------------------------------
  public void disableButtons()
  {
    backArrowButton.MouseEnabled = false;
    forwardArrowButton.MouseEnabled = false;
    hotspotsEnabled = false;
  }

  //-------------------------------------
  public void enableButtons()
  {
    backArrowButton.MouseEnabled = true;
    forwardArrowButton.MouseEnabled = true;
    hotspotsEnabled = true;
  }

  //-------------------------------------
  private void hideArrowButtons()
  {
    backArrowButton.visible = false;
    forwardArrowButton.visible = false;
  }

  //-------------------------------------
  private void showArrowButtons()
  {
    backArrowButton.visible = true;
    forwardArrowButton.visible = true;
  }

 //-------------------------------------
 private void onLevelLoadingShown(System.Object sender, int num)
 {
   // selectedMission is reduced by one before it reaches the preloader, so mission 1 is passed as
   // 0.
   SceneMasterFG.ShowLoadLevelPreloader(GuiLevelSelected.selectedMission-1);
 }

  //----------------------------------
  private void enableHotspot(GameObject go)
  {
    // Hotspots are turned off by shrinking their BoxCollider to zero size and turned on by setting
    // a unit size, so the collider must be a BoxCollider and any other authored size is replaced
    // by 1 x 1 x 1.
    BoxCollider boxCollider = (BoxCollider)go.collider;  
    boxCollider.size = new Vector3(1, 1, 1);
  }

  //----------------------------------
  private void disableHotspot(GameObject go)
  {
    BoxCollider boxCollider = (BoxCollider)go.collider;  
    boxCollider.size = new Vector3(0, 0, 0);
  }
  
  //----------------------------------
  public static int GetCurrentSection() 
  {
     // Throws a NullReferenceException if no instance has run Awake yet.
     return GuiMainMenuManager.instance.currentSection;
  }
}
