/*
 * Drives the character selection screen. It shows four character models in slots, fills each one's
 * rank, name and progress labels from PlayerSession, and turns 3D hotspot mouse events into hover
 * highlights and a selection. Start records each model's slot position. reset runs from Start and
 * from Show; it rebuilds the screen from which characters PlayerSession marks as available and
 * then re-enables the hotspots. Update polls Picker3D every frame while the main menu is on the
 * character selection section, and a click on an available slot calls selectCharacter, which
 * stores the choice, moves that model to characterTarget and asks GuiMainMenuManager for the
 * profile section.
 */
using UnityEngine;

public class GuiCharSelManager : MonoBehaviour {

    public GameObject Lights;

    // Models
    public GameObject Obiwan;
    public GameObject Anakin;
    public GameObject Asajj;
    public GameObject Dooku;
    
    // Character Slots
    public CharacterSlot slotObiwan;
    public CharacterSlot slotAnakin;
    public CharacterSlot slotAsajj;
    public CharacterSlot slotDooku;
	
	// Particles
	public ParticleEmitter particlesObiwan;
	public ParticleEmitter particlesAnakin;
	public ParticleEmitter particlesAsajj;
	public ParticleEmitter particlesDooku;
    
    // Locks
    public GameObject lockObiwan;
    public GameObject lockDooku;

    // Obiwan Info
    public GuiRankIcon obiwanRankIcon;
    public GuiLabel obiwanRank;
    public GuiLabel obiwanFirstName;
    public GuiLabel obiwanLastName;
    public GuiR2Progress obiwanProgress;
    /// <summary>
    /// Grandparent of obiwanFirstName, found in Start; the other three info panels are found the
    /// same way and each is hidden as a whole while its character is unavailable.
    /// </summary>
    private GuiObject obiwanInfo;

    // Anakin Info
    public GuiRankIcon anakinRankIcon;
    public GuiLabel anakinRank;
    public GuiLabel anakinFirstName;
    public GuiLabel anakinLastName;
    public GuiR2Progress anakinProgress;
    private GuiObject anakinInfo;

    // Asajj Info
    public GuiRankIcon asajjRankIcon;
    public GuiLabel asajjRank;
    public GuiLabel asajjFirstName;
    public GuiLabel asajjLastName;
    public GuiR2Progress asajjProgress;
    private GuiObject asajjInfo;

    // Dooku Info
    public GuiRankIcon dookuRankIcon;
    public GuiLabel dookuRank;
    public GuiLabel dookuFirstName;
    public GuiLabel dookuLastName;
    public GuiR2Progress dookuProgress;
    private GuiObject dookuInfo;

    public GameObject characterTarget;

    /// <summary>
    /// World positions of the four models as placed in the scene, taken in Start before any
    /// selection can move them; deselectCharacter puts a model back here, and nothing else records
    /// where the slots are.
    /// </summary>
    private Vector3 slotObiwanPosition;
    private Vector3 slotAnakinPosition;
    private Vector3 slotAsajjPosition;
    private Vector3 slotDookuPosition;

    /// <summary>
    /// GuiObject on this same GameObject; its visible flag shows or hides the whole screen.
    /// </summary>
    GuiObject obj;
    /// <summary>
    /// Gate for Update's hotspot handling. reset sets it true, and a click that selects a character
    /// sets it false, so no hover or click is handled again until the next reset.
    /// </summary>
    public bool hotspotsEnabled;
    
    /// <summary>
    /// Assigned in Awake so that other scripts can reach this manager from their Start onward.
    /// </summary>
    public static GuiCharSelManager instance;
    
    void Awake() {
        instance = this;
    }

    void Start() {
        obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
        // The screen starts hidden and only becomes visible through Show.
        obj.visible = false;

        // Each info panel is taken as the grandparent of its first-name label, so that label must
        // stay exactly two levels below its panel in the hierarchy.
        obiwanInfo = obiwanFirstName.Parent.Parent;
        anakinInfo = anakinFirstName.Parent.Parent;
        asajjInfo = asajjFirstName.Parent.Parent;
        dookuInfo = dookuFirstName.Parent.Parent;

        // Taken before reset or any selection can move a model, so these are the slot positions
        // that deselectCharacter restores.
        slotObiwanPosition = Obiwan.transform.position;
        slotAnakinPosition = Anakin.transform.position;
        slotAsajjPosition = Asajj.transform.position;
        slotDookuPosition = Dooku.transform.position;

        reset();

        if (PlayerSession.selectedCharacter == -1) {
            deselectCharacter();
        }
        showLights();
    }

