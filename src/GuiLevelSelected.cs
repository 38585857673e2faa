/*
 * Shows the detail panel for one mission picked from the level grid. Show makes the panel visible,
 * then reset fills it from PlayerSession for the selected character and the static
 * selectedMission. It then fades the contents in and schedules showLevel, which moves the matching
 * grid level into its selected pose after 0.5 s. Back cancels that pending showLevel or animates
 * the level back out, then returns to the level-selection grid section 0.5 s later. Start plays a
 * sound, cancels every pending Invoke and opens the SPACE section. The Invoke calls name methods
 * by string, so renaming those methods silently stops the delayed steps.
 */
using UnityEngine;
using System;

public class GuiLevelSelected : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake so other menu code can reach the panel; if several instances exist, the
	/// last one to wake wins.
	/// </summary>
	public static GuiLevelSelected instance;
	[HideInInspector]
	public GameObject LevelSelectedContainer;
	public GuiSpecialButton BackButton;
	public GuiSpecialButton StartButton;
	public GuiLabel DsPerc;
	public GuiLabel LsPerc;
	public GuiLabel MissionTitle;
	public GuiLabel MissionObjective;
	public GuiLabel MissionBrief;
	public GuiObjectiveImage MissionImage;
	public GuiTexture CharacterIcon;
	public GuiLabel CharacterName;
	public GuiLabel HighScore;
	public GuiGroup NoAchievement;
	public GuiGroup BronceAchievement;
	public GuiGroup SilverAchievement;
	public GuiGroup GoldAchievement;
	public Texture2D ObiwanIcon;
	public Texture2D AnakinIcon;
	public Texture2D AsajjIcon;
	public Texture2D DookuIcon;
	public AnimColorFromTo ContentsAnim;
	public GuiGroup darkSideScore;
	public GuiGroup lightSideScore;
	
	/// <summary>
	/// One-based mission number, and every lookup subtracts 1, so mission 3 reads index 2. It must
	/// hold a valid mission before Show or showLevel runs.
	/// </summary>
	public static int selectedMission = -1;
	/// <summary>
	/// The grid level last raised by showLevel; hideLevel sends this one back.
	/// </summary>
	public static GridLevel selectedGridLevel;

	/// <summary>
	/// The GuiObject on the same GameObject, whose visible flag shows or hides the whole panel.
	/// </summary>
	private GuiObject obj;
	
	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// Fetched in Start, while Show and Hide use it, so they need Start to have run first.
		obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		obj.visible = false;
		BackButton.MouseEvent += BackButtonHandle;
		StartButton.MouseEvent += StartButtonHandle;
		
		// The score groups are hidden only when a BackEnd object exists and reports no login;
		// without a BackEnd they keep their scene setting.
		GameObject backend = GameObject.Find("BackEnd");
		if(backend!=null)
		{
			BackEnd back = backend.GetComponent(typeof(BackEnd)) as BackEnd;
			if(!back.IsLoggedIn)
			{
				darkSideScore.visible=false;
				lightSideScore.visible=false;	
			}
		}			
	}
	
	void BackButtonHandle(object sender, MouseEventArgs args) {
		switch (args.Type) {
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			BackButton.playOverAnim();
			break;
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			BackButton.playOutAnim();
			break;
		// Disabling the button stops a second click from queuing another return; reset enables it
		// again on the next Show.
		case MouseInteraction.MouseUp:
			BackButton.MouseEnabled = false;
			// A grid level that has not been shown yet has nothing to animate back.
			if (IsInvoking("showLevel")) {
				CancelInvoke("showLevel");
			} else {
				hideLevel();
			}
			// Uses the same 0.5 s delay as the level and panel animations before switching to the
			// grid section.
			Invoke("onLevelHidden", 0.5f);
			break;
		}
	}
	
	void StartButtonHandle(object sender, MouseEventArgs args) {
		switch (args.Type) {
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			StartButton.playOverAnim();
			break;
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			StartButton.playOutAnim();
			break;
		case MouseInteraction.MouseUp:
			SoundManager.PlaySound(Vector3.up, SndId.SND_GALAXY_STARTGAME);
			// With no arguments this cancels every pending Invoke on this behaviour, including
			// showLevel, OnShown and onLevelHidden. None of them fire after leaving for the space
			// section.
			CancelInvoke();
			StartButton.MouseEnabled = false;
			GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.SPACE);
			break;
		}
	}
	
	/// <summary>
	/// Refills the panel for the current character and mission on every Show, and re-enables both
	/// buttons that the last click disabled.
	/// </summary>
	void reset() {
		BackButton.MouseEnabled = true;
		StartButton.MouseEnabled = true;
		colorizeGui();
		CharacterName.text = Characters.GetFirstName(PlayerSession.selectedCharacter);
		// Only indices 0 to 3 have icons; any other value keeps whatever texture was shown before.
		switch (PlayerSession.selectedCharacter) {
		case 0: CharacterIcon.texture = ObiwanIcon; break;
		case 1: CharacterIcon.texture = AnakinIcon; break;
		case 2: CharacterIcon.texture = AsajjIcon; break;
		case 3: CharacterIcon.texture = DookuIcon; break;
		}
		// Progress is stored per character, then per zero-based level.
		HighScore.text = PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[selectedMission-1].levelScore.ToString();
		
		// All four groups are hidden first so that only the one matching the achievement is shown.
		// A type outside the four cases leaves every group hidden.
		NoAchievement.visible = false;
		BronceAchievement.visible = false;
		SilverAchievement.visible = false;
		GoldAchievement.visible = false;
		
		switch (PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[selectedMission-1].GetAchievementType())
		 {
			case AchievementType.NONE: NoAchievement.visible = true; break;
			case AchievementType.BRONZE: BronceAchievement.visible = true; break;
			case AchievementType.SILVER: SilverAchievement.visible = true; break;
			case AchievementType.GOLD: GoldAchievement.visible = true; break;
		}
		
		// The grid scores are read with the same zero-based index and shown with a percent sign.
		DsPerc.text = Grid.GetDarkSideScoreForLevel(selectedMission-1).ToString() + "%";
		LsPerc.text = Grid.GetLightSideScoreForLevel(selectedMission-1).ToString() + "%";
		// For mission 4 this gives the localized MISSION string, a space, then "4".
		MissionTitle.text = Strings.Get(StringConsts.MISSION) + " " + selectedMission.ToString();
		MissionImage.setObjectiveImage(selectedMission);
		// Missions 1 to 15 use the light-side texts when the character's team is REPUBLIC and the
		// dark-side texts otherwise. Any other number leaves the previous objective and brief in
		// place.
		switch (selectedMission) {
		case 1:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT1);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT1);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK1);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK1);
			}
			break;
		case 2:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT2);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT2);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK2);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK2);
			}
			break;
		case 3:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT3);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT3);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK3);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK3);
			}
			break;
		case 4:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT4);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT4);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK4);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK4);
			}
			break;
		case 5:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT5);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT5);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK5);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK5);
			}
			break;
		case 6:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT6);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT6);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK6);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK6);
			}
			break;
		case 7:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT7);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT7);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK7);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK7);
			}
			break;
		case 8:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT8);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT8);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK8);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK8);
			}
			break;
		case 9:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT9);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT9);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK9);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK9);
			}
			break;
		case 10:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT10);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT10);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK10);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK10);
			}
			break;
		case 11:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT11);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT11);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK11);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK11);
			}
			break;
		case 12:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT12);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT12);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK12);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK12);
			}
			break;
		case 13:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT13);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT13);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK13);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK13);
			}
			break;
		case 14:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT14);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT14);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK14);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK14);
			}
			break;
		case 15:
			if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.REPUBLIC) {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_LIGHT15);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_LIGHT15);
			} else {
				MissionObjective.text = Strings.Get(StringConsts.MISSION_TITLE_DARK15);
				MissionBrief.text = Strings.Get(StringConsts.MISSION_BRIEF_DARK15);
			}
			break;
		}
	}
	
	void colorizeGui() {
		// BroadcastMessage calls setTeamColor with the team on every component of this GameObject
		// and its children. DontRequireReceiver keeps it from reporting an error where none
		// handles it.
		BroadcastMessage("setTeamColor", PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter), SendMessageOptions.DontRequireReceiver );
	}
	
	/// <summary>
	/// Matches an event signature of sender plus int; both arguments are ignored.
	/// </summary>
	public void Show(object sender, int num) {
		Show();
	}
	
	/// <summary>
	/// Order matters: the panel becomes visible, reset fills the labels before the fade-in starts,
	/// and the sound plays once the 0.5 s animation ends.
	/// </summary>
	public void Show() {
		obj.visible = true;
		reset();
		showContents();
		Invoke("OnShown", 0.5f);
	}
	
	/// <summary>
	/// Only the contents fade out and the panel is hidden after 0.5 s; the raised grid level is not
	/// touched here.
	/// </summary>
	public void Hide() {
		hideContents();
		Invoke("OnHidden", 0.5f);
	}
	
	void OnHidden() {
		obj.visible = false;
	}
	
	void OnShown() {
		SoundManager.PlaySound(SndId.SND_GALAXY_SHIPUP);
	}
	
	void showContents() {
		// Delayed so the grid level moves only after the contents begin fading in.
		// BackButtonHandle checks whether this call is still pending.
		Invoke("showLevel", 0.5f);
		// Animates the contents toward the color entry named after the animation component itself.
		ContentsAnim.goToColor(ContentsAnim.name);
	}
	
	void hideContents() {
		ContentsAnim.comeFromColor(ContentsAnim.name);
	}
	
	/// <summary>
	/// Mission 1 takes GridLevels[0]. The level is made visible, animated to its selected state and
	/// remembered for hideLevel.
	/// </summary>
	public void showLevel() {
		selectedGridLevel = GuiLevelGridManager.instance.GridLevels[selectedMission-1];
		selectedGridLevel.setVisible(true);
		selectedGridLevel.goToSelected();
	}
	
	public void hideLevel() {
		selectedGridLevel.comeFromSelected();
	}
	
	/// <summary>
	/// Invoked 0.5 s after Back, once the level has had time to animate back.
	/// </summary>
	void onLevelHidden() {
		GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.LEVEL_SELECTION_GRID);
	}
}
