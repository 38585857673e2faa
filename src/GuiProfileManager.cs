/*
 * Runs the player profile screen, which has a stats section and a leaderboard section switched by
 * two tab buttons, plus a back button. Show fills the stats labels from PlayerSession, fades the
 * background in, and fades the contents in half a second later. Hide reverses this through chained
 * Invoke calls that end by hiding the root GuiObject. Tab clicks go through swapSection, which
 * reads activeSection to know which section and button to release. The team colour reaches
 * setTeamColor by broadcast and must be set before reset paints the selected tab.
 */
using System;
using UnityEngine;

public class GuiProfileManager : MonoBehaviour
{
	/// <summary>
	/// Section ids used by swapSection and stored in activeSection; any other id falls back to the
	/// stats section.
	/// </summary>
	public const int STATS = 0;
	public const int LEADERBOARD = 1;
	
	/// <summary>
	/// Set in Awake, so it refers to the last instance to wake.
	/// </summary>
	public static GuiProfileManager instance;
		
	public AnimColorFromTo contentsAnim;
	public AnimColorFromTo backgroundAnim;
	
	public Color republicColor;
	public Color separatistColor;
	/// <summary>
	/// Colour of the active tab; only setTeamColor writes it, so reset must run colorizeGui before
	/// using it.
	/// </summary>
	Color selectedColor;
	
	public AnimPositionFromTo arrowAnim;
		
	public GuiObject StatsButton;
	public GuiObject LeaderboardButton;
	
	public Color overColor;
	public Color defaultColor;
	
	public GuiSpecialButton BackButton;

	public GuiObject StatsSection;
	
	public GuiObject LeaderboardSection;
	
	public GuiLabel UserName;
	
	public GuiLabel TotalScore;
	
	public GuiLabel GoldAchieves;
	public GuiLabel SilverAchieves;
	public GuiLabel BronceAchieves;
	
	public GuiObject GameProgressBar;
	
	/// <summary>
	/// Bar widths that setGameProgress produces for progress 0 and progress 1.
	/// </summary>
	public int minProgressWidth = 12;
	public int maxProgressWidth = 130;
	
	/// <summary>
	/// Section currently shown; swapSection reads it to pick what to hide, then overwrites it with
	/// the new section.
	/// </summary>
	int activeSection;
	
	GuiObject obj;
	
	void Awake()
	{
		instance = this;
		// The screen starts hidden until Show makes it visible.
		obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		obj.visible = false;
	}
	
	// Use this for initialization
	void Start () 
	{
		StatsButton.MouseEvent += StatsButtonHandle;
		LeaderboardButton.MouseEvent += LeaderboardButtonHandle;
		
		BackButton.MouseEvent += BackButtonHandle;
	}
	
