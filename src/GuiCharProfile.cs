/*
 * Drives the character profile panel: it fills labels, rank icon, progress bar and seven skill
 * widgets from the character selected in PlayerSession, and handles the swap, next, confirm and
 * brick counter controls. Awake stores the component in a static instance that confirmEnabled,
 * updateBrickCounter and syncBrickGlowings use, so those need Awake to have run. Show refreshes
 * through reset and fades in; Hide fades out and makes the panel invisible half a second later.
 * Confirming saves the player state to the BackEnd when logged in, with the hotspots locked until
 * OnSaveDone or a popup callback unlocks them.
 */
using UnityEngine;

public class GuiCharProfile : MonoBehaviour
{
	/// <summary>
	/// Gates the three button handlers; the upgrade container's tooltip handler ignores it.
	/// </summary>
	public bool hotspotEnabled = true;
	
	public static GuiCharProfile instance;
	
	public AnimColorFromTo contentsAnim;
	
	public GameObject spotLight;
	
	public GuiSpecialButtonExt SwapButton;
	
	public GuiSpecialButtonExt NextButton;
	
	public GuiSpecialButtonExt ConfirmButton;
	
	public GuiObject UpgradeContainer;

	public GuiLabel UpgradeCounter;
	
	public GuiRankIcon rankIcon;
	
	public Color ConfirmDisabledColor;
	
	public GuiLabel FirstNameLabel;
	public GuiLabel LastNameLabel;
	public GuiLabel RankLabel;
	
	public GuiSkill skill1;
	public GuiSkill skill2;
	public GuiSkill skill3;
	public GuiSkill skill4;
	public GuiSkill skill5;
	public GuiSkill skill6;
	public GuiSkill skill7;
	
	public GuiR2Progress progressBar;
	
	private GuiObject obj;
	private GuiConnectionPopup connPopup;
	
	void Awake()
	{
		instance = this;
		// An object named "ConnectionPopup" must exist when Awake runs, or GetComponent is called
		// on null and throws.
		GameObject cpGo = GameObject.Find("ConnectionPopup");
		connPopup = cpGo.GetComponent(typeof(GuiConnectionPopup)) as GuiConnectionPopup;
	}
	
	void Start ()
	{
		// Hides the panel, subscribes each button handler once and turns the spotlight off.
		obj = (GuiObject) gameObject.GetComponent(typeof(GuiObject));
		obj.visible = false;
		SwapButton.MouseEvent += new MouseEventHandler(SwapButtonHandle);
		NextButton.MouseEvent += new MouseEventHandler(NextButtonHandle);
		ConfirmButton.MouseEvent += new MouseEventHandler(ConfirmButtonHandle);
		UpgradeContainer.MouseEvent += new MouseEventHandler(UpgradeContainerHandle);
		hideLights();
	}
	
	/// <summary>
	/// Locks or unlocks the main menu buttons, the skill hotspots and this panel's buttons
	/// together; locking also hides any open tooltip.
	/// </summary>
	public void enableHotspots(bool enable)
	{
		if (enable) {
			GuiMainMenuManager.instance.enableButtons();
		} else {
			GuiTooltip.instance.hideTooltip();
			GuiMainMenuManager.instance.disableButtons();
		}
		hotspotEnabled = enable;
		skill1.Hotspot.MouseEnabled = enable;
		skill2.Hotspot.MouseEnabled = enable;
		skill3.Hotspot.MouseEnabled = enable;
		skill4.Hotspot.MouseEnabled = enable;
		skill5.Hotspot.MouseEnabled = enable;
		skill6.Hotspot.MouseEnabled = enable;
		skill7.Hotspot.MouseEnabled = enable;
	}
		
