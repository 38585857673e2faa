/*
 * Runs the level grid screen. It gathers the GridLevel children, fills them and the global labels
 * from Grid and the player's progress, animates the levels and shadows in and out, and turns
 * clicks on level hotspots into level selection. Show refreshes the data, makes the screen
 * visible, re-enables input and plays the entry sequence. Hide closes the hotspots and plays the
 * exit sequence, with Invoke delays of 0.5 s and 0.75 s ordering the steps. hotspotsEnabled is the
 * shared gate: Update handles picked level events only while it is true, and disableButtons, Hide
 * and a level selection each clear it.
 */
using System;
using UnityEngine;

public class GuiLevelGridManager : MonoBehaviour
{
	/// <summary>
	/// These are the GUI depths given to a level's container while it is hovered and the rest of
	/// the time.
	/// </summary>
	private const int shownGuiDepth = 0;
	private const int hiddenGuiDepth = 10;
	
	public GameObject LevelContainer;
	public AnimGridLevelShadows AnimGridLevelShadows;
	public GuiSpecialButton BackButton;
	public GuiSpecialButtonExt HelpButton;
	public AnimColorFromTo HelpIndicatorAnim;
	public GuiLabel DsGlobalScore;
	public GuiLabel LsGlobalScore;
	public GuiLabel DsGlobalPerc;
	public GuiLabel LsGlobalPerc;
	public GuiLabel RoundHours;
	public GuiLabel RoundMins;
	public GuiLabel RoundDays;
	public AnimColorFromTo ContentsAnim;

	private GuiObject DsGlobalScoreGroup;
	private GuiObject LsGlobalScoreGroup;
	private GuiObject DsGlobalPercGroup;
	private GuiObject LsGlobalPercGroup;
	private GuiObject TimeGroup;

	private GuiObject obj;
	
	public GridLevel[] GridLevels;
	
	private bool hotspotsEnabled = false;
	
	public static GuiLevelGridManager instance;
	
	private float _accumTime;
	
	private BackEnd _be;
	
	void Awake()
	{
		instance = this;
		_accumTime = 0.0f;
		// BackEnd is found by object name. Start and forceRefreshGrid read _be.IsLoggedIn, so it
		// must be found.
		GameObject beObj = GameObject.Find("BackEnd");
		if (beObj != null)
			_be = beObj.GetComponent(typeof(BackEnd)) as BackEnd;
	}
	