	void StatsButtonHandle(object sender, MouseEventArgs args)
	{	
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			// The hover tint applies only while the tab is enabled, so the active (disabled) tab
			// keeps selectedColor.
			if(StatsButton.MouseEnabled)
			{	
				StatsButton.color = overColor;
			}
			break;
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			if(StatsButton.MouseEnabled)
			{	
				StatsButton.color = defaultColor;
			}
			break;
		case MouseInteraction.MouseUp:
			swapSection(STATS);
			// The arrow returns to its start position for the stats tab, while the leaderboard tab
			// uses goToPosition.
			arrowAnim.comeFromPosition(arrowAnim.name);
			break;
		}
	}
	
	void LeaderboardButtonHandle(object sender, MouseEventArgs args)
	{	
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			if(LeaderboardButton.MouseEnabled)
			{	
				LeaderboardButton.color = overColor;
			}
			break;
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			if(LeaderboardButton.MouseEnabled)
			{	
				LeaderboardButton.color = defaultColor;
			}
			break;
		case MouseInteraction.MouseUp:
			// Leaderboard state is reset before that section becomes visible.
			GuiLeaderboardManager.instance.reset();
			swapSection(LEADERBOARD);
			arrowAnim.goToPosition(arrowAnim.name);
			break;
		}
	}
	
	void BackButtonHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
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
			// Cancels any pending Invoke on this component, such as showContents, so a delayed
			// call cannot re-enable the back button or restart a fade after leaving.
			CancelInvoke();
			// Disabled at once so repeated clicks during the transition do nothing; only
			// showContents turns it back on.
			BackButton.MouseEnabled = false;
			GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.PROFILE);
			break;
		}
	}
	
	void reset()
	{
		// This must come first, because the broadcast reaches setTeamColor on this object, which
		// sets the selectedColor used just below.
		colorizeGui();
		
		activeSection = STATS;
		
		StatsButton.MouseEnabled = false;
		StatsButton.color = selectedColor;
		StatsSection.visible = true;
		
		
		setGameProgress(PlayerSession.GetTotalProgress());
		UserName.text = LegoBackEnd.username.ToUpper();
		TotalScore.text = PlayerSession.GetTotalScore().ToString();
		GoldAchieves.text = PlayerSession.GetGoldAchievements().ToString();
		SilverAchieves.text = PlayerSession.GetSilverAchievements().ToString();
		BronceAchieves.text = PlayerSession.GetBronzeAchievements().ToString();
		
		LeaderboardButton.MouseEnabled = true;
		LeaderboardButton.color = defaultColor;
		LeaderboardSection.visible = false;
	
		// Broadcast only within the stats section's hierarchy, passing that section's name.
		StatsSection.BroadcastMessage("setColor", StatsSection.name, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Event-handler form of Show; both arguments are ignored.
	/// </summary>
	public void Show(object sender, int num)
	{
		Show();
	}
	
	public void Show()
	{
		obj.visible = true;
		reset();
		showBackground();
	}
	
	public void Hide()
	{
		// Fades the contents out, then hideBackGround runs after 0.5 s and fades the background.
		// OnHidden hides the root another 0.5 s later, about one second in all.
		contentsAnim.comeFromColor(contentsAnim.name);
		Invoke("hideBackGround", 0.5f);
	}
	
	/// <summary>
	/// Hides the current section and re-enables its tab, then shows the requested section and
	/// disables its tab. Because hiding runs before showing, asking for the section that is already
	/// active leaves it visible with its tab still selected.
	/// </summary>
	void swapSection(int section)
	{
		GuiObject sectionToShow;
		GuiObject buttonToShow;
		
		switch (section)
		{
		case STATS:
			sectionToShow = StatsSection;
			buttonToShow = StatsButton;
			break;
		case LEADERBOARD:
			sectionToShow = LeaderboardSection;
			buttonToShow = LeaderboardButton;
			break;
		default:
			sectionToShow = StatsSection;
			buttonToShow = StatsButton;
			break;
		}
			
			
		GuiObject sectionToHide;
		GuiObject buttonToHide;
		
		switch (activeSection)
		{
		case STATS:
			sectionToHide = StatsSection;
			buttonToHide = StatsButton;
			break;
		case LEADERBOARD:
			sectionToHide = LeaderboardSection;
			buttonToHide = LeaderboardButton;
			break;
		default:
			sectionToHide = StatsSection;
			buttonToHide = StatsButton;
			break;
		}
		
		hideSection(sectionToHide);
		
		buttonToHide.MouseEnabled = true;
		buttonToHide.color = defaultColor;
		
		showSection(sectionToShow);
		buttonToShow.MouseEnabled = false;
		buttonToShow.color = selectedColor;
		
		activeSection = section;
	}
	
	void showSection(GuiObject obj)
	{
		// Sends goToColor with the section's name to every component on this object and its
		// children; DontRequireReceiver keeps objects without that method from raising an error.
		BroadcastMessage("goToColor", obj.name, SendMessageOptions.DontRequireReceiver);
		
		obj.visible = true;
	}
	
	void hideSection(GuiObject obj)
	{
		obj.visible = false;
	}
	
	void hideBackGround()
	{
		backgroundAnim.comeFromColor(backgroundAnim.name);
		Invoke("OnHidden", 0.5f);
	}
	
	void OnHidden()
	{
		obj.visible = false;
	}
	
	void showBackground()
	{	
		backgroundAnim.goToColor(backgroundAnim.name);
		// The contents fade in half a second after the background starts, and the back button
		// becomes clickable only then.
		Invoke("showContents", 0.5f);
	}
	
	void showContents()
	{
		BackButton.MouseEnabled = true;
		contentsAnim.goToColor(contentsAnim.name);
	}
	
	/// <summary>
	/// Reached through BroadcastMessage from colorizeGui; any team other than SEPARATIST gets the
	/// republic colour.
	/// </summary>
	void setTeamColor(Team team)
	{
		if(team == Team.SEPARATIST)
		{
			selectedColor = separatistColor;
		}
		else
		{
			selectedColor = republicColor;
		}
	}

	void colorizeGui()
	{
		BroadcastMessage("setTeamColor", PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter), SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Linear map from 0..1 to min..max width, rounded.
	/// </summary>
	void setGameProgress(float value)
	{
		// Example: with the default range 12..130, a value of 0.5 gives 12 + round(0.5 × 118) =
		// 71. Values outside 0..1 are not clamped.
		float newProgressWidth = (minProgressWidth + Mathf.Round(value * (maxProgressWidth - minProgressWidth)));
		GameProgressBar.width = (int)newProgressWidth;
	}
}
