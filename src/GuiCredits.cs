/*
 * Runs the credits as a chain of Invoke calls: the black fades in, the credits slide, the logos
 * fade in 0.5 s before the slide ends and stay for 6 s, then the logos and finally the black fade
 * out. Each step waits on the duration of the animation before it. At the end the main menu goes
 * to GAME_WIN when gameJustWon is set, and to character selection otherwise.
 */
using UnityEngine;

public class GuiCredits : GuiObjectContainer {
    public static GuiCredits instance;

    public AnimColorFromTo animBlack;
    public AnimPositionFromTo animCredits;
    public AnimColorFromTo animLogos;
    
    void Awake() {
        instance = this;        
        visible = false;
    }

    private void reset() {
        visible = false;
        animBlack.setColorFrom(animBlack.name);
        animCredits.setPositionFrom(animCredits.name);
        animLogos.setColorFrom(animLogos.name);
    }

    public void Show(object sender, int num) {
        Show();
    }

    public void Show() {
        reset();
        visible = true;
        animBlack.goToColor(animBlack.name);
        Invoke("showCredits", animBlack.animDurationTo);
    }

    private void showCredits() {
        animCredits.goToPosition(animCredits.name);
        Invoke("showLogos", animCredits.positionToDuration - 0.5f);
    }

    private void showLogos() {
		animLogos.goToColor(animLogos.name);
        Invoke("hideLogos", 6);
    }

    private void hideLogos() {
        animLogos.comeFromColor(animLogos.name);
        Invoke("hideBlack", animLogos.animDurationFrom);
    }

    private void hideBlack() {
        animBlack.comeFromColor(animBlack.name);
        Invoke("OnHidden", animBlack.animDurationFrom);
    }

    private void OnHidden() {
        visible = false;
        if (GuiMainMenuManager.instance.gameJustWon) {
            GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.GAME_WIN);
        } else {
            GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.CHARACTER_SELECTION);
        }
    }

    /// <summary>
    /// Cancels every pending step of the chain, stops the three tweens and resets them to their
    /// start values, then ends the sequence at once with the same section choice as a normal
    /// finish.
    /// </summary>
    public void skip() {
        CancelInvoke();
        animBlack.tweening = false;
        animCredits.tweening = false;
        animLogos.tweening = false;
        reset();
        OnHidden();
    }
}
