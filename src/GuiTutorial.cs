/*
 * Singleton tutorial overlay that fades in on showTutorial and fades out when its continue button
 * is released, then runs any callbacks registered for that close. Hover color and sounds are
 * handled in the button handler. Sounds play at the position of the camera found by name in Awake.
 */
using UnityEngine;

public class GuiTutorial : GuiObjectContainer {
	public static GuiTutorial instance;
	
	public GuiObject continueButton;
	public Color overColor = Color.white;
	public Color defaultColor;
	private AnimColorFromTo animColor;
	private GameObject gameCamera;
	/// <summary>
	/// Static, so the registered callbacks are shared across instances rather than held by one
	/// overlay.
	/// </summary>
	private static event GuiTutorialCallBack _onTutorialClose;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		
		visible = false;
		
		animColor = this.gameObject.GetComponent(typeof(AnimColorFromTo)) as AnimColorFromTo;
		
		gameCamera = GameObject.Find( "ScrollCamera_V2" );
		
		continueButton.MouseEvent += new MouseEventHandler(continueButtonHandle);
	}
	

	private void continueButtonHandle(object sender, MouseEventArgs args) {
		switch(args.Type) {
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_OVER );
				continueButton.color = overColor;
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				continueButton.color = defaultColor;
				break;
			case MouseInteraction.MouseUp:
				SoundManager.PlaySound(gameCamera.transform.position, SndId.SND_GUI_MOUSE_CLICK );
				// Disabled right away so repeat clicks during the fade-out can't trigger the
				// callbacks again.
				continueButton.MouseEnabled = false;
				hideTutorial();
				if(_onTutorialClose != null) {
					// The list is copied and cleared before invoking, so each callback fires once,
					// and one that reopens the tutorial with a new callback keeps it for the next
					// close.
					GuiTutorialCallBack callbacks = _onTutorialClose;
					_onTutorialClose = null;
					callbacks();
				}
				break;
		}
	}
	
	
	public void showTutorial() {
		// -1 means no character is selected, in which case the team color is left as it is.
		if(PlayerSession.selectedCharacter != -1)
			BroadcastMessage("setTeamColor", PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetTeam(), SendMessageOptions.DontRequireReceiver);
		// Cancels a pending hide, so reopening during the 0.5 s fade-out doesn't end with the
		// overlay hidden.
		CancelInvoke("onTutorialHidden");
		visible = true;
		continueButton.MouseEnabled = true;
		animColor.goToColor( animColor.name );
	}
	
	public void showTutorial(GuiTutorialCallBack cbFn) {
		_onTutorialClose += cbFn;
		showTutorial();
	}
	
	public void hideTutorial() {
		animColor.comeFromColor( animColor.name );
		Invoke("onTutorialHidden", 0.5f);
	}
	
	private void onTutorialHidden() {
		visible = false;
	}
}
