/*
 * Runs the how-to-play screen. A chain of timed Invoke calls fades in the title, its text and four
 * control panels, while FixedUpdate polls the next scene's load progress and feeds a preloader
 * bar. Every element is driven by BroadcastMessage with an object-name argument, and receivers
 * that don't match ignore it. The continue button only switches to the first room once loading
 * reaches 100 percent, which sets skipAvailable. A click then snaps every animation to its end
 * state before leaving.
 */
using UnityEngine;

public class GuiHowToManager : MonoBehaviour {
	
	public GuiObject continueButton;
	
	/// <summary>
	/// Set true only when loading completes, and cleared when used so that one click can't switch
	/// rooms twice.
	/// </summary>
	private bool skipAvailable = false;
	
	private SceneMasterFG sm;
	
	/// <summary>
	/// Latches once progress reaches 100, so the completion branch in FixedUpdate runs a single
	/// time.
	/// </summary>
	private bool maxLoaded = false;

	// Use this for initialization
	void Awake () {
		// The handler is subscribed in Awake so it exists before Start, but clicks stay blocked
		// until showTitle enables the button.
		continueButton.MouseEvent += new MouseEventHandler( continueButtonHandle );
		continueButton.MouseEnabled = false;
	}
	
	
	void Start () {
		colorizeGUI();
		
		// Starts the intro chain: the title appears at 1 s and typing starts at 1.75 s. The
		// semicircles show at 2.25 s and expand at 2.75 s, then the four panels follow at 3.15,
		// 3.5, 3.85 and 4.2 s.
		showScreen();
		
		setFullScreenWidgetVis();
	}
	
	private void setFullScreenWidgetVis() {
		// Looks the fullscreen hint up by its path; if the object is absent, its visibility is
		// left untouched.
		GameObject tempGoObj = GameObject.Find( "GUIHowToPlay/Bottom/FSKey" );
		
		if( tempGoObj != null ) {
			GuiGroup tempGu = tempGoObj.GetComponent( typeof( GuiGroup ) ) as GuiGroup;
			
			tempGu.visible = ConfigParams.canGoFullScreen;
		}
	}
	
	
	void FixedUpdate () {
		if(!maxLoaded) {
			// Progress is truncated to a whole percentage, so 0.996 gives 99 and only a fully
			// loaded scene counts as complete.
			int progress = (int)(SceneMasterFG.GetSceneLoadProgress() * 100);
			if(progress < 100)
				setPreloader(progress);
			else {
				maxLoaded = true;
				setPreloader(100);
				// hideLoading fades the loading message out, and the continue prompt appears half
				// a second later.
				hideLoading();
				skipAvailable = true;
			}
		}
	}
	
	
	private void colorizeGUI() {
		GameObject tempGameObject;
		
		tempGameObject = GameObject.Find("SceneMaster");
		
		if( tempGameObject != null ) {
			// Caches the scene master and tints the screen with its side. Without one, it falls
			// back to the standalone level parameters found when the scene runs on its own.
			sm = tempGameObject.GetComponent( typeof(SceneMasterFG) ) as SceneMasterFG;
			//SELCOLOR
			BroadcastMessage("setTeamColor", sm.playOnSide, SendMessageOptions.DontRequireReceiver);
		} else {
			tempGameObject = GameObject.Find("LevelParameters");
			
			if( tempGameObject != null ) {
				LoadingFromEditor tempLfe = tempGameObject.GetComponent( typeof(LoadingFromEditor) ) as LoadingFromEditor;
				
				//SELCOLOR
				BroadcastMessage("setTeamColor", tempLfe.playOnSideStandalone, SendMessageOptions.DontRequireReceiver);
			} else {
				Debug.Log("Cannot find SceneMaster nor LevelParameters");
			}
		}
	}

	
	private void continueButtonHandle(object sender, MouseEventArgs args) {
		switch(args.Type) {
			case MouseInteraction.MouseUp:
				// The button can already be enabled by showTitle, but until loading ends a click
				// does nothing here.
				if( skipAvailable ) {
					skipAvailable = false;
					showAll();
					SceneMasterFG.SwitchToFirstRoom();
				}
				break;
		}
	}
	
