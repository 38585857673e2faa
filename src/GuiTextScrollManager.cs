/*
 * Runs a splash scroll scene and decides when it can move on to the lobby. Two seconds in, the
 * continue button is enabled and the skip message shown. At 28 seconds, or when continue is
 * released, `onScrollGone` hides the group and acts on the backend state: it fades the music and
 * loads the lobby, or shows a login, error-with-retry or waiting popup. The `OnLoadDone` and
 * `OnGetURLDone` callbacks act on their results only once the scroll has ended. Before that they
 * leave the work to `onScrollGone`, which reads `errorOnGetURL` and the backend result itself.
 */
using UnityEngine;

public class GuiTextScrollManager : MonoBehaviour
{
    public GuiObject continueButton;
	
	private BackEnd _be;
	/// <summary>
	/// Set once the scroll has ended, by click or by timer; the load callbacks only show popups or
	/// leave the scene while this is true.
	/// </summary>
	private bool continueClicked=false;
	/// <summary>
	/// Set by `OnGetURLDone` on timeout or error and cleared on success; while it is true,
	/// `onScrollGone` offers a URL retry instead of reading the backend result.
	/// </summary>
	private bool errorOnGetURL=false;
	
	
	void Awake()
	{
		continueButton.MouseEvent += continueButtonHandle;
		// Kept disabled until `showSkipMessage` enables it at two seconds, so the scroll cannot be
		// skipped at once.
		continueButton.MouseEnabled = false;
	}
	
	void Start()
    {
		startSplashAnim();
		
		// find backend object (it should have been created by the Loading Scene)
		GameObject be = GameObject.Find("BackEnd");
		if (be != null)
        {
            _be = be.GetComponent(typeof(BackEnd)) as BackEnd;
        }
		
    }

    private void continueButtonHandle(object sender, MouseEventArgs args)
    {
        switch (args.Type)
        {
            // Only mouse-up counts, and the button is disabled right away so the press is handled
            // once.
            case MouseInteraction.MouseUp:
			continueClicked = true;
			continueButton.MouseEnabled = false;
			
			onScrollGone();

            break;
        }
    }

    private void skip()
    {
       
    }

    private void startSplashAnim()
    {
        // Times are in seconds; at 28 seconds the scroll counts as over whether or not continue
        // was clicked.
        Invoke("showSkipMessage",2f);
        Invoke("onScrollGone", 28f);
    }

    private void showSkipMessage()
    {
		continueButton.MouseEnabled = true;
        // Calls `goToColor` with the argument "SkipMessage" on every component of this object and
        // its children.
        BroadcastMessage("goToColor","SkipMessage");
    }

    private void onScrollGone()
    {

        GuiGroup ggroup = this.gameObject.GetComponent(typeof(GuiGroup)) as GuiGroup;
        ggroup.visible = false;
		continueClicked = true;
		
		if (errorOnGetURL){
			if (!GuiConnectionPopup.instance.IsErrorPopupVisible()) {
					GuiConnectionPopup.instance.SetRetryCB(retryGetURL);
					GuiConnectionPopup.instance.showErrorPopup();
					continueButton.MouseEnabled = false;
			}
		}else{
			// Any result other than the four handled below leaves the waiting popup up;
			// `OnLoadDone` or `OnOperationDone` then finishes the step when the backend answers.
			CommResult resCheck = _be.GetCommandResult();
			if (resCheck == CommResult.DONE_OK){
				GuiConnectionPopup.instance.hidePopup();
				continueButton.MouseEnabled = false;
				SoundManager.FadeOutMusic(3f,OnSplashMusicFadeOut);
			}else if (resCheck == CommResult.DONE_NOT_LOGGED){
				GuiConnectionPopup.instance.showLoginPopup();
				continueButton.MouseEnabled = false;
			}else if ((resCheck == CommResult.DONE_TIMEOUT)||(resCheck == CommResult.DONE_ERROR)){
				if (!GuiConnectionPopup.instance.IsErrorPopupVisible()) {
					GuiConnectionPopup.instance.SetRetryCB(retryLoad);
					GuiConnectionPopup.instance.showErrorPopup();
					continueButton.MouseEnabled = false;
				}
			}else{
	    		GuiConnectionPopup.instance.showWaitingPopup();
			}
		}
    }
	
