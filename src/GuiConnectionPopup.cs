/*
 * Runs a modal popup for a login prompt or a connection error. Both show methods set the text,
 * enable the two buttons and start the animations in steps: size and black backdrop at once,
 * shadow after 0.15 s, content after 0.5 s. hidePopup reverses the steps. activePopup decides what
 * the first button does. Retry and continue callbacks are static events that fire once and are
 * then cleared. Without a callback, the code talks to the GameObject named BackEnd, fades the
 * music and loads the lobby.
 */
using System;
using UnityEngine;

public class GuiConnectionPopup : GuiObjectContainer
{
	
	public static GuiConnectionPopup instance;
			
	public GuiLabel popupText;
	public GuiLabel bt1Text;
	public GuiLabel bt2Text;
	public GuiObject bt1;
	public GuiObject bt2;
	public GuiObject waitingPopup;
	public GuiObject sendingPopup;
	
	public Color overColor = Color.white;
	
	public AnimSizeFromTo animSize;
	public AnimColorFromTo animBlackColor;
	public AnimColorFromTo animShadowColor;
	public AnimColorFromTo animContentColor;
	
	public Color defaultColor;
	
	const int LOGIN_POPUP = 0;
	const int ERROR_POPUP = 1;
	
	int activePopup;
	
	GuiObject obj;
	
	static event GuiConnectionPopupCallBack _onRetry;
	static event GuiConnectionPopupCallBack _onContinue;
	
    void Awake()
    {
		// Static handle for other code; if more than one instance exists, the last Awake wins.
		instance = this;
		
        GuiObject go = gameObject.GetComponent(typeof(GuiObject)) as GuiObject;
        go.visible = true;
        
		// The animated panel is the GuiObject on animSize's GameObject; it stays hidden until a
		// show method runs.
		obj = animSize.gameObject.GetComponent(typeof(GuiObject)) as GuiObject;
		obj.visible = false;
		
		waitingPopup.visible = false;
		sendingPopup.visible = false;
		
		// The buttons ignore the mouse until a popup is shown, so hidden buttons can't be clicked.
		bt1.MouseEnabled = false;
		bt2.MouseEnabled = false;
		
		bt1.MouseEvent += new MouseEventHandler(b1Handler);
        bt2.MouseEvent += new MouseEventHandler(b2Handler);
		
    }
    
    private void colorizeGUI()
    {
        // -1 means no character is selected, so no team colour is applied. Otherwise setTeamColor
        // goes to every child with that character's team.
        if(PlayerSession.selectedCharacter != -1)
        {  
            BroadcastMessage("setTeamColor", PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetTeam(), SendMessageOptions.DontRequireReceiver);
        }
    }
	    
	public void showLoginPopup()
	{
        waitingPopup.visible = false;
        sendingPopup.visible = false;
        bt1.MouseEnabled = true;
		bt2.MouseEnabled = true;
        
        colorizeGUI();
        
		popupText.text = Strings.Get(StringConsts.LOGIN_TEXT);
		bt1Text.text = Strings.Get(StringConsts.BT_LOGIN);
		bt2Text.text = Strings.Get(StringConsts.BT_CONTINUE_WITHOUT);
		
		activePopup = LOGIN_POPUP;
		
		obj.visible = true;
		
		// The panel must be visible before the animations start, or they would run on a hidden
		// object.
		animSize.goToSize(animSize.name);
		animBlackColor.goToColor(animBlackColor.name);
		
		Invoke("showShadow" , 0.15f);
		Invoke("showContent" , 0.5f);
		
	}
	
	/// <summary>
	/// True whenever the panel is shown, whichever show method set it.
	/// </summary>
	public bool IsErrorPopupVisible()
	{
		return obj.visible;
	}
	
	public void showErrorPopup()
	{
        waitingPopup.visible = false;
        sendingPopup.visible = false;
        bt1.MouseEnabled = true;
		bt2.MouseEnabled = true;
        
        colorizeGUI();
        
		popupText.text = Strings.Get(StringConsts.CONNECTION_ERROR_TEXT);
		bt1Text.text = Strings.Get(StringConsts.BT_TRY_AGAIN);
		bt2Text.text = Strings.Get(StringConsts.BT_CONTINUE_WITHOUT);
		
		activePopup = ERROR_POPUP;
		
		obj.visible = true;
		
		animSize.goToSize(animSize.name);
		animBlackColor.goToColor(animBlackColor.name);
		
		Invoke("showShadow" , 0.15f);
		Invoke("showContent" , 0.5f);
		
	}
	
	/// <summary>
	/// The sending and waiting overlays turn off both buttons while shown, so a request can't be
	/// sent twice; the hide methods turn them back on.
	/// </summary>
	public void showSendingPopup()
	{
		Debug.Log("showSendingPopup");
		sendingPopup.visible = true;
		bt1.MouseEnabled = false;
		bt2.MouseEnabled = false;
	}
	
	public void hideSendingPopup()
	{
		sendingPopup.visible = false;
		bt1.MouseEnabled = true;
		bt2.MouseEnabled = true;
	}
	
	public void showWaitingPopup()
	{
		waitingPopup.visible = true;
		bt1.MouseEnabled = false;
		bt2.MouseEnabled = false;
	}
	
	public void hideWaitingPopup()
	{
		waitingPopup.visible = false;
		bt1.MouseEnabled = true;
		bt2.MouseEnabled = true;
	}
	
	void showShadow()
	{
	
		animShadowColor.goToColor(animShadowColor.name);
	
	}
	
	void showContent()
	{
	
		animContentColor.goToColor(animContentColor.name);
	
	}
	