	private void SwapButtonHandle(object sender,MouseEventArgs args)
	{
		if (hotspotEnabled) {
			switch(args.Type)
			{
			    case MouseInteraction.MouseOver:
			    case MouseInteraction.DragOver:
					SwapButton.colorFromTo.goToColor(SwapButton.name);
					SwapButton.sizeFromTo.goToSize(SwapButton.name);
					break;
			    case MouseInteraction.MouseOut:
			    case MouseInteraction.DragOut:
					SwapButton.colorFromTo.comeFromColor(SwapButton.name);
					SwapButton.sizeFromTo.comeFromSize(SwapButton.name);
					break;
				case MouseInteraction.MouseUp:
					// -1 means no character is selected, so there are no skills to cancel.
					if (PlayerSession.selectedCharacter != -1) {
						PlayerSession.characterPrg[PlayerSession.selectedCharacter].CancelSkills();
					}
					// The swap button stays disabled until reset enables it again on the next
					// Show.
					SwapButton.MouseEnabled = false;
					GuiTooltip.instance.hideTooltip();
					GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.CHARACTER_SELECTION);
			        break;
			}
		}
	}
	
	
	private void NextButtonHandle(object sender, MouseEventArgs args)
	{
		if (hotspotEnabled) {
			switch(args.Type)
			{
			    case MouseInteraction.MouseOver:
			    case MouseInteraction.DragOver:
					NextButton.colorFromTo.goToColor(NextButton.name);
					NextButton.sizeFromTo.goToSize(NextButton.name);
			        break;
			    case MouseInteraction.MouseOut:
			    case MouseInteraction.DragOut:
					NextButton.colorFromTo.comeFromColor(NextButton.name);
					NextButton.sizeFromTo.comeFromSize(NextButton.name);
			        break;
			    case MouseInteraction.MouseUp:
					// Indexes selectedCharacter directly, so a character must be selected here.
					PlayerSession.characterPrg[PlayerSession.selectedCharacter].CancelSkills();
					NextButton.MouseEnabled = false;
					GuiTooltip.instance.hideTooltip();
					// Returns to the previous section when the panel was opened from the profile
					// button; otherwise moves on to the next section.
					if (GuiMainMenuManager.instance.comingFromProfileButton) {
						GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.instance.previousSection);
					} else {
						if (PlayerSession.selectedCharacter != -1) {
							PlayerSession.characterPrg[PlayerSession.selectedCharacter].CancelSkills();
						}
						GuiMainMenuManager.instance.nextSection();
					}
			        break;
			}
		}
	}
	
	private void ConfirmButtonHandle(object sender, MouseEventArgs args)
	{
		if (hotspotEnabled) {
		
			switch(args.Type)
			{
			    case MouseInteraction.MouseOver:
			    case MouseInteraction.DragOver:
					ConfirmButton.colorFromTo.goToColor(ConfirmButton.name);
					ConfirmButton.sizeFromTo.goToSize(ConfirmButton.name);
			        break;
			    case MouseInteraction.MouseOut:
			    case MouseInteraction.DragOut:
					if (ConfirmButton.MouseEnabled) {
						ConfirmButton.colorFromTo.comeFromColor(ConfirmButton.name); // only out if is in
						ConfirmButton.sizeFromTo.comeFromSize(ConfirmButton.name); // only out if is in
					}
			        break;
			    case MouseInteraction.MouseUp:
					// After the skills are confirmed the confirm button is disabled until
					// confirmEnabled(true) is called again.
					PlayerSession.characterPrg[PlayerSession.selectedCharacter].ConfirmSkills();
					confirmEnabled(false);
				
					// If no "BackEnd" object exists or the player is not logged in, no save is
					// sent.
					GameObject beGo = GameObject.Find("BackEnd");
					if (beGo != null) {
						BackEnd be = beGo.GetComponent(typeof(BackEnd)) as BackEnd;
						if (be.IsLoggedIn) {
							ConfirmButton.MouseEnabled = false;
							// The hotspots stay locked until the save result comes back through
							// OnSaveDone.
							enableHotspots(false);
							confirmChangesToBackEnd();
						}
					}
				
					// Runs whether or not a save was sent.
					updateBrickCounter();
					resetSkills();			
			        break;
			}
		}
	}
	
	private void confirmChangesToBackEnd()
	{
		GameObject beGo = GameObject.Find("BackEnd");
		if (beGo != null) {
			BackEnd be = beGo.GetComponent(typeof(BackEnd)) as BackEnd;
			if (be.IsLoggedIn) {
				connPopup.showSendingPopup();
				be.Save(PlayerSession.GetXMLState(), new LegoBackEndCallbackStr(OnSaveDone));
			}
		}
	}
	
	/// <summary>
	/// OK hides the popup and unlocks the UI; error or timeout offers continue and retry; not
	/// logged in offers continue and the login popup. Any other result does nothing and leaves the
	/// hotspots locked.
	/// </summary>
	private void OnSaveDone(CommResult cr, string msg)
	{
		if (cr == CommResult.DONE_OK)
		{
			connPopup.hideSendingPopup();
			enableHotspots(true);
		}
		else if (cr == CommResult.DONE_ERROR || cr == CommResult.DONE_TIMEOUT)
		{
			connPopup.SetContinueCB(new GuiConnectionPopupCallBack(continueFn));
			connPopup.SetRetryCB(new GuiConnectionPopupCallBack(retryLoad));
			connPopup.showErrorPopup();
		}
		else if (cr == CommResult.DONE_NOT_LOGGED)
		{
			connPopup.SetContinueCB(new GuiConnectionPopupCallBack(continueFn));
			connPopup.showLoginPopup();
		}
	}
	
	/// <summary>
	/// Resends whatever state PlayerSession holds now, without checking IsLoggedIn; the result goes
	/// back to OnSaveDone, so retries can repeat.
	/// </summary>
	private void retryLoad()
	{	
		connPopup.hidePopup();			
		GameObject beGo = GameObject.Find("BackEnd");
		if (beGo != null) {				
			connPopup.showSendingPopup();			
			BackEnd be = beGo.GetComponent(typeof(BackEnd)) as BackEnd;				
			be.Save(PlayerSession.GetXMLState(), new LegoBackEndCallbackStr(OnSaveDone));
		}		
	}
	
	/// <summary>
	/// Closes the popup and unlocks the UI without saving.
	/// </summary>
	private void continueFn()
	{
		connPopup.hidePopup();
		enableHotspots(true);
	}
	
	private void UpgradeContainerHandle(object sender, MouseEventArgs args)
	{
		// Only shows or hides the tooltip.
		switch(args.Type)
		{
		    case MouseInteraction.MouseOver:
		    case MouseInteraction.DragOver:
				GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.PLATINUM_BRICK_DESC));
		        break;
		    case MouseInteraction.MouseOut:
		    case MouseInteraction.DragOut:
				GuiTooltip.instance.hideTooltip();
		        break;
		}
	}
	
	/// <summary>
	/// Needs a selected character. It enables the swap and next buttons again, undoing their
	/// MouseUp disabling, and leaves confirm disabled.
	/// </summary>
	private void reset()
	{
		GuiTooltip.instance.hideTooltip();
		RankLabel.text = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankPrefix() + " " + PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankName();
		FirstNameLabel.text = Characters.GetFirstName(PlayerSession.selectedCharacter);
		LastNameLabel.text = Characters.GetLastName(PlayerSession.selectedCharacter);
		progressBar.setR2D2Progress(PlayerSession.characterPrg[PlayerSession.selectedCharacter].r2d2Progress);
		progressBar.characterNum = PlayerSession.selectedCharacter;
		rankIcon.setRankIcon(PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankPrefix(), PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankName());
		SwapButton.MouseEnabled = true;
		NextButton.MouseEnabled = true;
		resetSkills();
		colorizeGui();
		updateBrickCounter();
		confirmEnabled(false);
	}
	
	private void resetSkills()
	{
		skill1.reset();
		skill2.reset();
		skill3.reset();
		skill4.reset();
		skill5.reset();
		skill6.reset();
		skill7.reset();
	}
	
	/// <summary>
	/// Overload with an event-handler signature; both arguments are ignored.
	/// </summary>
	public void Show(object sender, int num)
	{	
		Show();
	}
	
	public void Show()
	{
		GuiTooltip.instance.hideTooltip();
		obj.visible = true;
		reset();
		showContents();
		showLights();
		Invoke("OnShown", 0.5f);
	}
	
	public void Hide()
	{
		GuiTooltip.instance.hideTooltip();
		hideContents();
		hideLights();
		// The panel becomes invisible half a second later, after the fade-out started by
		// hideContents has begun.
		Invoke("OnHidden", 0.5f);
	}
	
	private void OnHidden()
	{
		obj.visible = false;
	}
	
	private void OnShown()
	{
		//nothing
	}
	
	private void showContents()
	{
		contentsAnim.goToColor(contentsAnim.name);
	}
	
	private void hideContents()
	{
		contentsAnim.comeFromColor(contentsAnim.name);
	}
	
	public void showLights()
	{
		spotLight.active = true;
	}
	
	private void hideLights()
	{
		spotLight.active = false;
	}
	
	private void colorizeGui()
	{
		// Every child with a setTeamColor method gets the selected character's team; children
		// without one are skipped.
		BroadcastMessage("setTeamColor", PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter), SendMessageOptions.DontRequireReceiver);	
		skill1.colorizeSkill();
		skill2.colorizeSkill();
		skill3.colorizeSkill();
		skill4.colorizeSkill();
		skill5.colorizeSkill();
		skill6.colorizeSkill();
		skill7.colorizeSkill();		
	}
	
	public static void confirmEnabled(bool enabled)
	{
		if (enabled) {
			instance.ConfirmButton.MouseEnabled = true;
			// setColorFrom sets the button's colour to its start colour.
			instance.ConfirmButton.colorFromTo.setColorFrom(instance.ConfirmButton.name);				
		} else {
			instance.ConfirmButton.MouseEnabled = false;
			// The colour tween is stopped and flagged as not tweening before the disabled colour
			// is set, so a running tween does not change the colour again.
			instance.ConfirmButton.colorFromTo.t.stop();
			instance.ConfirmButton.colorFromTo.tweening = false;
			instance.ConfirmButton.color = instance.ConfirmDisabledColor;
		}
	}
	
	public static void updateBrickCounter()
	{
		// Concatenating with "" turns the brick count into text.
		instance.UpgradeCounter.text = PlayerSession.characterPrg[PlayerSession.selectedCharacter].bricksToAssign + "";
	}
	
	public static void syncBrickGlowings()
	{
		instance.skill1.syncBrickGlowing();
		instance.skill2.syncBrickGlowing();
		instance.skill3.syncBrickGlowing();
		instance.skill4.syncBrickGlowing();
		instance.skill5.syncBrickGlowing();
		instance.skill6.syncBrickGlowing();
		instance.skill7.syncBrickGlowing();
	}
}