    void Update() {
        // Hotspot events are read only while the main menu is on the selection section and
        // hotspots are enabled; in any other frame Picker3D is not queried here.
        if (GuiMainMenuManager.instance.currentSection == GuiMainMenuManager.CHARACTER_SELECTION && hotspotsEnabled) {
            GuiEvent hotspotEvent = Picker3D.GetLastEvent(27);
            // A null result means there is no event to handle, and the frame passes without any
            // change.
            if (hotspotEvent != null) {
                if (hotspotEvent.go == slotObiwan.hotspot) {
                    // An unavailable character's hotspot ignores every event type, so a locked
                    // slot neither highlights nor can be selected.
                    if (PlayerSession.IsCharacterAvailable(Characters.OBIWAN)) {
                        switch(hotspotEvent.type) {
                        case MouseInteraction.MouseOver:
                        case MouseInteraction.DragOver:
                            SoundManager.PlaySound(Obiwan.transform.position, SndId.SND_OVER_CHARACTER);
                            slotObiwan.goToColor();
                            break;
                        case MouseInteraction.MouseOut:
                        case MouseInteraction.DragOut:
                          slotObiwan.comeFromColor();
                          break;
                        // Hotspots are disabled before selecting so that further events cannot
                        // pick a second character before reset runs again; the highlight is
                        // reverted as part of the click.
                        case  MouseInteraction.MouseUp: // selected
                            hotspotsEnabled = false;
                            slotObiwan.comeFromColor();
                            SoundManager.PlaySound(Obiwan.transform.position, SndId.SND_OBI_WAN_SELECTED);
                            selectCharacter(Characters.OBIWAN);
                            break;
                        }
                    }
                } else if (hotspotEvent.go == slotAnakin.hotspot) {
                    if (PlayerSession.IsCharacterAvailable(Characters.ANAKIN)) {
                        switch(hotspotEvent.type) {
                        case MouseInteraction.MouseOver:
                        case MouseInteraction.DragOver:
                            SoundManager.PlaySound(Anakin.transform.position, SndId.SND_OVER_CHARACTER);
                            slotAnakin.goToColor();
                            break;
                        case MouseInteraction.MouseOut:
                        case MouseInteraction.DragOut:
                            slotAnakin.comeFromColor();
                            break;
                        case  MouseInteraction.MouseUp: // selected
                            hotspotsEnabled = false;
                            slotAnakin.comeFromColor();
                            SoundManager.PlaySound(Anakin.transform.position, SndId.SND_ANAKIN_SELECTED);
                            selectCharacter(Characters.ANAKIN);
                            break;
                        }
                    }
                } else if (hotspotEvent.go == slotAsajj.hotspot) {
                    if (PlayerSession.IsCharacterAvailable(Characters.ASAJJ)) {
                        switch(hotspotEvent.type) {
                        case MouseInteraction.MouseOver:
                        case MouseInteraction.DragOver:
                            SoundManager.PlaySound(Asajj.transform.position, SndId.SND_OVER_CHARACTER);
                            slotAsajj.goToColor();
                            break;
                        case MouseInteraction.MouseOut:
                        case MouseInteraction.DragOut:
                            slotAsajj.comeFromColor();
                            break;
                        case  MouseInteraction.MouseUp: // selected
                            hotspotsEnabled = false;
                            slotAsajj.comeFromColor();
                            SoundManager.PlaySound(Asajj.transform.position, SndId.SND_ASSAJ_SELECTED);
                            selectCharacter(Characters.ASAJJ);
                            break;
                        }
                    }
                } else if (hotspotEvent.go == slotDooku.hotspot) {
                    if (PlayerSession.IsCharacterAvailable(Characters.DOOKU)) {
                        switch(hotspotEvent.type) {
                        case MouseInteraction.MouseOver:
                        case MouseInteraction.DragOver:
                            SoundManager.PlaySound(Dooku.transform.position, SndId.SND_OVER_CHARACTER);
                            slotDooku.goToColor();
                            break;
                        case MouseInteraction.MouseOut:
                        case MouseInteraction.DragOut:
                            slotDooku.comeFromColor();
                            break;
                        case  MouseInteraction.MouseUp: // selected
                            hotspotsEnabled = false;
                            slotDooku.comeFromColor();
                            selectCharacter(Characters.DOOKU);
                            SoundManager.PlaySound(Dooku.transform.position, SndId.SND_DOOKU_SELECTED);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the screen from current PlayerSession data. Each character follows the same
    /// pattern: when available, its lock is hidden (only Obiwan and Dooku have one), the model and
    /// info panel are shown, and the rank, names, progress and rank icon are filled in. Otherwise
    /// the model and panel are hidden and the lock, where there is one, is shown. The final step
    /// re-enables the hotspots, and this is what allows a selection again after a click has
    /// disabled them.
    /// </summary>
    private void reset() {
        particlesObiwan.emit = false;
        particlesAnakin.emit = false;
        particlesAsajj.emit = false;
        particlesDooku.emit = false;

        if (PlayerSession.IsCharacterAvailable(Characters.OBIWAN)) {
            lockObiwan.SetActiveRecursively(false);
            Obiwan.SetActiveRecursively(true);
            obiwanInfo.visible = true;
            // Rank text is the prefix, one space, then the rank name, so a prefix "A" and a name
            // "B" give "A B".
            obiwanRank.text = PlayerSession.characterPrg[Characters.OBIWAN].GetRankPrefix() + " " + PlayerSession.characterPrg[Characters.OBIWAN].GetRankName();
            obiwanFirstName.text = Characters.GetFirstName(Characters.OBIWAN);
            obiwanLastName.text = Characters.GetLastName(Characters.OBIWAN);
            obiwanProgress.characterNum = Characters.OBIWAN;
            // Only the character that GuiMainMenuManager marks as just won gets the extra true
            // argument to setR2D2Progress; every other available character gets the one-argument
            // call.
            if (GuiMainMenuManager.instance.characterJustWon == Characters.OBIWAN) {
                obiwanProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.OBIWAN].r2d2Progress, true);
            } else {
                obiwanProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.OBIWAN].r2d2Progress);
            }

            obiwanRankIcon.setRankIcon(PlayerSession.characterPrg[Characters.OBIWAN].GetRankPrefix(), PlayerSession.characterPrg[Characters.OBIWAN].GetRankName());
        } else {
            lockObiwan.SetActiveRecursively(true);
            Obiwan.SetActiveRecursively(false);
            obiwanInfo.visible = false;
        }
        
        if (PlayerSession.IsCharacterAvailable(Characters.ANAKIN)) {
            Anakin.SetActiveRecursively(true);
            anakinInfo.visible = true;
            anakinRank.text = PlayerSession.characterPrg[Characters.ANAKIN].GetRankPrefix() + " " + PlayerSession.characterPrg[Characters.ANAKIN].GetRankName();
            anakinFirstName.text = Characters.GetFirstName(Characters.ANAKIN);
            anakinLastName.text = Characters.GetLastName(Characters.ANAKIN);
            anakinProgress.characterNum = Characters.ANAKIN;
            if (GuiMainMenuManager.instance.characterJustWon == Characters.ANAKIN) {
                anakinProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.ANAKIN].r2d2Progress, true);
            } else {
                anakinProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.ANAKIN].r2d2Progress);
            }
            anakinRankIcon.setRankIcon(PlayerSession.characterPrg[Characters.ANAKIN].GetRankPrefix(), PlayerSession.characterPrg[Characters.ANAKIN].GetRankName());
        } else {
            Anakin.SetActiveRecursively(false);
            anakinInfo.visible = false;
        }

        if (PlayerSession.IsCharacterAvailable(Characters.ASAJJ)) {
            Asajj.SetActiveRecursively(true);
            asajjInfo.visible = true;
            asajjRank.text = PlayerSession.characterPrg[Characters.ASAJJ].GetRankPrefix() + " " + PlayerSession.characterPrg[Characters.ASAJJ].GetRankName();
            asajjFirstName.text = Characters.GetFirstName(Characters.ASAJJ);
            asajjLastName.text = Characters.GetLastName(Characters.ASAJJ);
            asajjProgress.characterNum = Characters.ASAJJ;
            if (GuiMainMenuManager.instance.characterJustWon == Characters.ASAJJ) {
                asajjProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.ASAJJ].r2d2Progress, true);
            } else {
                asajjProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.ASAJJ].r2d2Progress);
            }
            asajjRankIcon.setRankIcon(PlayerSession.characterPrg[Characters.ASAJJ].GetRankPrefix(), PlayerSession.characterPrg[Characters.ASAJJ].GetRankName());
        } else {
            Asajj.SetActiveRecursively(false);
            asajjInfo.visible = false;
        }

        if (PlayerSession.IsCharacterAvailable(Characters.DOOKU)) {
            lockDooku.SetActiveRecursively(false);
            Dooku.SetActiveRecursively(true);
            dookuInfo.visible = true;
            dookuRank.text = PlayerSession.characterPrg[Characters.DOOKU].GetRankPrefix() + " " + PlayerSession.characterPrg[Characters.DOOKU].GetRankName();
            dookuFirstName.text = Characters.GetFirstName(Characters.DOOKU);
            dookuLastName.text = Characters.GetLastName(Characters.DOOKU);
            dookuProgress.characterNum = Characters.DOOKU;
            if (GuiMainMenuManager.instance.characterJustWon == Characters.DOOKU) {
                dookuProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.DOOKU].r2d2Progress, true);
            } else {
                dookuProgress.setR2D2Progress(PlayerSession.characterPrg[Characters.DOOKU].r2d2Progress);
            }
            dookuRankIcon.setRankIcon(PlayerSession.characterPrg[Characters.DOOKU].GetRankPrefix(), PlayerSession.characterPrg[Characters.DOOKU].GetRankName());
        } else {
            lockDooku.SetActiveRecursively(true);
            Dooku.SetActiveRecursively(false);
            dookuInfo.visible = false;
        }
        
        hotspotsEnabled = true;
    }

    /// <summary>
    /// Signature fits an (object, int) callback; both arguments are ignored and the parameterless
    /// Show runs.
    /// </summary>
    public void Show(object sender, int num) {
        Show();
    }
    
    /// <summary>
    /// reset runs before the broadcast, so labels, locks and visibility are already current when
    /// the fade-in starts.
    /// </summary>
    public void Show() {
        GuiTooltip.instance.hideTooltip();
        obj.visible = true;
        reset();
        showContents();
    }
    
    /// <summary>
    /// Contents fade out and the lights switch off at once, but the GuiObject stays visible for
    /// half a second so the fade can play before OnHidden hides it. A Show within that half second
    /// does not cancel the pending OnHidden.
    /// </summary>
    public void Hide() {
        GuiTooltip.instance.hideTooltip();
        hideContents();
        hideLights();
        Invoke("OnHidden", 0.5f);
    }
    
    private void OnHidden() {
        obj.visible = false;
    }
    
    private void showContents() {
        // Calls goToColor with the argument "Contents" on every component of this object and its
        // children that has that method; DontRequireReceiver keeps objects without such a method
        // from raising an error.
        BroadcastMessage("goToColor", "Contents", SendMessageOptions.DontRequireReceiver);
    }
    
    private void hideContents() {
        BroadcastMessage("comeFromColor", "Contents", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The model that is moved is chosen by PlayerSession.selectedCharacter, so that field must
    /// already hold the choice, as selectCharacter ensures; -1 or any other unknown value moves
    /// nothing.
    /// </summary>
    public void placeCharacterOnSelectionArea(int charNum) {
        switch (PlayerSession.selectedCharacter) {
        case Characters.OBIWAN:
            Obiwan.transform.position = characterTarget.transform.position;
            break;
        case Characters.ANAKIN:
            Anakin.transform.position = characterTarget.transform.position;
            break;
        case Characters.ASAJJ:
            Asajj.transform.position = characterTarget.transform.position;
            break;
        case Characters.DOOKU:
            Dooku.transform.position = characterTarget.transform.position;
            break;
        default:
            break;
        }        
    }

    /// <summary>
    /// The session's selection is written first because placeCharacterOnSelectionArea reads it.
    /// Only after that does the menu colorize objects and switch to the profile section, and
    /// selectedCaharcterOnce is set last.
    /// </summary>
    void selectCharacter(int charNum) {
        GuiTooltip.instance.hideTooltip();
        PlayerSession.selectedCharacter = charNum;
        placeCharacterOnSelectionArea (charNum);
        GuiMainMenuManager.instance.colorizeObjects ();
        GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.CHARACTER_PROFILE);
        GuiMainMenuManager.instance.selectedCaharcterOnce = true;
    }

    /// <summary>
    /// Lights is toggled together with all its children; Start turns it on and Hide turns it off.
    /// </summary>
    public void showLights() {
        Lights.SetActiveRecursively(true);
    }

    public void hideLights() {
        Lights.SetActiveRecursively(false);
    }

    /// <summary>
    /// Must run while selectedCharacter still names the chosen character, because the switch reads
    /// it to decide which model goes back to the slot position recorded in Start; afterwards the
    /// selection is -1.
    /// </summary>
    public void deselectCharacter() {
        switch (PlayerSession.selectedCharacter) {
        case Characters.OBIWAN:
            Obiwan.transform.position = slotObiwanPosition;
            break;
        case Characters.ANAKIN:
            Anakin.transform.position = slotAnakinPosition;
            break;
        case Characters.ASAJJ:
            Asajj.transform.position = slotAsajjPosition;
            break;
        case Characters.DOOKU:
            Dooku.transform.position = slotDookuPosition;
            break;
        default:
            break;
        }

        PlayerSession.selectedCharacter = -1;
    }
}