	public void hidePopup()
	{
	
		// Content goes first; 0.2 s later hidePanel shrinks the panel and clears the shadow, and
		// 0.35 s after that onPopupGone hides it.
		animContentColor.comeFromColor(animContentColor.name);
		
		Invoke("hidePanel" , 0.2f);
	}
	
	void hidePanel()
	{
	
		animShadowColor.comeFromColor(animShadowColor.name);
		
		animSize.comeFromSize(animSize.name);
		
		Invoke("onPopupGone" , 0.35f);
	}
	
	void onPopupGone()
	{
		obj.visible = false;
		
		// The black backdrop is not faded back; its GuiTexture is simply hidden.
		GuiTexture blackTexture = animBlackColor.GetComponent(typeof(GuiTexture)) as GuiTexture;
		blackTexture.visible = false;
	}
	
    private void b1Handler(object sender, MouseEventArgs args)
    {
        switch (args.Type)
        {
            case MouseInteraction.MouseOver:
            case MouseInteraction.DragOver:
            
                // Play UI Sound
                if (Camera.mainCamera != null)
                {
                    // The hover sound plays at the main camera's position, and only if a main
                    // camera exists.
                    SoundManager.PlaySound(Camera.mainCamera.transform.position, SndId.SND_GUI_MOUSE_OVER);
                }
                
                bt1.color = overColor;
                
            break;
            
            case MouseInteraction.MouseOut:
            case MouseInteraction.DragOut:
            
                bt1.color = defaultColor;
            
            break;
            
            
            case MouseInteraction.MouseUp:
            
                // In the error popup the first button retries; in the login popup it opens the
                // login site.
                if(activePopup == ERROR_POPUP)
                {
                    retry();
                }
                
                if(activePopup == LOGIN_POPUP)
                {
                    login();
                }
            
            break;
            
            
        }
    }
    
    private void b2Handler(object sender, MouseEventArgs args)
    {
        switch (args.Type)
        {
            case MouseInteraction.MouseOver:
            case MouseInteraction.DragOver:
                
                // Unlike the first button, this handler checks Camera.current rather than
                // Camera.main.
                if (Camera.current != null)
                {
                    SoundManager.PlaySound(Camera.current.transform.position, SndId.SND_GUI_MOUSE_OVER);
                }
                
                bt2.color = overColor;
            
            break;
            
            case MouseInteraction.MouseOut:
            case MouseInteraction.DragOut:
                
                bt2.color = defaultColor;
            
            break;
            
            
            case MouseInteraction.MouseUp:
            
                continueWithoutSaving();
            
            break;
            
            
        }
    }
	
	void cancel() 
	{
		Debug.Log("cancel!!!");
		
		hideWaitingPopup();
		
		
		// Looked up by name at call time; if no BackEnd object exists, only the overlay is hidden.
		GameObject backEnd = GameObject.Find("BackEnd");

        if(backEnd != null)
        {
            BackEnd be = backEnd.GetComponent(typeof(BackEnd)) as BackEnd;
            be.Cancel();
        }
		
	}
	
	void login()
	{
		// With a return URL set, the site gets ?ReturnUrl= and that value, exactly as stored,
		// without encoding.
		if( ConfigParams.returnURL != "")
		{
			Application.OpenURL( string.Format("{0}?ReturnUrl={1}", ConfigParams.LegoWebSite, ConfigParams.returnURL));
		}
		else
		{
			Application.OpenURL( string.Format("{0}", ConfigParams.LegoWebSite));
		}
		
	}
	
	void onLogin()
	{
		hideWaitingPopup();
		hidePopup();
	}
	
	void retry()
	{
		// Invokes every registered retry callback, then drops them all, so each registration fires
		// at most once. This path does not hide the popup; the callback must do that.
		if( _onRetry != null )
		{
			_onRetry();
			_onRetry = null;
		}
        else
        {
            Debug.Log("GuiConnectionPopup.Retry");
            
            // With no callback, the sending overlay is shown and both buttons are disabled.
            showSendingPopup();
        }
	}
	
	public void SetRetryCB( GuiConnectionPopupCallBack cbFn)
	{
		// Callbacks add up with +=, and because the event is static they are shared by all
		// instances.
		_onRetry += cbFn;
	}
	
	public void SetContinueCB( GuiConnectionPopupCallBack cbFn)
	{
		_onContinue += cbFn;
	}
	
	void onRetry()
	{
		hideSendingPopup();
		hidePopup();
	}
	
	void continueWithoutSaving()
	{
		// Like retry, it fires each registered callback once and clears them, and then neither
		// hides the popup nor fades the music.
		if( _onContinue != null)
		{
			_onContinue();
			_onContinue = null;
		}
		else
		{
			GameObject backEnd = GameObject.Find("BackEnd");

	        if(backEnd != null)
	        {
	            BackEnd be = backEnd.GetComponent(typeof(BackEnd)) as BackEnd;
				be.ContinueWithoutSaving();
	        }
			
			hidePopup();
			// The lobby loads only after the two-second music fade calls OnSplashMusicFadeOut.
			SoundManager.FadeOutMusic(2.0f, new SoundManagerCallback(OnSplashMusicFadeOut));
		}
	}
	
	public void OnLoadFinish()
	{
		hideWaitingPopup();
		hidePopup();
		SoundManager.FadeOutMusic(2.0f, new SoundManagerCallback(OnSplashMusicFadeOut));
	}
	
	private void OnSplashMusicFadeOut()
	{
		SceneMasterFG.LoadLobby();
		
	}
}
