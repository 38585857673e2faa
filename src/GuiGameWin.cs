/*
 * Plays the end-of-game win sequence as a chain of Invoke calls. The title slides in, the text
 * follows after 1 s, and the four icons fade in 0.5 s later, move once their fade plus 1 s has
 * passed, then fade out, after which grid level 1 is shown and selected. Four seconds later the
 * title, text and level 1 slide back, and after the title's out duration the container hides and
 * the menu returns to character selection.
 */
using UnityEngine;

public class GuiGameWin : GuiObjectContainer {
    public static GuiGameWin instance;

    public AnimPositionFromTo titleAnim;
    public AnimPositionFromTo textAnim;
    public AnimColorFromTo animColorIcon1;
    public AnimColorFromTo animColorIcon2;
    public AnimColorFromTo animColorIcon3;
    public AnimColorFromTo animColorIcon4;
    private AnimPositionFromTo animPosIcon1;
    private AnimPositionFromTo animPosIcon2;
    private AnimPositionFromTo animPosIcon3;
    private AnimPositionFromTo animPosIcon4;

    void Awake() {
        instance = this;
        // Each icon's position animation must sit on the same GameObject as its color animation; a
        // missing one leaves a null that moveIcons then dereferences.
        animPosIcon1 = (AnimPositionFromTo)animColorIcon1.gameObject.GetComponent(typeof(AnimPositionFromTo));
        animPosIcon2 = (AnimPositionFromTo)animColorIcon2.gameObject.GetComponent(typeof(AnimPositionFromTo));
        animPosIcon3 = (AnimPositionFromTo)animColorIcon3.gameObject.GetComponent(typeof(AnimPositionFromTo));
        animPosIcon4 = (AnimPositionFromTo)animColorIcon4.gameObject.GetComponent(typeof(AnimPositionFromTo));
        visible = false;
    }
    
    public void Show(object sender, int num) {
        Show();
    }

    public void Show() {
        visible = true;
        titleAnim.goToPosition(titleAnim.name);
        Invoke ("showText", 1);
    }

    private void showText() {
        textAnim.goToPosition(textAnim.name);
        Invoke ("showIcons", 0.5f);
    }

    private void showIcons() {
        animColorIcon1.goToColor(animColorIcon1.name);
        animColorIcon2.goToColor(animColorIcon2.name);
        animColorIcon3.goToColor(animColorIcon3.name);
        animColorIcon4.goToColor(animColorIcon4.name);
        // Every wait uses icon 1's durations only, so an icon with a longer animation would still
        // be running when the next step starts.
        Invoke ("moveIcons", animColorIcon1.duration + 1f);
    }

    private void moveIcons() {
        animPosIcon1.goToPosition(animPosIcon1.name);
        animPosIcon2.goToPosition(animPosIcon2.name);
        animPosIcon3.goToPosition(animPosIcon3.name);
        animPosIcon4.goToPosition(animPosIcon4.name);
        Invoke ("hideIcons", animPosIcon1.duration);
    }

    private void hideIcons() {
        animColorIcon1.comeFromColor(animColorIcon1.name);
        animColorIcon2.comeFromColor(animColorIcon2.name);
        animColorIcon3.comeFromColor(animColorIcon3.name);
        animColorIcon4.comeFromColor(animColorIcon4.name);
        Invoke ("showShip", 0.6f);
    }    

    private void showShip() {
        // GridLevels[1] is shown and selected here and taken back in HideContents.
        GuiLevelGridManager.instance.GridLevels[1].setVisible(true);
        GuiLevelGridManager.instance.GridLevels[1].goToSelected();
        Invoke ("HideContents", 4f);
    }

    public void HideContents() {
        titleAnim.comeFromPosition(titleAnim.name);
        textAnim.comeFromPosition(textAnim.name);
        GuiLevelGridManager.instance.GridLevels[1].comeFromSelected();
        Invoke ("OnHidden", titleAnim.positionFromDuration);
    }
	
	private void OnHidden(){
		visible = false;
        GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.CHARACTER_SELECTION);
	}
}