	private void showAll() {
		// CancelInvoke with no arguments drops every pending step of the intro chain, so no later
		// step replays an animation after the snap below.
		CancelInvoke();
		BroadcastMessage( "skipIntermitenceIn", 		"Title", 			SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "skipTyping", 				"TitleText", 		SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "setColor", 					"SemiCircs",  		SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "setSize", 					"SemiCircs",  		SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "setColor", 					"1move",  			SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "setColor", 					"2jump_attack",  	SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "setColor", 					"3force",  			SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "setColor", 					"4dash",  			SendMessageOptions.DontRequireReceiver );
	}
	
	private void showScreen() {
		BroadcastMessage( "goToColor", 				"Black", 			SendMessageOptions.DontRequireReceiver );
		Invoke("showTitle", 1);
	}
	
	private void showTitle() {
		continueButton.MouseEnabled = true;
		
		BroadcastMessage( "intermitenceIn", 		"Title", 			SendMessageOptions.DontRequireReceiver );
		
		BroadcastMessage( "intermitenceIn", 		"Bottom", 			SendMessageOptions.DontRequireReceiver );
		
		BroadcastMessage( "SetVisibleToTrue", 		"Title", 			SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "SetVisibleToTrue", 		"TitleText", 		SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "SetVisibleToTrue", 		"SemiCircs",  		SendMessageOptions.DontRequireReceiver );
		
		BroadcastMessage( "SetVisibleToTrue", 		"1move",  			SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "SetVisibleToTrue", 		"2jump_attack",  	SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "SetVisibleToTrue", 		"3force",  			SendMessageOptions.DontRequireReceiver );
		BroadcastMessage( "SetVisibleToTrue", 		"4dash",  			SendMessageOptions.DontRequireReceiver );
		
		Invoke("typeTitleText", 0.75f);
	}
	
	private void typeTitleText() {
		BroadcastMessage( "startTyping", 			"TitleText", 		SendMessageOptions.DontRequireReceiver );
		Invoke("showSemiCircs", 0.5f);
	}
	
	private void showSemiCircs() {
		BroadcastMessage( "goToColor", 				"SemiCircs", 		SendMessageOptions.DontRequireReceiver );
		
		Invoke("expandSemiCircs", 0.5f);	
	}
	
	private void expandSemiCircs() {
		BroadcastMessage( "goToSize", 				"SemiCircs", 		SendMessageOptions.DontRequireReceiver );
		
		Invoke("showMove", 0.4f);	
	}
	
	private void showMove() {
		BroadcastMessage( "goToColor", 				"1move", 			SendMessageOptions.DontRequireReceiver );
		Invoke("showJump", 0.35f);
	}
	
	private void showJump() {
		BroadcastMessage( "goToColor", 				"2jump_attack",		SendMessageOptions.DontRequireReceiver );
		Invoke("showForce", 0.35f);
	}
	
	private void showForce() {
		BroadcastMessage( "goToColor", "3force",		SendMessageOptions.DontRequireReceiver );
		Invoke("showDash", 0.35f);
	}
	
	private void showDash() {
		BroadcastMessage( "goToColor", "4dash",			SendMessageOptions.DontRequireReceiver );
		
		int progress = (int)(SceneMasterFG.GetSceneLoadProgress() * 100);
		// If loading already finished by the last panel, the loading message is never shown.
		if(progress < 100)
			Invoke("showLoading", 0.5f);
				
		
	}
	
	private void showLoading() {
		// Guards against this delayed call landing after FixedUpdate has finished loading, which
		// would otherwise disable the continue button again.
		if( maxLoaded )
			return;
		skipAvailable = false;
		// The button stays disabled while loading shows; showContinue re-enables it.
		continueButton.MouseEnabled = false;
		
		BroadcastMessage( "goToColor", "Loading", SendMessageOptions.DontRequireReceiver );
	}
	
	private void hideLoading() {
		BroadcastMessage( "comeFromColor", "Loading", SendMessageOptions.DontRequireReceiver );
		Invoke("showContinue", 0.5f);
		
	}
	
	private void showContinue() {
		continueButton.MouseEnabled = true;
		
		BroadcastMessage( "goToColor", "ContinueMessage", SendMessageOptions.DontRequireReceiver );
	}
	
	
	/// <summary>
	/// Resize animates the preloader toward the value, whereas setPreloader, used by FixedUpdate,
	/// sets it directly.
	/// </summary>
	public void growPreloader (int value) {
		BroadcastMessage( "preloaderResizeTo", value, SendMessageOptions.DontRequireReceiver );
	}
	
	public void setPreloader (int value) {
		BroadcastMessage( "preloaderSet", value, SendMessageOptions.DontRequireReceiver );
	}
}