	/// <summary>
	/// Each of the five tooltip handlers shows a localized string on hover and hides the tooltip on
	/// out. Start attaches them to the labels' parent groups.
	/// </summary>
	void DsGlobalScoreHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.DS_GLOBAL_SCORE));
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				GuiTooltip.instance.hideTooltip();
				break;		
		}		
	}

	void DsGlobalPercHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.DS_GLOBAL_PERC));
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				GuiTooltip.instance.hideTooltip();
				break;			
		}
	}
	
	void LsGlobalScoreHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.LS_GLOBAL_SCORE));
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				GuiTooltip.instance.hideTooltip();
				break;		
		}		
	}

	void LsGlobalPercHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.LS_GLOBAL_PERC));
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				GuiTooltip.instance.hideTooltip();
				break;			
		}
	}
	
	void TimeGroupHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.ROUND_TIME));
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				GuiTooltip.instance.hideTooltip();
				break;			
		}		
	}

	// Use this for initialization
	void Start () 
	{
		obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		obj.visible = false;
				
		// a) get all the levels of the GO
		Component[] temp = LevelContainer.GetComponentsInChildren(typeof(GridLevel));
		GridLevels = new GridLevel[temp.Length];
		
		int len = temp.Length;
		int pos;
		for(int i=0; i < len; i++)
		{
			// For a child named Level3, the index is 2 and the levelID is 3. The array is
			// zero-based, while levelID is one-based.
			pos = Convert.ToInt32(temp[i].name.Substring(5)) - 1;			
			GridLevels[pos] = temp[i] as GridLevel;
			GridLevels[pos].levelID = pos + 1;
			
			GuiObjectContainer container = GridLevels[pos].gameObject.GetComponent(typeof(GuiObjectContainer)) as GuiObjectContainer;
			// Every level starts at the non-hovered depth and deactivated. setLevelsVisible shows
			// the levels later.
			container.depth = hiddenGuiDepth;
			
			GridLevels[pos].transform.gameObject.SetActiveRecursively(false);
		}
		
		// This needs GridLevels filled first, because it writes into each level.
		forceRefreshGrid();
		
		BackButton.MouseEvent += new MouseEventHandler(BackButtonHandle);
		HelpButton.MouseEvent += new MouseEventHandler(HelpButtonHandle);

		DsGlobalScoreGroup = DsGlobalScore.Parent;
		LsGlobalScoreGroup = LsGlobalScore.Parent;
		DsGlobalPercGroup = DsGlobalPerc.Parent;
		LsGlobalPercGroup = LsGlobalPerc.Parent;
		// The time tooltip hangs on the grandparent of RoundHours, so it covers the whole group of
		// time labels.
		TimeGroup = RoundHours.Parent.Parent;
		
		DsGlobalScoreGroup.MouseEvent += new MouseEventHandler(DsGlobalScoreHandle);
		DsGlobalPercGroup.MouseEvent += new MouseEventHandler(DsGlobalPercHandle);
		LsGlobalScoreGroup.MouseEvent += new MouseEventHandler(LsGlobalScoreHandle);
		LsGlobalPercGroup.MouseEvent += new MouseEventHandler(LsGlobalPercHandle);
		TimeGroup.MouseEvent += new MouseEventHandler(TimeGroupHandle);
		
		// When not logged in, the side score and round info panels are deactivated, along with the
		// conquered-tip score pieces of levels 1–15. Paths that are not found are skipped.
		if(!_be.IsLoggedIn)
		{
			GameObject aux = GameObject.Find("GUI/GUILevelGrid/Contents/DarkSideScore");
			aux.SetActiveRecursively(false);
			
			aux = GameObject.Find("GUI/GUILevelGrid/Contents/LightSideScore");
			aux.SetActiveRecursively(false);
			
			aux = GameObject.Find("GUI/GUILevelGrid/Contents/RoundInfo");
			aux.SetActiveRecursively(false);
			
			for(int i=0;i<15;i++)
			{
				GameObject go = GameObject.Find(string.Format("GUI/GUILevelGrid/Contents/GridLevels/Level{0}/GuiContainer/LevelContainer/Tip/TipConquered/DarkSide", i+1));
				if (go != null)
					go.SetActiveRecursively(false);

				go = GameObject.Find(string.Format("GUI/GUILevelGrid/Contents/GridLevels/Level{0}/GuiContainer/LevelContainer/Tip/TipConquered/DsShade", i+1));
				if (go != null)
					go.SetActiveRecursively(false);
				
				go = GameObject.Find(string.Format("GUI/GUILevelGrid/Contents/GridLevels/Level{0}/GuiContainer/LevelContainer/Tip/TipConquered/LightScore", i+1));
				if (go != null)
					go.SetActiveRecursively(false);
				
				go = GameObject.Find(string.Format("GUI/GUILevelGrid/Contents/GridLevels/Level{0}/GuiContainer/LevelContainer/Tip/TipConquered/LsShade", i+1));
				if (go != null)
					go.SetActiveRecursively(false);
			}
		}
	}
	
	void BackButtonHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				BackButton.playOverAnim();
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				BackButton.playOutAnim();
				break;
			case MouseInteraction.MouseUp:
				// Cancels every pending Invoke on this component, such as hideHelpArrow or a
				// delayed showGui, before leaving for level selection.
				CancelInvoke();
				BackButton.playOutAnim();
				BackButton.MouseEnabled = false;
				GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.LEVEL_SELECTION);
				break;		
		}		
	}
	
	void HelpButtonHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				HelpButton.playOverAnim();
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				HelpButton.playOutAnim();
				break;
			case MouseInteraction.MouseUp:
				// Input stays off until GuiHelpPopup's onPopupGone calls enableButtons.
				disableButtons();
				GuiCharacterName.instance.hide();
				GuiHelpPopup.instance.showPopup();
				break;		
		}		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Timers and hotspots run only while the grid section is current.
		if(GuiMainMenuManager.GetCurrentSection() == GuiMainMenuManager.LEVEL_SELECTION_GRID) //level grid selection
		{
			_accumTime += Time.deltaTime;
			// The timer labels refresh about once a second. The accumulator is reset to zero, not
			// reduced by one, so any overshoot is dropped: 1.02 s becomes 0, not 0.02.
			if (_accumTime >= 1.0f)
			{
				Grid.UpdateTimer();
				RoundDays.text  = Grid.GetLeftTimeInDays();
				RoundHours.text = Grid.GetLeftTimeHours();
				RoundMins.text  = Grid.GetLeftTimeMins();
				_accumTime = 0.0f;
			}

			if(hotspotsEnabled)
			{
				GuiEvent guiEvent = Picker3D.GetLastEvent(27);
				if(guiEvent != null)
				{
					GridLevel level = guiEvent.go.transform.parent.GetComponent(typeof(GridLevel)) as GridLevel;
					// The picked object's parent must carry a GridLevel. Otherwise this frame's
					// event is dropped by returning from Update.
					if(level == null)
					{
						return;
					}
						
					GuiObjectContainer container = guiEvent.go.transform.parent.GetComponent(typeof(GuiObjectContainer)) as GuiObjectContainer;
					
					switch(guiEvent.type)
					{
						case MouseInteraction.MouseOver:
						case MouseInteraction.DragOver:
							level.playOver();
							// The hovered level's container takes the hovered depth until the
							// pointer leaves.
							container.depth = shownGuiDepth;
							break;
						case MouseInteraction.MouseOut:
						case MouseInteraction.DragOut:
							level.playOut();
							container.depth = hiddenGuiDepth;
							break;
						case MouseInteraction.MouseUp:
							// Only available levels respond to a click, and any other click leaves
							// the hotspots on. A valid pick closes the hotspots first, so no
							// second selection can follow.
							if(level.levelStatus == (int)LevelStatus.AVAILABLE)
							{
								SoundManager.PlaySound(SndId.SND_GALAXY_MISSION_SELECT);
								
								level.playOut();
								hotspotsEnabled = false;
								selectLevel(level.levelID);
							}
							break;
					}
				}
			}
		}
	}
		
	public void refreshGrid()
	{
		forceRefreshGrid();
	}
	
	public void forceRefreshGrid()
	{		
		LsGlobalScore.text = Grid.GetTotalLightSideScore().ToString();
		DsGlobalScore.text = Grid.GetTotalDarkSideScore().ToString();
		
		LsGlobalPerc.text  = Grid.GetTotalLightSidePerc().ToString()  + "%";
		DsGlobalPerc.text  = Grid.GetTotalDarkSidePerc().ToString()   + "%";
		
		RoundDays.text  = Grid.GetLeftTimeInDays();
		RoundHours.text = Grid.GetLeftTimeHours();
		RoundMins.text  = Grid.GetLeftTimeMins();
		
		// Per-level data is filled only when a character is selected. Grid and levelProgress take
		// the zero-based index i, while LevelUnLockRules takes the one-based i+1. levelProgress
		// needs at least as many entries as there are levels.
		if(PlayerSession.selectedCharacter != -1)
		{
			int len = GridLevels.Length;
			for(int i=0; i < len; i++)
			{
				GridLevels[i].scoreLightSide = Grid.GetLightSideScoreForLevel(i);
				GridLevels[i].scoreDarkSide = Grid.GetDarkSideScoreForLevel(i);
				
				AchievementType aType = PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[i].GetAchievementType();
				GridLevels[i].setStatus((int)LevelUnLockRules.GetLevelStatus(i+1), (int)Grid.GetConquerorForLevel(i), aType, _be.IsLoggedIn);	
			}
		}
	}

	/// <summary>
	/// Re-enables input and re-applies the help indicator's start color, then schedules
	/// hideHelpArrow 3 s later.
	/// </summary>
	private void reset()
	{
		enableButtons();
		
		HelpIndicatorAnim.setColorFrom(HelpIndicatorAnim.name);
		Invoke("hideHelpArrow", 3);
	}
	
	public void enableButtons()
	{
		BackButton.MouseEnabled = true;
		HelpButton.MouseEnabled = true;
		hotspotsEnabled = true;
	}
	public void disableButtons()
	{
		BackButton.MouseEnabled = false;
		HelpButton.MouseEnabled = false;
		hotspotsEnabled = false;
	}

	private void hideHelpArrow()
	{
		HelpIndicatorAnim.goToColor(HelpIndicatorAnim.name);
	}
	
	/// <summary>
	/// This overload ignores both of its arguments.
	/// </summary>
	public void Show(System.Object sender, int num)
	{
		Show();
	}
	
	public void Show()
	{
		// The data is refreshed before the screen is made visible, so the first frame shows
		// current values.
		refreshGrid();
		
		obj.visible = true;
		
		reset();
		
		showContents();
	}
	
	void hideLevelGridGUI()
	{
	}
	
	public void Hide()
	{
		hotspotsEnabled = false;
		
		hideContents();
		
		Invoke("hideLevelGridGUI", 0.5f);
	}
		
	void OnHidden()
	{
		obj.visible = false;
	}
	
	/// <summary>
	/// Entry timeline: the levels move at once, the shadows and GUI fade in at 0.5 s, and the popup
	/// sound plays at 0.75 s.
	/// </summary>
	public void showContents()
	{
		showLevels();
		Invoke("showGui", 0.5f);
	}

	public void showGui()
	{
		ContentsAnim.goToColor(ContentsAnim.name);			
	}
	
	
	public void hideContents()
	{
		// Exit timeline: the shadows hide and the levels move back at once, the contents fade,
		// OnHidden hides the screen at 0.5 s, and onLevelsHidden makes the levels invisible at
		// 0.75 s.
		hideLevels();
		ContentsAnim.comeFromColor(ContentsAnim.name);
		Invoke("OnHidden", 0.5f);		
	}
	
	private void showLevels()
	{
		setLevelsVisible(true);
					
		int len = GridLevels.Length;
		for(int i=0;i<len;i++)
		{
			GridLevels[i].goToPosition();
		}
		
		Invoke("showLevelShadows", 0.5f);
		
		Invoke("onLevelsShown", 0.75f);
	}
	
	private void hideLevels()
	{
		hideLevelShadows();
		
		int len = GridLevels.Length;
		for(int i=0;i<len;i++)
		{
			GridLevels[i].comeFromPosition();
		}
		
		Invoke("onLevelsHidden", 0.75f);
	}

	private void showLevelShadows()
	{
		AnimGridLevelShadows.showShadows();
	}
	
	private void hideLevelShadows()
	{
		AnimGridLevelShadows.hideShadows();
	}
	
	private void onLevelsShown()
	{
		SoundManager.PlaySound(SndId.SND_GALAXY_POPUP);
	}

	private void onLevelsHidden()
	{
		setLevelsVisible(false);
	}
	
	private void setLevelsShown()
	{
		setLevelsVisible(true);
		
		int len = GridLevels.Length;
		for(int i=0;i<len;i++)
		{
			GridLevels[i].setPosition();
		}		
	}
	
	private void setLevelsVisible(bool visible)
	{
		int len = GridLevels.Length;
		for(int i=0;i<len;i++)
		{
			GridLevels[i].setVisible(visible);
		}		
	}
	
	private void selectLevel(int lvl)
	{
		// Stores the one-based level id for the selected-level screen, then switches to that
		// section.
		GuiLevelSelected.selectedMission = lvl;
		GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.LEVEL_SELECTED);
	}
	
}
