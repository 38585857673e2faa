/*
 * Plays the character win congratulation: the congrats panel slides in, the text follows 0.5 s
 * later, and 10 s after Show both slide out. Once the congrats slide-out duration has passed, the
 * container hides and hands over to GuiCredits.Show.
 */
using UnityEngine;

public class GuiCharacterWin : GuiObjectContainer {
    public static GuiCharacterWin instance;

    public AnimPositionFromTo congratsAnim;
    public AnimPositionFromTo textAnim;

    private int showTextIntervalId = -1;
    private int hideContentsIntervalId = -1;

    void Awake() {
        instance = this;
        visible = false;
    }
    
    public void Show(object sender, int num) {
        Show();
    }

    public void Show() {
        visible = true;
        congratsAnim.goToPosition(congratsAnim.name);
        Invoke ("showText", 0.5f);
        Invoke ("HideContents", 10f);
    }

    void showText(object source, System.EventArgs e) {
        showText();
    }

    void showText() {
        textAnim.goToPosition(textAnim.name);
    }

    public void HideContents(object source, System.EventArgs e) {
        HideContents();
    }

    public void HideContents() {
        congratsAnim.comeFromPosition(congratsAnim.name);
        textAnim.comeFromPosition(textAnim.name);
        // Only congratsAnim's out duration sets the wait, so a longer textAnim slide-out would
        // still be running when the container hides.
        Invoke ("OnHidden", congratsAnim.positionFromDuration);
    }
	
	private void OnHidden(){
		visible = false;
        GuiCredits.instance.Show();
	}
}