	void retryLoad() {
		GuiConnectionPopup.instance.hidePopup();
        // The result comes back through `OnLoadDone`, which acts on it only when `continueClicked`
        // is set.
        _be.Load(OnLoadDone);
		// put the Connection popup in waiting state
		GuiConnectionPopup.instance.showWaitingPopup();
	}
	
	void retryGetURL() {
		GuiConnectionPopup.instance.hidePopup();
		// send the Get URL request
		LegoBackEnd.GetURLs(OnGetURLDone);
		// put the Connection popup in waiting state
		GuiConnectionPopup.instance.showWaitingPopup();
	}
	
	public void OnOperationDone() {
		GuiConnectionPopup.instance.hideWaitingPopup();
		// Unlike `OnLoadDone`, this reads the result from the backend, ignores `continueClicked`
		// and does not check for an error popup already shown.
		CommResult resCheck = _be.GetCommandResult();
		if (resCheck == CommResult.DONE_OK){
			SoundManager.FadeOutMusic(3f,OnSplashMusicFadeOut);
		}else if (resCheck == CommResult.DONE_NOT_LOGGED){
			GuiConnectionPopup.instance.showLoginPopup();
			continueButton.MouseEnabled = false;
		}else if ((resCheck == CommResult.DONE_TIMEOUT)||(resCheck == CommResult.DONE_ERROR)){
			GuiConnectionPopup.instance.SetRetryCB(retryLoad);
			GuiConnectionPopup.instance.showErrorPopup();
			continueButton.MouseEnabled = false;
		}
	}
	
	/// <summary>
	/// Results that arrive before the scroll ends change nothing here; onScrollGone reads the
	/// state itself when the scroll ends.
	/// </summary>
	public void OnLoadDone (CommResult cr,string msg) {
		if (cr == CommResult.DONE_OK){
			if (continueClicked) {
				SoundManager.FadeOutMusic(3f,OnSplashMusicFadeOut);
			}
		}else if (cr == CommResult.DONE_NOT_LOGGED){
			if (continueClicked) {
				GuiConnectionPopup.instance.showLoginPopup();
				continueButton.MouseEnabled = false;
			}
		}else if ((cr == CommResult.DONE_TIMEOUT)||(cr == CommResult.DONE_ERROR)){
			if (continueClicked) {
				if (!GuiConnectionPopup.instance.IsErrorPopupVisible()) {
					GuiConnectionPopup.instance.SetRetryCB(retryLoad);
					GuiConnectionPopup.instance.showErrorPopup();
					continueButton.MouseEnabled = false;
				}
			}
		}
	}
	
	public void OnGetURLDone (CommResult cr,string msg) {
		if (cr == CommResult.DONE_OK){
			errorOnGetURL = false;
			UnityEngine.Debug.Log(string.Format("The Login URL is: {0}",msg));
			// The returned message is kept as the web site address before the backend load starts;
			// that load then reports through `OnLoadDone`.
			ConfigParams.LegoWebSite = msg;
			
			// find backend object (it should have been created by the Loading Scene)
			GameObject be = GameObject.Find("BackEnd");
			if (be != null) {
				_be = be.GetComponent(typeof(BackEnd)) as BackEnd;
				_be.Load(OnLoadDone);
			}
        }else if ((cr == CommResult.DONE_TIMEOUT)||(cr == CommResult.DONE_ERROR)){
			// If the scroll is still running, nothing is shown now; `onScrollGone` sees this flag
			// later and offers the URL retry.
			errorOnGetURL=true;
			if (continueClicked) {
				if (!GuiConnectionPopup.instance.IsErrorPopupVisible()) {
					GuiConnectionPopup.instance.SetRetryCB(retryGetURL);
					GuiConnectionPopup.instance.showErrorPopup();
					continueButton.MouseEnabled = false;
				}
			}
		}
	}
	
	void OnSplashMusicFadeOut(){
		// Runs when the three-second music fade ends.
		SceneMasterFG.LoadLobby();
	}
}
